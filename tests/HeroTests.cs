/*
 * Tests drive the hero, the on-screen joystick and the flashlight. The simulated Input supplies
 * mouse, touch and key state. The engine is stepped, then the tests check velocity, animator
 * flags, played step clips and the beam's rotation and offset. The joystick tests show how MayGo
 * on the joystick and maygo on the hero both stop a drag from moving the hero. The flashlight
 * tests use Tilt to turn an angle into the quaternion z they compare against.
 */
using UnityEngine;
using Xunit;

// The hero walks (TwilightAnimation), the on-screen joystick (MovingControllerAndroid,
// DoNotCreateJoystic, JoysticMayGo) and the flashlight (fonarscript, twilightfonaranim).
public class HeroTests : SceneTest
{
    [Fact]
    public void HeroWalksTurnsStepsAndStops()
    {
        // The step source is expected to take the 0.5 sound volume.
        PlayerPrefs.SetFloat("SoundVolume", 0.5f);
        TwilightAnimation hero = Hero();
        Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
        Animator animator = hero.GetComponent<Animator>();
        AudioSource steps = hero.GetComponent<AudioSource>();
        // Horizontal 1 with running 2 gives an x velocity of 20 and an animator speed of 1.5, so
        // after 1 s the hero is at x = 20 and two step clips have played.
        hero.Horizontal = 1;
        hero.running = 2;
        Seconds(1);
        Assert.Equal(0.5f, steps.volume);
        Assert.Equal(20f, body.velocity.x);
        Assert.True(animator.GetBool("walk"));
        Assert.Equal(1.5f, animator.speed);
        Assert.Equal(20f, hero.transform.position.x, 3);
        Assert.Equal(new[] { hero.Steps[0], hero.Steps[1] }, steps.played);

        // Turning left flips the sprite on the second frame, not the first.
        hero.Horizontal = -1;
        Engine.Frame();
        Assert.False(hero.SR.flipX);
        Engine.Frame();
        Assert.True(hero.SR.flipX);

        // Walking up sets walkback and a y velocity of 10; one second walking down sets
        // walkforward and brings the step clips to five in all.
        hero.Horizontal = 0;
        hero.Vertical = 1;
        Engine.Frames(2);
        Assert.True(animator.GetBool("walkback"));
        Assert.Equal(10f, body.velocity.y);
        hero.Vertical = -1;
        Seconds(1);
        Assert.True(animator.GetBool("walkforward"));
        Assert.Equal(5, steps.played.Count);

        // Zero input must stop the body completely, with no drift left from the last velocity.
        hero.Vertical = 0;
        Engine.Frame();
        Assert.Equal(0f, body.velocity.magnitude);
    }

    [Fact]
    public void HeroHeldByMaygoStandsStill()
    {
        TwilightAnimation hero = Hero();
        // While maygo is false the hero zeroes its own input each frame, so it stays at x = 0 and
        // no walk flag is set.
        hero.maygo = false;
        hero.Horizontal = 1;
        hero.Vertical = 1;
        Seconds(0.2f);
        Assert.Equal(0f, hero.Horizontal);
        Assert.Equal(0f, hero.Vertical);
        Assert.Equal(0f, hero.transform.position.x);
        Assert.False(hero.GetComponent<Animator>().GetBool("walkback"));
    }

