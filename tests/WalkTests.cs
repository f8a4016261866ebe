/*
 * Plays through the game as a walker would, checking the lift ride, morgue doors, section
 * switching, music mixing, lights, bloom and small display effects. Tests either start from the
 * menu with StartGame and host commands, or use At to enable sections and drop the player at a
 * point so that distance-driven scripts update. Results are read back through Play's static
 * lookups and the audio mixer after short waits, so each script has had at least one frame to run.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The walk through the sections, the lift, doors, music and lights.</summary>
public class WalkTests {

    /// <summary>
    /// Reads a renderer's main texture. Tests compare the texture's name to tell which frame or
    /// state a display shows.
    /// </summary>
    static Texture MainTexture(string name) { return Play.Get<Renderer>(name).material.GetTexture("_MainTex"); }

    /// <summary>A scene past its first frames, with the player put at a point as walking would.</summary>
    static Play At(float x, float y, float z, params int[] sections) {
        // Sections are enabled before the first wait so their objects run from the start. The wait
        // after the player is placed lets per-frame scripts react to the new position.
        Play play = new Play();
        foreach (int section in sections) {
            generalScript.enableSection(section, true);
        }
        play.Do("wait 0.1");
        Play.Player.position = new Vector3(x, y, z);
        play.Do("wait 0.1");
        return play;
    }

    [Fact]
    public void SectionTriggerSwitchesSectionsAndObjectsThenGoes() {
        // From z 37 with sections 2 and 3 on, entering the trigger shows the particles and turns
        // off Section2 and Section3Gate while keeping Section3. It also deactivates the trigger
        // itself, so it acts only once.
        Play play = At(0, 6, 37, 2, 3);
        play.Do("enter Section4Trigger");
        Assert.True(Play.Find("Section4Particles").activeSelf);
        Assert.False(Play.Find("Section2").activeSelf);
        Assert.False(Play.Find("Section3Gate").activeSelf);
        Assert.False(Play.Find("Section4Trigger").activeSelf);
        Assert.True(Play.Find("Section3").activeSelf);
    }

    [Fact]
    public void PlayerWalksUnlessPausedAndAShakeClearsItself() {
        // Yaw 90 points the walk along +x. menuDraw freezes the player for 0.5 seconds; once it is
        // cleared, 1 second of walking moves the player 1.5 along x.
        Play play = new Play().StartGame();
        play.Do("look 0 90", "wait 1");
        Vector3 start = Play.Player.position;
        Play.Move.menuDraw = true;
        play.Do("wait 0.5");
        Assert.Equal(start, Play.Player.position);
        Play.Move.menuDraw = false;
        play.Do("wait 1");
        Assert.Equal(start + new Vector3(1.5f, 0, 0), Play.Player.position);

        start = Play.Player.position;
        // A shake moves the player off its spot while x stays the same to 0 decimals. By 0.55
        // seconds the flag has cleared itself. The 0.075 gain in x equals 0.05 seconds at 1.5
        // units per second.
        Play.Move.shake = true;
        play.Do("wait 0.2");
        Assert.NotEqual(start, Play.Player.position);
        Assert.Equal(start.x, Play.Player.position.x, 0);
        play.Do("wait 0.35");
        Assert.False(Play.Move.shake);
        Assert.Equal(start.x + 0.075f, Play.Player.position.x, 2);
    }

    [Fact]
    public void MorgueDoorStopsThePlayerAndOpensWhenClicked() {
        // Entering DoorStop2 stops the auto-walk and disables the stop. The click at once sets the
        // animator's open flag, shows Corpse2, hides Sheet2 and enables Section3.
        Play play = new Play().StartGame();
        generalScript.enableSection(2, true);
        play.Do("wait 0.1", "enter DoorStop2");
        Assert.False(Play.Move.autoWalk);
        Assert.False(Play.Get<Collider>("DoorStop2").enabled);
        play.Do("gaze MorgueDoor2", "click");
        Assert.True(Play.Get<Animator>("MorgueDoor2").GetBool("open"));
        Assert.True(Play.Find("Corpse2").activeSelf);
        Assert.False(Play.Find("Sheet2").activeSelf);
        Assert.True(Play.Find("Section3").activeSelf);
        // After 1 second the door is near 300 degrees and the player still waits. After 2.5
        // seconds in all it rests at 245, open is cleared and walking resumes. Gazing at the door
        // then returns an error.
        play.Do("wait 1");
        Assert.InRange(Play.Find("MorgueDoor2").transform.rotation.eulerAngles.y, 295f, 305f);
        Assert.False(Play.Move.autoWalk);
        play.Do("wait 1.5");
        Assert.Equal(245f, Play.Find("MorgueDoor2").transform.rotation.eulerAngles.y, 2);
        Assert.False(Play.Get<Animator>("MorgueDoor2").GetBool("open"));
        Assert.True(Play.Move.autoWalk);
        Assert.StartsWith("error", play.Do("gaze MorgueDoor2"));
    }

    [Fact]
    public void CallButtonLightsUpThenOpensTheLiftDoors() {
        // The click lights the button texture, gives the down light its lit colour, lights the
        // crosses and turns LiftLight on, while the left door is still at -0.5. By 2.6 seconds
        // both doors are at ±1.5, the button is dark, the down light's red is 0.3, and gazing at
        // the button returns an error.
        Play play = new Play().StartGame();
        play.Do("gaze CallButton", "click", "wait 0.1");
        Assert.Equal("buttonLit", MainTexture("CallButton").name);
        Assert.Equal(Play.Get<liftDownLight>("DownLight").litUpColour, Play.Get<Renderer>("DownLight").material.GetColor("_Color"));
        Assert.True(Play.Get<lightUpCross>("Crosses").lightUp);
        Assert.True(Play.Find("LiftLight").activeSelf);
        Assert.Equal(-0.5f, Play.Find("LiftDoorLeft").transform.position.x);
        play.Do("wait 2.5");
        Assert.Equal(-1.5f, Play.Find("LiftDoorLeft").transform.position.x);
        Assert.Equal(1.5f, Play.Find("LiftDoorRight").transform.position.x);
        Assert.Equal("buttonDark", MainTexture("CallButton").name);
        Assert.Equal(0.3f, Play.Get<Renderer>("DownLight").material.GetColor("_Color").r);
        Assert.StartsWith("error", play.Do("gaze CallButton"));

        // Pressed inside while the doors are still opening, they turn back and close.
        play = new Play().StartGame();
        // The inside button is clicked at 2.2 seconds, before the doors reach ±1.5. 0.6 seconds
        // later the left door is back at -0.5 and marked closed.
        play.Do("gaze CallButton", "click", "wait 2.2", "gaze InsideButton", "click", "wait 0.6");
        Assert.Equal(-0.5f, Play.Find("LiftDoorLeft").transform.position.x);
        Assert.False(Play.Get<liftDoors>("LiftDoorLeft").doorOpen);
    }

    [Fact]
    public void LiftRideCarriesThePlayerUpToSection2() {
        // Entering InLift and LiftStop suppresses the return menu and stops the walk. The inside
        // click raises the button's emission red to 1.2.
        Play play = new Play().StartGame();
        play.Do("gaze CallButton", "click", "wait 2.6", "enter InLift", "enter LiftStop");
        Assert.True(Play.Get<returnToMenu>("ReturnToMenuButton").suppressMenu);
        Assert.False(Play.Move.autoWalk);
        play.Do("gaze InsideButton", "click");
        Assert.Equal(1.2f, Play.Get<Renderer>("InsideButton").material.GetColor("_EmissionColor").r);
        // By 0.55 seconds the doors are shut and the shake has begun with the car still at 0. A
        // second later the car is between 0.1 and 4.9, and the player is 1 unit above it. The
        // lights flicker, Section1 is off, Section2 is on and the lift music plays.
        play.Do("wait 0.55");
        Assert.Equal(-0.5f, Play.Find("LiftDoorLeft").transform.position.x);
        Assert.True(Play.Move.shake);
        Assert.Equal(0f, Play.Find("LiftCar").transform.position.y);
        play.Do("wait 1");
        float y = Play.Find("LiftCar").transform.position.y;
        Assert.InRange(y, 0.1f, 4.9f);
        Assert.Equal(y + 1f, Play.Player.position.y, 2);
        Assert.True(Play.Get<flickeringLight>("LiftLight").flickerLights);
        Assert.False(Play.Find("Section1").activeSelf);
        Assert.True(Play.Find("Section2").activeSelf);
        Assert.True(Play.Playing("liftMusic"));
        Assert.True(play.Mixer("liftTravelVolume") > -80f);
        // At 3.05 seconds after the click the car is at 5 with the upper readout. A second later
        // the doors are open, and section 2's music and vox play at volume 0. The lift music has
        // stopped, the button's emission is 0 and walking resumes.
        play.Do("wait 2.5");
        Assert.Equal(5f, Play.Find("LiftCar").transform.position.y);
        Assert.Equal("readoutUpper", MainTexture("LiftReadout").name);
        Assert.True(Play.Get<Light>("LiftLight").enabled);
        play.Do("wait 1");
        Assert.Equal(-1.5f, Play.Find("LiftDoorLeft").transform.position.x);
        Assert.True(Play.Playing("section2Music") && Play.Playing("section2Vox"));
        Assert.False(Play.Playing("liftMusic"));
        Assert.Equal(0f, play.Mixer("section2Volume"));
        Assert.Equal(0f, Play.Get<Renderer>("InsideButton").material.GetColor("_EmissionColor").r);
        Assert.True(Play.Move.autoWalk);
        // Leaving InLift and entering LiftCloser clears the suppression. Within 0.6 seconds the
        // doors close and LiftLight is off.
        play.Do("exit InLift", "enter LiftCloser", "wait 0.6");
        Assert.False(Play.Get<returnToMenu>("ReturnToMenuButton").suppressMenu);
        Assert.Equal(-0.5f, Play.Find("LiftDoorLeft").transform.position.x);
        Assert.False(Play.Find("LiftLight").activeSelf);
    }

    [Fact]
    public void MusicLerperStartsMixesThenEndsInTheDeadZone() {
        // With section 2 on and the player at z 10, section 3's music is silent. At z 13 the music
        // and vox start at volume 0, and at z 19 the volume is -40. At z 23 the volume is back to
        // 0 and both lerpers are disabled.
        Play play = At(0, 6, 10, 2);
        Assert.False(Play.Playing("section3Music"));
        Play.Player.position = new Vector3(0, 6, 13);
        play.Do("wait 0.1");
        Assert.True(Play.Playing("section3Music") && Play.Playing("section3Vox"));
        Assert.Equal(0f, play.Mixer("section3Volume"));
        Play.Player.position = new Vector3(0, 6, 19);
        play.Do("wait 0.1");
        Assert.Equal(-40f, play.Mixer("section3Volume"), 3);
        Play.Player.position = new Vector3(0, 6, 23);
        play.Do("wait 0.1");
        Assert.Equal(0f, play.Mixer("section3Volume"));
        Assert.False(Play.Get<musicLerper>("Section3Rise").enabled);
        Assert.False(Play.Get<musicLerper>("Section2Fade").enabled);
    }

    [Fact]
    public void LightAndBloomFollowTheDistance() {
        // Each At builds a new run. At (2, 8, 20) with section 2 the hall light is 0.85. At z 31.5
        // with section 3 the bloom thresholds of both eyes are 0.45.
        At(2, 8, 20, 2);
        Assert.Equal(0.85f, Play.Get<Light>("HallLight").intensity, 3);
        At(0, 6, 31.5f, 3);
        Assert.Equal(0.45f, Play.Get<UnityStandardAssets.ImageEffects.BloomOptimized>("LeftEye").threshold, 3);
        Assert.Equal(0.45f, Play.Get<UnityStandardAssets.ImageEffects.BloomOptimized>("RightEye").threshold, 3);
    }

    [Fact]
    public void SymbolGlowsByDistance() {
        // At z 43 with section 4 on, the symbol's alpha and red channel are both expected at
        // 0.505.
        At(0, 8, 43, 4);
        Color colour = Play.Get<Renderer>("SatanicSymbol").material.GetColor("_Color");
        Assert.Equal(0.505f, colour.a, 3);
        Assert.Equal(0.505f, colour.r, 3);
    }

    [Fact]
    public void LogoTexturesCycle() {
        // There is no wait before the first check, so frame 1 must already show after
        // construction. Frame 2 shows by 2 seconds, and frame 1 is back by 6.1 seconds.
        Play play = new Play();
        Assert.Equal("logoFrame1", MainTexture("LogoPoster").name);
        play.Do("wait 2");
        Assert.Equal("logoFrame2", MainTexture("LogoPoster").name);
        play.Do("wait 4.1");
        Assert.Equal("logoFrame1", MainTexture("LogoPoster").name);
    }

    [Fact]
    public void Section4BlockerHidesAtStart() {
        // With section 4 enabled and the player at (0, 1, 0), the blocker is hidden once the start
        // frames have run.
        At(0, 1, 0, 4);
        Assert.False(Play.Find("Sequence4Blocker").activeSelf);
    }

    [Fact]
    public void FpsTextShowsTheFrameTime() {
        // After 3 seconds the text shows a frame time of 1000 / 60 = 16.7 ms, to one decimal, and
        // 60 fps.
        new Play().Do("wait 3");
        Assert.Equal("16.7 ms (60 fps)", Play.Get<TextMesh>("FPSText").text);
    }

    [Fact]
    public void PartsResetToWhatTheirBodiesName() {
        // Each resetScript is called partway through a state. The call button goes dark and takes
        // gaze again, and the lift doors it had started stay at -0.5.
        Play play = new Play().StartGame();
        play.Do("gaze CallButton", "click");
        Play.Get<liftButton>("CallButton").resetScript();
        Assert.Equal("buttonDark", MainTexture("CallButton").name);
        Assert.True(Play.Get<EventTrigger>("CallButton").enabled);
        play.Do("wait 2.6");
        Assert.Equal(-0.5f, Play.Find("LiftDoorLeft").transform.position.x);

        // Pressing the lift button and then resetting leaves the inside button's emission red at
        // 0.
        Play.Get<liftTrigger>("LiftStop").pressLiftButton();
        Play.Get<liftTrigger>("LiftStop").resetScript();
        Assert.Equal(0f, Play.Get<Renderer>("InsideButton").material.GetColor("_EmissionColor").r);

        // A car placed at 5 shows the upper readout until the readout's reset restores the ground
        // texture. The lift's own reset puts the car back at 0.
        Play.Find("LiftCar").transform.position = new Vector3(0, 5, 8);
        play.Do("wait 0.1");
        Assert.Equal("readoutUpper", MainTexture("LiftReadout").name);
        Play.Get<liftReadout>("LiftReadout").resetScript();
        Assert.Equal("readoutGround", MainTexture("LiftReadout").name);
        Play.Get<liftMove>("LiftCar").resetScript();
        Assert.Equal(0f, Play.Find("LiftCar").transform.position.y);

        // After door 2 has opened and settled, its reset re-enables the EventTrigger, clears open,
        // shows both corpse and sheet, and sets the door to 0 degrees. A second click then swings
        // the door to about 300 degrees again.
        generalScript.enableSection(2, true);
        play.Do("wait 0.1", "gaze MorgueDoor2", "click", "wait 2.5");
        Play.Get<morgueDoor>("MorgueDoor2").resetScript();
        Assert.True(Play.Get<EventTrigger>("MorgueDoor2").enabled);
        Assert.False(Play.Get<Animator>("MorgueDoor2").GetBool("open"));
        Assert.True(Play.Find("Corpse2").activeSelf && Play.Find("Sheet2").activeSelf);
        Assert.Equal(0f, Play.Find("MorgueDoor2").transform.rotation.eulerAngles.y, 2);
        play.Do("gaze MorgueDoor2", "click", "wait 1");
        Assert.InRange(Play.Find("MorgueDoor2").transform.rotation.eulerAngles.y, 295f, 305f);
    }
}
