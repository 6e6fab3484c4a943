/*
 * Drives the text-typing scripts and story items inside the level that LevelTest builds, with its
 * hero, pause script and joystick. Triggers, clicks and taps come from SendMessage, and time
 * passes through frames and seconds. Each test then asserts on the typed text, which objects are
 * shown, the hero's and the joystick's walk flags, and the saved preferences. The helpers below
 * wire each script to the shared hero, pause script and joystick, so all of them act on the same
 * level objects.
 */
using UnityEngine;
using Xunit;

// Texts typed out (ThinkingScript, ThinkingNoNeedTwilight, StartingScript,
// FindingThingScript) and story items (StoryImportantThing, ActiveWhenNotActive).
public class ThoughtTests : LevelTest
{


    /// <summary>
    /// A FindingThingScript that also gets the joystick, so a test can check that clicking it sets
    /// joystick.MayGo false while the text runs.
    /// </summary>
    FindingThingScript Thing(params string[] text)
    {
        FindingThingScript thing = Typed<FindingThingScript>(hero, pause, text);
        thing.Joystic = joystick;
        return thing;
    }

    /// <summary>
    /// The text is typed as two pieces, "It is " and the name. _name is the preference key that
    /// SetYes stores 1 under, as StoryItemIsReadThenTaken checks.
    /// </summary>
    StoryImportantThing Story(string name)
    {
        StoryImportantThing story = Typed<StoryImportantThing>(hero, pause, "It is ", name);
        story.Joystic = joystick;
        story._name = name;
        return story;
    }

    /// <summary>
    /// OtherObject and SIF are private serialized fields, so they are set by reflection through
    /// Wire.
    /// </summary>
    ActiveWhenNotActive Swap(StoryImportantThing story, FindingThingScript other)
    {
        ActiveWhenNotActive swap = Make<ActiveWhenNotActive>();
        Wire(swap, "OtherObject", other);
        Wire(swap, "SIF", story);
        return swap;
    }

    /// <summary>
    /// Build gives the script its room object. twilight is the hero's object, which the script
    /// hides until its text is typed.
    /// </summary>
    StartingScript Opening(params string[] text)
    {
        StartingScript opening = Build<StartingScript>();
        opening.twilight = hero.gameObject;
        opening.text = text;
        return opening;
    }

    [Fact]
    public void ThoughtsAndThingsAreTypedOut()
    {
        // With pause {2} the text holds at "ab" for more than 2.6 seconds. With clear {3} it is
        // emptied when i reaches 3, which the 0.2 seconds that follow show.
        ThinkingScript thought = Typed<ThinkingScript>(hero, pause, "a", "b", "c", "d");
        thought.pause = new[] { 2 };
        thought.clear = new[] { 3 };
        // A frame before the trigger shows that the menu stays hidden until the hero enters.
        Engine.Frame();
        Assert.False(thought.Menu.activeSelf);
        thought.gameObject.SendMessage("OnTriggerEnter2D");
        Engine.Frame();
        Assert.Equal("a", thought.placetext.text);
        Assert.True(thought.Menu.activeSelf);
        Assert.False(hero.maygo);
        Seconds(0.3f);
        Assert.Equal("ab", thought.placetext.text);
        // Two clicks played, one for each letter typed.
        Assert.Equal(2, thought.GetComponent<AudioSource>().played.Count);
        Seconds(2.6f);
        Assert.Equal("ab", thought.placetext.text);
        Seconds(0.2f);
        Assert.Equal(3, thought.i);
        Assert.Equal("", thought.placetext.text);
        Seconds(0.3f);
        Assert.True(thought.finished);
        Assert.True(hero.maygo);
        Assert.False(thought.Menu.activeSelf);
        Assert.False(thought.gameObject.activeSelf);

        // While the hero stands in the thing's trigger, the other thing is hidden; leaving shows
        // it again.
        FindingThingScript other = Thing("z");
        FindingThingScript thing = Thing("x", "y");
        thing.OtherThings = new[] { other.gameObject };
        Engine.Frame();
        thing.gameObject.SendMessage("OnTriggerEnter2D");
        Assert.True(thing.Thing.activeSelf);
        Assert.False(other.gameObject.activeSelf);
        thing.gameObject.SendMessage("OnTriggerExit2D");
        Assert.True(other.gameObject.activeSelf);
        // The click stops the joystick at once. The next frame hides the hint and types the first
        // piece.
        EnterAndClick(thing);
        Assert.False(joystick.MayGo);
        Engine.Frame();
        Assert.False(thing.Thing.activeSelf);
        Assert.Equal("x", thing.placetext.text);
        Seconds(0.3f);
        Assert.True(thing.finished);
        Assert.True(other.gameObject.activeSelf);
        Assert.True(hero.maygo);
        Assert.True(joystick.MayGo);
        Assert.False(thing.gameObject.activeSelf);

        // The opening needs no trigger: the first frame hides the hero and the room, and both come
        // back once "ab" is typed.
        StartingScript opening = Opening("a", "b");
        Engine.Frame();
        Assert.False(hero.gameObject.activeSelf);
        Assert.False(opening.room.activeSelf);
        Seconds(0.3f);
        Assert.Equal("ab", opening.placetext.text);
        Assert.True(hero.gameObject.activeSelf);
        Assert.True(opening.room.activeSelf);
        Assert.False(opening.placetext.enabled);
        Assert.False(opening.gameObject.activeSelf);
    }