    [Fact]
    public void JoystickDragWalksTheHero()
    {
        TwilightAnimation hero = Hero();
        MovingControllerAndroid joystick = Joystick(hero);
        Engine.Frame();
        Assert.False(joystick.controlPanel.activeSelf);

        // The first press opens the panel where it lands (x = 3) but does not move the hero;
        // dragging one unit right then gives Horizontal 1 at running 1.
        Input.mousePosition = Pixel(3, -1);
        Input.PressMouseButton(0);
        Engine.Frame();
        Assert.True(joystick.controlPanel.activeSelf);
        Assert.Equal(3f, joystick.controlPanel.transform.position.x, 3);
        Assert.Equal(0f, hero.Horizontal);

        Input.mousePosition = Pixel(4, -1);
        Engine.Frames(2);
        Assert.Equal(1f, hero.Horizontal);
        Assert.Equal(1f, hero.running);
        // Dragging from (3, -1) to (8, 1) is about 5.39 units, but the knob is expected to stop
        // 2.7 from the panel centre, with running 2 and Vertical 1.
        Input.mousePosition = Pixel(8, 1);
        Engine.Frames(2);
        Assert.Equal(2.7f, Vector3.Distance(joystick.controlPipka.position, joystick.controlPanel.transform.position), 3);
        Assert.Equal(2f, hero.running);
        Assert.Equal(1f, hero.Vertical);
        Seconds(0.5f);
        Assert.True(hero.transform.position.x > 5);

        // Releasing the button hides the panel and clears the input.
        Input.ReleaseMouseButton(0);
        Engine.Frame();
        Assert.False(joystick.controlPanel.activeSelf);
        Assert.Equal(0f, hero.Vertical);

        // Touches go through the same path: Began opens the panel, Moved steers, and Canceled
        // closes it and clears Horizontal.
        Input.touches = new[] { new Touch { position = Pixel(0, 0), phase = TouchPhase.Began } };
        Engine.Frame();
        Assert.True(joystick.controlPanel.activeSelf);
        Input.touches = new[] { new Touch { position = Pixel(-1, 0), phase = TouchPhase.Moved } };
        Engine.Frames(2);
        Assert.Equal(-1f, hero.Horizontal);
        Input.touches = new[] { new Touch { position = Pixel(-1, 0), phase = TouchPhase.Canceled } };
        Engine.Frame();
        Assert.False(joystick.controlPanel.activeSelf);
        Assert.Equal(0f, hero.Horizontal);
    }

    [Fact]
    public void JoystickHeldBackByMayGo()
    {
        TwilightAnimation hero = Hero();
        MovingControllerAndroid joystick = Joystick(hero);
        DoNotCreateJoystic button = Make<DoNotCreateJoystic>();
        button.Joystic = joystick;
        // While the button under the finger is held, MayGo is false, so a press opens no panel and
        // the hero's input is cleared; releasing it gives MayGo back.
        button.gameObject.SendMessage("OnMouseDown");
        Assert.False(joystick.MayGo);
        hero.Horizontal = 1;
        Input.mousePosition = Pixel(0, 0);
        Input.PressMouseButton(0);
        Engine.Frame();
        Assert.False(joystick.controlPanel.activeSelf);
        Assert.Equal(0f, hero.Horizontal);
        button.gameObject.SendMessage("OnMouseUp");
        Assert.True(joystick.MayGo);

        // maygo on the hero also keeps the panel from opening, even with the joystick free.
        hero.maygo = false;
        Input.PressMouseButton(0);
        Engine.Frame();
        Assert.False(joystick.controlPanel.activeSelf);

        GameObject thought = new GameObject("Thought");
        // The thinking component is disabled so that only the test sets finished; JoysticMayGo
        // waits for it, then frees the joystick and disables itself.
        thought.AddComponent<ThinkingScript>().enabled = false;
        JoysticMayGo release = thought.AddComponent<JoysticMayGo>();
        release.Joystic = joystick;
        joystick.MayGo = false;
        Engine.Frame();
        Assert.False(joystick.MayGo);
        thought.GetComponent<ThinkingScript>().finished = true;
        Engine.Frame();
        Assert.True(joystick.MayGo);
        Assert.False(release.enabled);
    }

    // The z of a beam turned by this angle about the z axis.
    static float Tilt(float degrees)
    {
        // Returns sin(angle / 2) in radians, the z part of such a quaternion; for example,
        // Tilt(20) is sin 10° ≈ 0.1736.
        return System.MathF.Sin(degrees * System.MathF.PI / 360);
    }

    /// <summary>
    /// Builds a flashlight for one hero, one light, one dark overlay and one room, turning at speed
    /// 30, which is 30° per second of key hold in the key test.
    /// </summary>
    static fonarscript Flashlight(TwilightAnimation hero, GameObject room)
    {
        fonarscript flashlight = Build<fonarscript>();
        flashlight.gameObject.AddComponent<BoxCollider2D>();
        flashlight.SR = new[] { hero.GetComponent<SpriteRenderer>() };
        flashlight.Light = new[] { Make<SpriteRenderer>("Light").gameObject };
        flashlight.Dark = new[] { new GameObject("Dark") };
        flashlight.Rooms = new[] { room };
        flashlight.speed = 30;
        return flashlight;
    }

