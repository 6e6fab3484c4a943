/*
 * Tests the room chains: a finished or started interaction turns on the next trigger and turns off
 * the old one. Doors and windows move the hero between rooms. Exits save progress and load scenes,
 * and the pause object holds the hero. Every test shares one hero with a 2D collider added in the
 * constructor. The joystick and pause objects come from LevelTest.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Chains between interactions, rooms and doors, leaving a location, the pause menu.
public class RoomTests : LevelTest
{
    /// <summary>
    /// xUnit makes a new class instance for each test, so each test gets its own hero collider.
    /// </summary>
    readonly Collider2D heroCollider;

    public RoomTests()
    {
        heroCollider = hero.gameObject.AddComponent<BoxCollider2D>();
    }

    [Fact]
    public void OneInteractionLeadsToTheNext()
    {
        TVScript tv = Make<TVScript>();
        tv.OldTrigger = Idle<StoryImportantThing>().gameObject;
        tv.NewTrigger = Idle<FindingThingScript>().gameObject;
        tv.UsedTrigger = Idle<ThinkingScript>().gameObject;
        ThinkingScript done = Idle<ThinkingScript>();
        tv.TriggerSelf = new[] { Idle<FindingThingScript>().gameObject, done.gameObject };
        // NewTrigger stays hidden until a TriggerSelf dialogue finishes; two frames later it
        // shows, and the old trigger and the TV are off.
        Engine.Frame();
        Assert.False(tv.NewTrigger.activeSelf);
        done.finished = true;
        Engine.Frames(2);
        Assert.True(tv.NewTrigger.activeSelf);
        Assert.False(tv.OldTrigger.activeSelf);
        Assert.False(tv.gameObject.activeSelf);

        SlediAndBedScript bed = Make<SlediAndBedScript>();
        foreach (string trigger in new[] { "OldTrigger", "NewTrigger", "UsedTrigger", "TriggerSelf1", "TriggerSelf2", "TriggerSelf3" })
        {
            Wire(bed, trigger, Idle<FindingThingScript>().gameObject);
        }
        bookscript books = Build<bookscript>();
        books.OldTrigger = Idle<FindingThingScript>().gameObject;
        books.Newtrigger.SetActive(false);
        books.Thing = new[] { Idle<FindingThingScript>() };
        Engine.Frame();
        // The bed reacts to its old trigger starting together with TriggerSelf3 finishing; the
        // books react to their thing starting by finishing and hiding their old trigger.
        bed.OldTrigger.GetComponent<FindingThingScript>().starting = true;
        bed.TriggerSelf3.GetComponent<FindingThingScript>().finished = true;
        books.Thing[0].starting = true;
        Engine.Frame();
        Assert.True(bed.UsedTrigger.activeSelf);
        Assert.False(bed.OldTrigger.activeSelf);
        Assert.True(books.OldTrigger.GetComponent<FindingThingScript>().finished);
        Assert.False(books.OldTrigger.activeSelf);
        Assert.True(books.Newtrigger.activeSelf);

        PinkieAfterReading reading = Build<PinkieAfterReading>();
        reading.PBS = Idle<PinkieBooksScript>();
        reading.TS = Idle<ThinkingScript>();
        reading.TS.gameObject.SetActive(false);
        // With the last book looked at, the reading script shows its thought and hides
        // OtherObject.
        reading.PBS.lastBooklooked = true;
        PinkieCheckTwoTriggers both = Build<PinkieCheckTwoTriggers>();
        both.Trigger1 = reading.TS;
        both.Trigger2 = Idle<FindingThingScript>();
        both.ReturnableObject.SetActive(false);
        // Only Trigger1 finished is not enough; ReturnableObject appears once Trigger2 finishes
        // too.
        both.Trigger1.finished = true;
        Engine.Frame();
        Assert.True(reading.TS.gameObject.activeSelf);
        Assert.False(reading.OtherObject.activeSelf);
        Assert.False(both.ReturnableObject.activeSelf);
        both.Trigger2.finished = true;
        Engine.Frame();
        Assert.True(both.ReturnableObject.activeSelf);

        ActiveWhenNotActive2 door = Build<ActiveWhenNotActive2>();
        door.Trigger = Idle<ThroughDoorScript>();
        door.Object.SetActive(false);
        helpscript help = Build<helpscript>();
        // Processing runs for one frame only. By 1.9 s the door's object shows and the help
        // appears, which hides by 2.1 s.
        door.Trigger.processing = true;
        Engine.Frame();
        door.Trigger.processing = false;
        help.TS.SetActive(false);
        Seconds(1.9f);
        Assert.True(door.Object.activeSelf);
        Assert.False(door.OtherObject.activeSelf);
        Assert.True(help.help.activeSelf);
        Seconds(0.2f);
        Assert.False(help.help.activeSelf);
        // OtherObject comes between 12.8 s and 13.1 s, and then the script disables itself.
        Seconds(10.7f);
        Assert.False(door.OtherObject.activeSelf);
        Seconds(0.3f);
        Assert.True(door.OtherObject.activeSelf);
        Assert.False(door.gameObject.activeSelf);
    }

    [Fact]
    public void DoorsAndRoomsMoveTheHero()
    {
        ThroughDoorScript door = Build<ThroughDoorScript>();
        door.Joystic = joystick;
        door.Alex = hero.gameObject;
        door.NewRoom.SetActive(false);
        door.timer = 1;
        Engine.Frame();
        // A collider that is not the hero's does not bring up the prompt.
        door.gameObject.SendMessage("OnTriggerEnter2D", Make<BoxCollider2D>("Ball"));
        Assert.False(door.Ask.activeSelf);
        door.gameObject.SendMessage("OnTriggerEnter2D", heroCollider);
        Assert.True(door.Ask.activeSelf);
        // Clicking locks the joystick. By 0.9 s the hero is swapped for the opening animation. By
        // 1.1 s the rooms have changed, the joystick is free and timer is back to 1.
        door.gameObject.SendMessage("OnMouseDown");
        Assert.False(joystick.MayGo);
        Seconds(0.9f);
        Assert.False(hero.gameObject.activeSelf);
        Assert.True(door.AlexOpening.activeSelf);
        Seconds(0.2f);
        Assert.True(hero.gameObject.activeSelf);
        Assert.False(door.LastRoom.activeSelf);
        Assert.True(door.NewRoom.activeSelf);
        Assert.True(joystick.MayGo);
        Assert.Equal(1f, door.timer);
        // Moving the hero away to x = 6 hides the prompt again.
        hero.transform.position = new Vector3(6, 0, 0);
        Engine.Frame();
        Assert.False(door.Ask.activeSelf);

        Room1toWindow window = Build<Room1toWindow>();
        window.LastRoom = door.NewRoom;
        window.Alex = hero.transform;
        window.NeedToBe.position = new Vector3(-2, 1, 0);
        // Entering the window hides the last room and puts the hero at NeedToBe.
        window.gameObject.SendMessage("OnTriggerEnter2D");
        Assert.False(door.NewRoom.activeSelf);
        Assert.Equal(new Vector3(-2, 1, 0), hero.transform.position);

        RarityMainroomScript bedroom = Build<RarityMainroomScript>();
        // The bedroom's bed follows the hero out and in.
        bedroom.gameObject.SendMessage("OnTriggerExit2D", heroCollider);
        Assert.False(bedroom.Bed.activeSelf);
        bedroom.gameObject.SendMessage("OnTriggerEnter2D", heroCollider);
        Assert.True(bedroom.Bed.activeSelf);

        TranslatingBigRoomScript scroll = Build<TranslatingBigRoomScript>();
        scroll.Alex = hero.gameObject;
        scroll.minX = -3;
        // The hero at x = 1 walking right at running 2 makes the room scroll: after three frames
        // it is at local x = -0.9, and after a further second it stays between -3.3 and -3, near
        // minX.
        hero.transform.position = new Vector3(1, 0, 0);
        hero.Horizontal = 1;
        hero.running = 2;
        Engine.Frame();
        scroll.gameObject.SendMessage("OnTriggerEnter2D");
        Engine.Frames(3);
        Assert.Equal(-0.9f, scroll.Room.transform.localPosition.x, 4);
        Seconds(1);
        Assert.InRange(scroll.Room.transform.localPosition.x, -3.3f, -3f);

        // LevelsSave 1 picks room 1: it shows, room 0 hides and the script turns itself off.
        PlayerPrefs.SetInt("LevelsSave", 1);
        MainRoomScript main = Make<MainRoomScript>();
        main.Rooms = new[] { new GameObject("Room 0"), new GameObject("Room 1") };
        Engine.Frame();
        Assert.False(main.Rooms[0].activeSelf);
        Assert.True(main.Rooms[1].activeSelf);
        Assert.False(main.gameObject.activeSelf);
    }

    /// <summary>
    /// Builds an exit that saves number 2 and goes on to scene 5.
    /// </summary>
    ExitLocation Exit()
    {
        ExitLocation exit = Build<ExitLocation>();
        exit.Joystic = joystick;
        exit.Twy = hero;
        exit.Exiting = pause;
        exit.Twilight = hero.gameObject;
        exit.number = 2;
        exit.NextScene = 5;
        return exit;
    }

    [Fact]
    public void LeavingALocationSavesTheLevel()
    {
        ExitLocation exit = Exit();
        Engine.Frame();
        // Entering and clicking shows the question and holds the hero; refusing frees the hero and
        // hides it.
        EnterAndClick(exit, heroCollider);
        Engine.Frame();
        Assert.True(exit.Ask2.activeSelf);
        Assert.False(hero.maygo);
        exit.Opposit();
        Engine.Frame();
        Assert.True(hero.maygo);
        Assert.False(exit.Ask2.activeSelf);

        // By 1.9 s the hero is hidden and scene 4 is loaded; by 2.1 s LevelsSave is 2, tryexit is
        // set and scene 5 is loaded.
        exit.ExitRoom();
        Seconds(1.9f);
        Assert.False(hero.gameObject.activeSelf);
        Assert.Equal(4, Scene);
        Seconds(0.2f);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsSave"));
        Assert.True(exit.tryexit);
        Assert.Equal(5, Scene);

        Engine.Reset(5);
        ExitMainRoomScript room = Build<ExitMainRoomScript>();
        room.Joystic = Joystick();
        room.timer = 1;
        room.level = 6;
        Engine.Frame();
        EnterAndClick(room, heroCollider);
        // The click plays the creak at once; by 0.5 s Twilight is swapped for her animation and by
        // 1.1 s level 6 loads.
        Assert.Equal(new[] { room.Scrip }, room.GetComponent<AudioSource>().played);
        Seconds(0.5f);
        Assert.False(room.Twilight.activeSelf);
        Assert.True(room.TwilightAnim.activeSelf);
        Seconds(0.6f);
        Assert.Equal(6, Scene);

        Engine.Reset(6);
        ExitTheLast last = Build<ExitTheLast>();
        last.Joystic = Joystick();
        last.Twy = hero;
        last.Exiting = pause;
        Engine.Frame();
        EnterAndClick(last, heroCollider);
        Engine.Frame();
        Assert.True(last.Ask2.activeSelf);
        // The last exit shows Twilight dressing by 1.9 s, the opening animation by 3.9 s and loads
        // scene 8 by 4.1 s.
        last.ExitRoom();
        Seconds(1.9f);
        Assert.True(last.TwilightWearing.activeSelf);
        Seconds(2);
        Assert.False(last.TwilightWearing.activeSelf);
        Assert.True(last.TwilightOpening.activeSelf);
        Seconds(0.2f);
        Assert.Equal(8, Scene);

        Engine.Reset(7);
        EndofLevel end = Make<EndofLevel>();
        end.ReadyScene = 7;
        end.NextScene = 3;
        // With DataFolder deleted, the 3D trigger still writes the ready line for scene 7 and
        // loads scene 3.
        Directory.Delete(DataFolder, true);
        end.gameObject.SendMessage("OnTriggerEnter", Make<Collider>());
        Assert.Equal(3, Scene);
        Assert.Equal("Scene 7 is Ready", File.ReadAllText(Path.Combine(DataFolder, "scenes.sv")).Trim());
    }

    [Fact]
    public void FluttershysExitWaitsForTheFarewell()
    {
        ExitLocation exit = Exit();
        FluttershyExitScript farewell = exit.gameObject.AddComponent<FluttershyExitScript>();
        Wire(farewell, "Menu", new GameObject("Menu"));
        farewell.Background = new GameObject("Background");
        farewell.OtherText = new GameObject("Other text");
        farewell.placetext = Make<UnityEngine.UI.Text>();
        farewell.Exiting = pause;
        farewell.MayGo = hero;
        farewell.MainIf = Idle<FindingThingScript>();
        farewell.text = new[] { "Bye", "!" };
        farewell.NextScene = 6;
        // With MainIf finished, the exit shows the farewell: by 2.1 s scene 4 is loaded with the
        // background and the first line, and by 2.3 s the farewell's scene 6 loads instead of the
        // exit's 5.
        farewell.MainIf.finished = true;
        Engine.Frame();
        exit.ExitRoom();
        Seconds(2.1f);
        Assert.True(exit.tryexit);
        Assert.Equal(4, Scene);
        Assert.True(farewell.Background.activeSelf);
        Assert.Equal("Bye", farewell.placetext.text);
        Seconds(0.2f);
        Assert.Equal(6, Scene);
    }

    [Fact]
    public void PauseMenuHoldsTheHeroAndTheExit()
    {
        ExitLocation exit = Exit();
        Engine.Frame();
        Press(KeyCode.Escape);
        Assert.True(pause.Ask3.activeSelf);
        Assert.False(hero.maygo);
        // A second Escape in the same frame is ignored; only after 0.1 s does Escape close the
        // menu and free the hero.
        Press(KeyCode.Escape);
        Assert.True(pause.Ask3.activeSelf);
        Seconds(0.1f);
        Press(KeyCode.Escape);
        Assert.False(pause.Ask3.activeSelf);
        Assert.True(hero.maygo);
        // Escape opens the menu again and Opposit closes it.
        Press(KeyCode.Escape);
        pause.Opposit();
        Engine.Frame();
        Assert.False(pause.Ask3.activeSelf);

        exit.ExitRoom();
        Engine.Frame();
        // Escape during the exit does not stop it: scene 4 comes and then scene 5, and SetExit
        // loads scene 0.
        Press(KeyCode.Escape);
        Seconds(3);
        Assert.Equal(4, Scene);
        Press(KeyCode.Escape);
        Seconds(2);
        Assert.Equal(5, Scene);
        pause.SetExit();
        Assert.Equal(0, Scene);

        Engine.Reset(4);
        // On a fresh scene, Escape followed by Return leaves for scene 0.
        Pause(Hero());
        Engine.Frame();
        Press(KeyCode.Escape);
        Press(KeyCode.Return);
        Assert.Equal(0, Scene);
    }
}