    [Fact]
    public void SkipJumpsToThePauseAndASecondPressResumes()
    {
        // starting = true begins the text without a trigger. Space then jumps to the pause at 3
        // within three frames and holds "abc" for a second. A second Space resumes, and the next
        // frame types "d".
        ThinkingScript thought = Typed<ThinkingScript>(hero, pause, "a", "b", "c", "d", "e");
        thought.pause = new[] { 3 };
        thought.starting = true;
        Engine.Frame();
        Press(KeyCode.Space);
        Engine.Frames(3);
        Assert.Equal("abc", thought.placetext.text);
        Seconds(1);
        Assert.Equal("abc", thought.placetext.text);
        Press(KeyCode.Space);
        Engine.Frame();
        Assert.Equal("abcd", thought.placetext.text);
        Seconds(0.3f);
        Assert.True(thought.finished);

        // Under the skip, "abc" is typed in full within ten frames, yet the room stays hidden
        // until a second Space.
        StartingScript opening = Opening("a", "b", "c");
        opening.pause = new[] { 1 };
        Engine.Frame();
        Press(KeyCode.Space);
        Engine.Frames(10);
        Assert.Equal("abc", opening.placetext.text);
        Assert.False(opening.room.activeSelf);
        // Press runs one frame, and the opening closes within it.
        Press(KeyCode.Space);
        Assert.True(opening.room.activeSelf);
        Assert.False(opening.gameObject.activeSelf);

        // A skip with no pause left runs on to the end.
        thought = Typed<ThinkingScript>(hero, pause, "a", "b", "c");
        // It gets no hero and no starting flag, yet the same Space press finishes it too.
        ThinkingNoNeedTwilight other = Typed<ThinkingNoNeedTwilight>(null, pause, "a", "b", "c");
        thought.starting = true;
        Engine.Frame();
        Press(KeyCode.Space);
        Engine.Frames(3);
        Assert.True(thought.finished);
        Assert.True(other.finished);
    }

    [Fact]
    public void PauseMenuHidesARunningText()
    {
        ThinkingScript thought = Typed<ThinkingScript>(hero, pause, "a", "b");
        thought.starting = true;
        Engine.Frame();
        // Escape opens the pause menu: a second later the text box stays hidden and the text is
        // still "a". Opposit closes the menu, and the next frame shows the text box again.
        Press(KeyCode.Escape);
        Seconds(1);
        Assert.False(thought.Menu.activeSelf);
        Assert.False(thought.placetext.enabled);
        Assert.Equal("a", thought.placetext.text);
        pause.Opposit();
        Engine.Frame();
        Assert.True(thought.Menu.activeSelf);
    }