    [Fact]
    public void FlashlightSwitchesAimsAndAnimates()
    {
        TwilightAnimation hero = Hero();
        GameObject room = new GameObject("Room");
        fonarscript flashlight = Flashlight(hero, room);
        twilightfonaranim animation = flashlight.gameObject.AddComponent<twilightfonaranim>();
        animation.room = new[] { room };
        animation.anim = new[] { hero.GetComponent<Animator>() };
        Transform beam = flashlight.Light[0].transform;
        Engine.Frame();
        // While the room is active, the flashlight button shows after the first frame.
        Assert.True(flashlight.Button.gameObject.activeSelf);

        // The first CallFonarik switches on: the light shows, the dark hides, the button takes the
        // On sprite and the click plays once.
        flashlight.CallFonarik();
        Engine.Frame();
        Assert.True(flashlight.Light[0].activeSelf);
        Assert.False(flashlight.Dark[0].activeSelf);
        Assert.Same(flashlight.On, flashlight.Button.sprite);
        Assert.Equal(new[] { flashlight.click }, flashlight.GetComponent<AudioSource>().played);

        // With the mouse held on the flashlight at (0, 20), the beam points at 20° with local
        // offset (0.095, 0.4, -2); a frame later the animator has fonarOn and up.
        flashlight.gameObject.SendMessage("OnMouseDown");
        Input.mousePosition = new Vector3(0, 20, 0);
        Press(KeyCode.F);
        Assert.Equal(Tilt(20), beam.rotation.z, 4);
        Assert.Equal(new Vector3(0.095f, 0.4f, -2), beam.localPosition);
        Engine.Frame();
        Animator animator = hero.GetComponent<Animator>();
        Assert.True(animator.GetBool("fonarOn"));
        Assert.True(animator.GetBool("up"));

        // Facing flipped with the mouse at (0, 60), the beam turns to -20° and its offset x
        // becomes -0.104.
        hero.SR.flipX = true;
        Input.mousePosition = new Vector3(0, 60, 0);
        Engine.Frames(2);
        Assert.Equal(Tilt(-20), beam.rotation.z, 4);
        Assert.Equal(new Vector3(-0.104f, 0.4f, -2), beam.localPosition);
        Assert.True(animator.GetBool("up"));

        // A beam set to 70° is expected back at 69° after one frame.
        beam.rotation = Quaternion.AngleAxis(70, Vector3.forward);
        Engine.Frame();
        Assert.Equal(Tilt(69), beam.rotation.z, 4);

        // A second CallFonarik switches off: dark shows, the Off sprite returns and the collider
        // is disabled.
        flashlight.CallFonarik();
        Engine.Frame();
        Assert.True(flashlight.Dark[0].activeSelf);
        Assert.Same(flashlight.Off, flashlight.Button.sprite);
        Assert.False(flashlight.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void FlashlightButtonHidesWithNoRoomActive()
    {
        GameObject room = new GameObject("Room");
        fonarscript flashlight = Flashlight(Hero(), room);
        // With no room active, the button hides, the collider is off and switching on plays no
        // click.
        room.SetActive(false);
        Engine.Frame();
        flashlight.CallFonarik();
        Engine.Frame();
        Assert.False(flashlight.Button.gameObject.activeSelf);
        Assert.False(flashlight.GetComponent<BoxCollider2D>().enabled);
        Assert.Empty(flashlight.GetComponent<AudioSource>().played);
    }

    [Fact]
    public void FlashlightKeysTurnTheBeam()
    {
        // FonarKeyUp is remapped to Q; LeftBracket, left unset, still turns the beam the other
        // way.
        PlayerPrefs.SetInt("FonarKeyUp", (int)KeyCode.Q);
        TwilightAnimation hero = Hero();
        Transform beam = Flashlight(hero, new GameObject("Room")).Light[0].transform;
        Engine.Frame();
        Input.PressKey(KeyCode.Q);
        Seconds(1);
        Input.ReleaseKey(KeyCode.Q);
        // Holding Q for 1 s at speed 30 gives 30°; LeftBracket for 0.5 s takes off 15°.
        Assert.Equal(Tilt(30), beam.rotation.z, 3);
        Input.PressKey(KeyCode.LeftBracket);
        Seconds(0.5f);
        Input.ReleaseKey(KeyCode.LeftBracket);
        Assert.Equal(Tilt(15), beam.rotation.z, 3);

        // Flipped, the same Q turns the other way: 0.5 s takes 15° back to 0.
        hero.SR.flipX = true;
        Input.PressKey(KeyCode.Q);
        Seconds(0.5f);
        Assert.Equal(0f, beam.rotation.z, 3);
    }
}
