/*
 * Tests drive the game scripts frame by frame and assert on what they switch on or off, where they
 * move objects, sound volumes and the loaded scene. Each test builds components and wires them to
 * the hero, joystick and pause objects held by LevelTest. It then moves time on with Engine.Frame
 * or Seconds. Setting finished on an idle thinking component lets a script move past the point
 * where it waits for that dialogue. Setting PlayerPrefs item keys before building ChoseTheWay
 * picks which way it takes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The hidden stair (PinkieBooksScript, PinkieSecretOpening), the finale (ChoseTheWay,
// Ressurection, TheLastScript) and the cutscenes and sound (FirstAnimScript,
// TwilightUnwearFreeWithoutSMS, GhostEgg, ScripScript, MusicVolume).
public class FinaleTests : LevelTest
{


    [Fact]
    public void BooksOpenTheHiddenStair()
    {
        // The three loose objects are the books that the clicks move; mainBookPosition at (1, 2,
        // 0) is the target the last one is checked against.
        PinkieBooksScript books = Build<PinkieBooksScript>();
        books.books = new[] { new GameObject("1"), new GameObject("2"), new GameObject("3") };
        books.mainBookPosition.position = new Vector3(1, 2, 0);
        PinkieSecretOpening secret = Build<PinkieSecretOpening>();
        secret.Joystic = joystick;
        secret.Twilight = hero;
        secret.LastThink = Idle<ThinkingScript>();
        Engine.Frame();
        // Each click gets its own frame so the books script can handle one click before the next
        // arrives.
        for (int click = 1; click <= 3; click++)
        {
            books.gameObject.SendMessage("OnMouseDown");
            Engine.Frame();
        }
        // After the third click the third book is expected at the main book position pushed to z =
        // -2, so (1, 2, 0) becomes (1, 2, -2), and lastBooklooked is set.
        Assert.Equal(new Vector3(1, 2, -2), books.books[2].transform.position);
        Assert.True(books.lastBooklooked);

        // The first entry comes while LastThink is unfinished, so the ice-cream prompt must stay
        // hidden; only after finished is set does entering show it, and leaving hides it again.
        secret.gameObject.SendMessage("OnTriggerEnter2D");
        Assert.False(secret.IceCream.activeSelf);
        secret.LastThink.finished = true;
        secret.gameObject.SendMessage("OnTriggerEnter2D");
        Assert.True(secret.IceCream.activeSelf);
        secret.gameObject.SendMessage("OnTriggerExit2D");
        Assert.False(secret.IceCream.activeSelf);
        // Entering and clicking locks the joystick and hides the prompt. By 0.9 s the stair
        // animation is showing and the hero is held; by 1.1 s the stair replaces the animation,
        // the hero is free and the secret disables itself.
        EnterAndClick(secret);
        Assert.False(joystick.MayGo);
        Assert.False(secret.IceCream.activeSelf);
        Seconds(0.9f);
        Assert.True(secret.StairAnim.activeSelf);
        Assert.False(hero.maygo);
        Seconds(0.2f);
        Assert.True(secret.Stair.activeSelf);
        Assert.False(secret.StairAnim.activeSelf);
        Assert.True(hero.maygo);
        Assert.False(secret.gameObject.activeSelf);
    }

    /// <summary>
    /// Returns the music object inactive, so the test or the ritual decides when its MusicVolume
    /// starts.
    /// </summary>
    static GameObject Song()
    {
        GameObject song = Build<MusicVolume>().gameObject;
        song.SetActive(false);
        return song;
    }

    /// <summary>
    /// Builds the ritual inactive with every dialogue, sprite and screen it toggles hidden, so the
    /// asserts can tell what the ritual itself turned on.
    /// </summary>
    Ressurection Ritual()
    {
        Ressurection ritual = Build<Ressurection>();
        ritual.gameObject.SetActive(false);
        ritual.Joystic = joystick;
        ritual.NewSong1 = Song();
        ritual.NewSong2 = Song();
        ritual.Twy = hero;
        ritual.Exiting = pause;
        ritual.ThinkingIfOpposit = Idle<ThinkingScript>();
        ritual.ThinkinIfRight = Idle<ThinkingScript>();
        ritual.Think2 = Typed<ThinkingNoNeedTwilight>(null, pause, "2");
        ritual.Think3 = Typed<ThinkingNoNeedTwilight>(null, pause, "3");
        ritual.Whyyy = Typed<ThinkingNoNeedTwilight>(null, pause, "Why?");
        foreach (GameObject hidden in new[]
        {
            ritual.Think2.gameObject, ritual.Think3.gameObject, ritual.Whyyy.gameObject, ritual.Luna, ritual.Luna_LookingDown, ritual.Table, ritual.Ask,
            ritual.Cryingtwy, ritual.CastingTwy, ritual.HappyTwy, ritual.Mane5, ritual.Whitescreen.gameObject, ritual.blackscreen.gameObject
        })
        {
            hidden.SetActive(false);
        }
        // Place 2 at x = 4, the second sprite and NeedToBe at (0, 3, 0) are the values the finale
        // test later expects to see copied onto the moved thing, Mane5Sprite and Luna.
        ritual.UsedThingsPosition = new[] { new GameObject("Place 1").transform, new GameObject("Place 2").transform };
        ritual.UsedThingsPosition[1].position = new Vector3(4, 0, 0);
        ritual.OtherSprites = new[] { new Sprite(), new Sprite() };
        ritual.NeedToBe.position = new Vector3(0, 3, 0);
        return ritual;
    }

    [Fact]
    public void FiveItemsBringTheRitualAndTheCredits()
    {
        // All five item keys set to 1 make ChoseTheWay open Way2 and the ritual; the next test
        // sets only Rainbow and gets Way1.
        foreach (string item in new[] { "Rainbow", "Rarity", "Fluttershy", "Pinkie", "Applejack" })
        {
            PlayerPrefs.SetInt(item, 1);
        }
        ChoseTheWay way = Build<ChoseTheWay>();
        way.Trigger = Idle<ThinkingScript>();
        way.Way2 = Idle<ThinkingScript>();
        way.Way2.gameObject.SetActive(false);
        way.Twilight = hero;
        way.Object = new[] { Hidden("Thing 1").transform, Hidden("Thing 2").transform };
        way.Destination = new[] { new GameObject("To 1").transform, new GameObject("To 2").transform };
        way.Destination[0].position = new Vector3(2, 0, 0);
        way.Magic2.SetActive(false);
        Ressurection ritual = way._ressurection = Ritual();
        hero.transform.position = new Vector3(0, -2, 0);
        Engine.Frame();
        // Finishing the trigger dialogue and running one frame is enough for Way2 to appear.
        way.Trigger.finished = true;
        Engine.Frame();
        Assert.True(way.Way2.gameObject.activeSelf);
        way.Way2.finished = true;
        Seconds(1);
        // One second after Way2 finishes, the first thing has gone from the origin to about x = 1
        // on its way to x = 2, the hero is held and Magic sits on that thing.
        Assert.Equal(1f, way.Object[0].position.x, 1);
        Assert.False(hero.maygo);
        Assert.True(way.Magic2.activeSelf);
        Assert.Equal(way.Object[0].position, way.Magic.position);
        Seconds(4);
        // Five seconds in, the ritual holds the moved things as Things in the same order, it has
        // turned on, the way has turned off and the hero can walk again.
        Assert.Equal(new List<Transform>(way.Object), ritual.Things);
        Assert.True(ritual.gameObject.activeSelf);
        Assert.False(way.gameObject.activeSelf);
        Assert.True(hero.maygo);

        // The hero gets a 2D collider here because the ritual's trigger is entered with it.
        EnterAndClick(ritual, hero.gameObject.AddComponent<BoxCollider2D>());
        Engine.Frame();
        Assert.True(ritual.Ask.activeSelf);
        // Taking the Right answer starts NewSong2; once ThinkinIfRight finishes, CastingTwy
        // replaces the hero.
        ritual.Right();
        Assert.True(ritual.NewSong2.activeSelf);
        ritual.ThinkinIfRight.finished = true;
        Engine.Frame();
        Assert.True(ritual.CastingTwy.activeSelf);
        Assert.False(hero.gameObject.activeSelf);
        // At 7.2 s the white screen is up, the second thing sits at Place 2 (x = 4), Mane5 shows
        // with the second sprite and HappyTwy stands at x = -1.5.
        Seconds(7.2f);
        Assert.True(ritual.Whitescreen.gameObject.activeSelf);
        Assert.Equal(new Vector3(4, 0, 0), way.Object[1].position);
        Assert.True(ritual.Mane5.activeSelf);
        Assert.Equal(-1.5f, ritual.HappyTwy.transform.position.x);
        Assert.Same(ritual.OtherSprites[1], ritual.Mane5Sprite.sprite);
        // Fifteen seconds later Luna looking down stands at NeedToBe, Luna is hidden, NewSong2 has
        // faded below 0.1 and scene 8 is loaded.
        Seconds(15);
        Assert.Equal(ritual.NeedToBe.position, ritual.Luna_LookingDown.transform.position);
        Assert.False(ritual.Luna.activeSelf);
        Assert.True(ritual.NewSong2.GetComponent<AudioSource>().volume < 0.1f);
        Assert.Equal(8, Scene);

        // Restarts in scene 8; TheLastScript is expected to go back to scene 0 between 19.9 s and
        // 20.1 s.
        Engine.Reset(8);
        Make<TheLastScript>();
        Seconds(19.9f);
        Assert.Equal(8, Scene);
        Seconds(0.2f);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void MissingItemOrRefusalLeadsAwayFromTheRitual()
    {
        // With only Rainbow set, finishing the trigger opens Way1 and ChoseTheWay disables itself.
        PlayerPrefs.SetInt("Rainbow", 1);
        ChoseTheWay way = Build<ChoseTheWay>();
        way.Trigger = Idle<ThinkingScript>();
        way.Way1 = Idle<ThinkingScript>();
        way.Way1.gameObject.SetActive(false);
        way.Twilight = hero;
        Engine.Frame();
        way.Trigger.finished = true;
        Engine.Frame();
        Assert.True(way.Way1.gameObject.activeSelf);
        Assert.False(way.gameObject.activeSelf);

        // The ritual is turned on directly, since this path does not come from Way2.
        Ressurection ritual = Ritual();
        ritual.gameObject.SetActive(true);
        // Refusing stops OldSong and starts NewSong1 at once.
        ritual.Opposit();
        Assert.False(ritual.OldSong.activeSelf);
        Assert.True(ritual.NewSong1.activeSelf);
        ritual.ThinkingIfOpposit.finished = true;
        // By 2.1 s after ThinkingIfOpposit finishes, the crying Twilight stands 1.5 left of the
        // hero and the black screen is up; 12 s later scene 8 is loaded and blackscreen2 is fully
        // opaque.
        Seconds(2.1f);
        Assert.Equal(hero.transform.position.x - 1.5f, ritual.Cryingtwy.transform.position.x);
        Assert.True(ritual.blackscreen.gameObject.activeSelf);
        Seconds(12);
        Assert.Equal(8, Scene);
        Assert.Equal(1f, ritual.blackscreen2.color.a);
    }

    [Fact]
    public void CutscenesPlayInTurn()
    {
        FirstAnimScript waking = Build<FirstAnimScript>();
        waking.TwilightWaiting.SetActive(false);
        // With timer = 2 the black screen is still at alpha 1 at 0.5 s and about 0.5 at 1.5 s; by
        // 2.1 s the waking animation has replaced the waiting Twilight, and by 4.1 s Twilight
        // shows and the script is off.
        waking.timer = 2;
        Seconds(0.5f);
        Assert.Equal(1f, waking.blackscreen.color.a);
        Seconds(1);
        Assert.Equal(0.5f, waking.blackscreen.color.a, 2);
        Seconds(0.6f);
        Assert.True(waking.twilightAnim.activeSelf);
        Assert.False(waking.TwilightWaiting.activeSelf);
        Seconds(2);
        Assert.True(waking.Twilight.activeSelf);
        Assert.False(waking.gameObject.activeSelf);

        // The costume change waits for its trigger to finish, then hides the hero and plays the
        // animation.
        TwilightUnwearFreeWithoutSMS change = Build<TwilightUnwearFreeWithoutSMS>();
        change.Trigger = Idle<FindingThingScript>();
        change.OldKomment = Idle<FindingThingScript>();
        change.NewKomment = Idle<FindingThingScript>();
        change.NewKomment.gameObject.SetActive(false);
        change.Animation.AddComponent<SpriteRenderer>();
        change.Think.SetActive(false);
        change.Twilight = new[] { hero.gameObject };
        change.NewTwilight = new[] { Make<SpriteRenderer>("New hero").gameObject };
        change.timer = 1;
        // The hero at (3, 1) facing flipped puts the animation at (4.5, 1, 0), 1.5 to the right,
        // by 0.5 s.
        hero.transform.position = new Vector3(3, 1, 0);
        hero.SR.flipX = true;
        Engine.Frame();
        change.Trigger.finished = true;
        Seconds(0.5f);
        Assert.False(hero.gameObject.activeSelf);
        Assert.Equal(new Vector3(4.5f, 1, 0), change.Animation.transform.position);
        // By 1.1 s the new Twilight takes the hero's position and flip, and the thought and the
        // new comment appear.
        Seconds(0.6f);
        Assert.Equal(hero.transform.position, change.NewTwilight[0].transform.position);
        Assert.True(change.NewTwilight[0].GetComponent<SpriteRenderer>().flipX);
        Assert.True(change.Think.activeSelf);
        Assert.True(change.NewKomment.gameObject.activeSelf);

        GhostEgg ghost = Build<GhostEgg>();
        ghost.gameObject.AddComponent<SpriteRenderer>();
        // The ghost must appear inside the box x 1..2, y 3..4, with a first timer of at least 2.9
        // s.
        ghost.minX = 1;
        ghost.maxX = 2;
        ghost.minY = 3;
        ghost.maxY = 4;
        ghost.Player = hero.transform;
        Engine.Frame();
        Assert.InRange(ghost.transform.position.x, 1, 2);
        Assert.InRange(ghost.transform.position.y, 3, 4);
        Assert.InRange(ghost.timer1, 2.9f, 99);
        Assert.False(ghost.GetComponent<SpriteRenderer>().flipX);
        // Runs one frame short of timer1, so the ghost is still invisible; 0.1 s later its alpha
        // is 0.4, and 0.3 s after that it is off.
        Engine.Frames((int)(ghost.timer1 / Time.deltaTime) - 1);
        Assert.Equal(0f, ghost.GetComponent<SpriteRenderer>().material.color.a);
        Seconds(0.1f);
        Assert.Equal(0.4f, ghost.GetComponent<SpriteRenderer>().material.color.a);
        Seconds(0.3f);
        Assert.False(ghost.gameObject.activeSelf);
    }

    [Fact]
    public void FloorCreaksOnlyUnderFootstepsAndMusicTakesItsVolume()
    {
        // The creaks take the 0.6 sound volume; the step clip of 0.6 s and the creak clips of 0.5
        // s set how many fit in the waits below.
        PlayerPrefs.SetFloat("SoundVolume", 0.6f);
        hero.Steps = new[] { Clip(0.6f) };
        ScripScript floor = Build<ScripScript>();
        floor.Anim = hero;
        floor.scrips = new[] { Clip(0.5f), Clip(0.5f) };
        floor.timer = 1;
        AudioSource creaks = floor.GetComponent<AudioSource>();
        Engine.Frame();
        floor.gameObject.SendMessage("OnTriggerEnter2D", hero.gameObject.AddComponent<BoxCollider2D>());
        Seconds(2);
        // Standing on the floor for 2 s plays nothing; only walking with Horizontal = 1 plays the
        // two creaks, in order.
        Assert.Empty(creaks.played);
        hero.Horizontal = 1;
        Seconds(2.5f);
        Assert.Equal(floor.scrips, creaks.played);
        Assert.Equal(0.6f, creaks.volume);
        // After the hero leaves, no more creaks play, so the count stays at 2.
        floor.gameObject.SendMessage("OnTriggerExit2D", hero.GetComponent<BoxCollider2D>());
        Seconds(2);
        Assert.Equal(2, creaks.played.Count);

        GameObject loud = Song();
        loud.SetActive(true);
        Engine.Frame();
        // With no MusicVolume key saved, both the script's volume and the source's volume are 1;
        // after 0.4 is saved, a new song takes 0.4.
        Assert.Equal(1f, loud.GetComponent<MusicVolume>().volume);
        Assert.Equal(1f, loud.GetComponent<AudioSource>().volume);
        PlayerPrefs.SetFloat("MusicVolume", 0.4f);
        GameObject quiet = Song();
        quiet.SetActive(true);
        Engine.Frame();
        Assert.Equal(0.4f, quiet.GetComponent<MusicVolume>().volume);
        Assert.Equal(0.4f, quiet.GetComponent<AudioSource>().volume);
    }
}