    [Fact]
    public void NoNeedTwilightRunsAtOnceAndDontUseSpaceWaitsOneSecond()
    {
        // No hero is given, and hero.maygo stays true. With DontUseSpace the Space press is
        // ignored, so pause {1} holds "a" for about a second: still "a" at 0.9 seconds, "ab" by
        // 1.1.
        ThinkingNoNeedTwilight thought = Typed<ThinkingNoNeedTwilight>(null, pause, "a", "b", "c");
        thought.pause = new[] { 1 };
        thought.DontUseSpace = true;
        Engine.Frame();
        Assert.Equal("a", thought.placetext.text);
        Assert.True(hero.maygo);
        Press(KeyCode.Space);
        Seconds(0.9f);
        Assert.Equal("a", thought.placetext.text);
        Seconds(0.2f);
        Assert.Equal("ab", thought.placetext.text);
        Seconds(0.3f);
        Assert.True(thought.finished);
        Assert.False(thought.gameObject.activeSelf);
    }

    [Fact]
    public void ClickVolumeFollowsPikAndSoundVolume()
    {
        // Each case is pik, SoundVolume and the expected volume, where -1 leaves that key unset.
        // Pik 0 mutes; pik 1 or no pik with SoundVolume 0.3 gives 0.3; neither key gives 1.
        foreach ((int pik, float sound, float volume) in new[] { (0, 0.3f, 0f), (-1, 0.3f, 0.3f), (1, 0.3f, 0.3f), (-1, -1f, 1f) })
        {
            // Each case needs its own fresh scene and preferences before the scripts read them.
            Engine.Reset(4);
            PlayerPrefs.DeleteAll();
            if (pik >= 0)
            {
                PlayerPrefs.SetInt("pik", pik);
            }
            if (sound >= 0)
            {
                PlayerPrefs.SetFloat("SoundVolume", sound);
            }
            // No text is given, since only the volume set on the first frame is checked.
            MonoBehaviour[] scripts =
            {
                Typed<ThinkingScript>(hero, pause), Typed<ThinkingNoNeedTwilight>(null, pause), Thing(), Opening()
            };
            Engine.Frame();
            foreach (MonoBehaviour script in scripts)
            {
                Assert.Equal(volume, script.GetComponent<AudioSource>().volume);
            }
        }
    }

    [Fact]
    public void StoryItemIsReadThenTaken()
    {
        StoryImportantThing story = Story("Rarity");
        FindingThingScript other = Thing("x");
        ActiveWhenNotActive swap = Swap(story, other);
        // The first frame hides the other thing while the story item is still present.
        Engine.Frame();
        Assert.False(other.gameObject.activeSelf);
        story.gameObject.SendMessage("OnTriggerEnter2D");
        Assert.True(story.Thing.activeSelf);
        story.gameObject.SendMessage("OnMouseDown");
        Assert.False(joystick.MayGo);
        // By 0.4 seconds both pieces are typed and the yes or no question is shown, with the hero
        // still held.
        Seconds(0.4f);
        Assert.True(story.Ask.activeSelf);
        Assert.False(hero.maygo);

        // Yes stores 1 under the name, hides the original item, frees the hero and finishes. The
        // swap then shows the other thing and turns itself off.
        story.SetYes();
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("Rarity"));
        Assert.False(story.OriginalThing.activeSelf);
        Assert.True(hero.maygo);
        Assert.False(story.Ask.activeSelf);
        Assert.True(story.finished);
        Assert.False(story.gameObject.activeSelf);
        Assert.True(other.gameObject.activeSelf);
        Assert.False(swap.gameObject.activeSelf);
    }

    [Fact]
    public void DeclinedStoryItemGivesWayToTheOtherThing()
    {
        StoryImportantThing story = Story("Pinkie");
        FindingThingScript other = Thing("x");
        ActiveWhenNotActive swap = Swap(story, other);
        // No seconds are spent typing before SetNo; starting = true skips the trigger.
        story.starting = true;
        Seconds(0.4f);
        // No frees the hero at once, but noseted is set only about 0.1 seconds later, and no
        // preference is stored.
        story.SetNo();
        Assert.True(hero.maygo);
        Engine.Frame();
        Assert.False(story.Ask.activeSelf);
        Assert.False(story.noseted);
        Seconds(0.1f);
        Assert.True(story.noseted);
        Assert.False(PlayerPrefs.HasKey("Pinkie"));
        Engine.Frame();
        Assert.False(story.gameObject.activeSelf);
        Assert.True(other.gameObject.activeSelf);
        // Once the other thing has finished, the swap shows the story item again and turns itself
        // off.
        other.finished = true;
        Engine.Frame();
        Assert.True(story.gameObject.activeSelf);
        Assert.False(swap.gameObject.activeSelf);
    }
}
