/*
 * Tests single rules and branches of the scene's parts. Each test builds a fresh Play, drives it
 * with host commands such as wait, gaze, click and enter, and sets component fields directly to
 * force a branch. Every test creates its Play before it uses the static Play.Find and Play.Get
 * lookups, so those lookups see that run's scene. generalScript.enableSection is called only after
 * the Play exists. A short wait then lets the scene's per-frame code react before values are read.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests {

    /// <summary>
    /// Builds a run and waits 0.1 seconds so the scene is past its first frames before a test
    /// changes fields or positions. Unlike ToMenu, it does not play the intro through.
    /// </summary>
    static Play Started() {
        Play play = new Play();
        play.Do("wait 0.1");
        return play;
    }

    [Fact]
    public void MenuItemFadesOneAtATimeAndIsClickableOnlyWhenFullyVisible() {
        Play play = new Play().ToMenu();
        menuItemGrow item = Play.Get<menuItemGrow>("startButton");
        Collider collider = Play.Get<Collider>("startButton");
        // fadeOutButton turns the collider off at once. After 1 second the alpha is about 0.5, so
        // a full fade takes about 2 seconds.
        item.fadeOutButton();
        Assert.False(collider.enabled);
        play.Do("wait 1");
        Assert.Equal(0.5f, item.getAlpha, 1);
        // This request comes while the fade-out is still running and is expected to be ignored:
        // 1.1 seconds later the item has still finished fading out.
        item.fadeInButton();
        play.Do("wait 1.1");
        Assert.True(item.isInvisible);
        // Now the item is idle and invisible, so the fade-in starts. At the halfway alpha of about
        // 0.5 the collider is still off; it turns on only once the item is fully visible.
        item.fadeInButton();
        play.Do("wait 1");
        Assert.Equal(0.5f, item.getAlpha, 1);
        Assert.False(collider.enabled);
        play.Do("wait 1.1");
        Assert.True(item.isVisible && collider.enabled);
        // hideButton goes straight to invisible with no fade and turns the collider off.
        item.hideButton();
        Assert.True(item.isInvisible && !collider.enabled);
    }

    [Theory]
    [InlineData(liftDoors.openAxes.X, liftDoors.doorDirections.positive, 1, 0, 0)]
    [InlineData(liftDoors.openAxes.X, liftDoors.doorDirections.negative, -1, 0, 0)]
    [InlineData(liftDoors.openAxes.Y, liftDoors.doorDirections.positive, 0, 1, 0)]
    [InlineData(liftDoors.openAxes.Y, liftDoors.doorDirections.negative, 0, -1, 0)]
    [InlineData(liftDoors.openAxes.Z, liftDoors.doorDirections.positive, 0, 0, 1)]
    [InlineData(liftDoors.openAxes.Z, liftDoors.doorDirections.negative, 0, 0, -1)]
    public void LiftDoorOpensAndClosesToTheExactPositions(liftDoors.openAxes axis, liftDoors.doorDirections direction, float x, float y, float z) {
        // Each case moves the right door one unit along the chosen axis and sign within 0.6
        // seconds. For example, Y with negative expects closed plus (0, -1, 0).
        Play play = Started();
        liftDoors door = Play.Get<liftDoors>("LiftDoorRight");
        Vector3 closed = door.transform.position;
        door.openAxis = axis;
        door.doorDirection = direction;
        door.triggerDoor = true;
        play.Do("wait 0.6");
        Assert.True(door.doorOpen);
        Vector3 open = door.transform.position;
        Assert.Equal(closed + new Vector3(x, y, z), open);
        // A second trigger closes the door. Each coordinate is compared on its own, so the door
        // must land exactly on its closed position.
        door.triggerDoor = true;
        play.Do("wait 0.6");
        Assert.False(door.doorOpen);
        Assert.True(closed.x == door.transform.position.x && closed.y == door.transform.position.y && closed.z == door.transform.position.z);
    }

    [Fact]
    public void LiftGoesUpThenDownWithThePlayer() {
        // One trigger carries the car from 0 to 5 within 3.6 seconds. The player rises by the same
        // 5, with its CharacterController enabled on arrival. A second trigger brings both back
        // down.
        Play play = Started();
        liftMove lift = Play.Get<liftMove>("LiftCar");
        float playerHeight = Play.Player.position.y;
        lift.triggerMove = true;
        play.Do("wait 3.6");
        Assert.True(lift.atFloor);
        Assert.Equal(5f, lift.transform.position.y);
        Assert.Equal(playerHeight + 5f, Play.Player.position.y, 4);
        Assert.True(Play.Get<CharacterController>("Player").enabled);
        lift.triggerMove = true;
        play.Do("wait 3.6");
        Assert.Equal(0f, lift.transform.position.y);
        Assert.Equal(playerHeight, Play.Player.position.y, 4);
    }

    [Fact]
    public void LiftSequenceWaitsForThePlayerInside() {
        // The call button opens the doors within 2.6 seconds. Pressing the inside button while the
        // player is outside leaves the doors shut and the car at 0. The ride's shake begins only
        // after the player enters InLift.
        Play play = new Play().StartGame();
        play.Do("gaze CallButton", "click", "wait 2.6", "gaze InsideButton", "click", "wait 1");
        Assert.False(Play.Get<liftDoors>("LiftDoorLeft").doorOpen);
        Assert.False(Play.Move.shake);
        Assert.Equal(0f, Play.Find("LiftCar").transform.position.y);
        play.Do("enter InLift", "wait 0.1");
        Assert.True(Play.Move.shake);
    }

    [Fact]
    public void ReadoutIndexIsTheTruncatedFractionOfTheHeight() {
        // A car at 4.9 of its 5-unit travel gives a fraction of 0.98. The test expects the high
        // readout, not the upper one that WalkTests sees at exactly 5.
        Play play = Started();
        Play.Find("LiftCar").transform.position = new Vector3(0, 4.9f, 8);
        play.Do("wait 0.1");
        Assert.Equal("readoutHigh", Play.Get<Renderer>("LiftReadout").material.GetTexture("_MainTex").name);
    }

    [Fact]
    public void LerperGoingDownStartsNothingAndStopsItsSourceInTheDeadZone() {
        // At z 10 the hand-set volume of -7 is left alone. At z 19 the volume is -40 but
        // section2Music is not started. At z 23, in the dead zone, the lerper stops a source that
        // was started by hand, sets the volume to 0 and disables itself.
        Play play = Started();
        generalScript.enableSection(2, true);
        play.host.scene.mixer.SetFloat("section2Volume", -7f);
        Play.Player.position = new Vector3(0, 6, 10);
        play.Do("wait 0.1");
        Assert.Equal(-7f, play.Mixer("section2Volume"));
        Play.Player.position = new Vector3(0, 6, 19);
        play.Do("wait 0.1");
        Assert.False(Play.Playing("section2Music"));
        Assert.Equal(-40f, play.Mixer("section2Volume"), 3);
        Play.Get<AudioSource>("section2Music").Play();
        Play.Player.position = new Vector3(0, 6, 23);
        play.Do("wait 0.1");
        Assert.False(Play.Playing("section2Music"));
        Assert.Equal(0f, play.Mixer("section2Volume"));
        Assert.False(Play.Get<musicLerper>("Section2Fade").enabled);
    }

    [Fact]
    public void LightFadeClampsAndBloomOnlyChangesWithinHalfAUnitOfTheMaximum() {
        // At (2, 8, 40) the hall light is clamped at 1.5. With the bloom threshold set to 0.3 by
        // hand, z 35 leaves it unchanged, while z 34.4 sets it to 0.8.
        Play play = Started();
        generalScript.enableSection(2, true);
        generalScript.enableSection(3, true);
        Play.Player.position = new Vector3(2, 8, 40);
        play.Do("wait 0.1");
        Assert.Equal(1.5f, Play.Get<Light>("HallLight").intensity);
        BloomOptimized bloom = Play.Get<BloomOptimized>("LeftEye");
        bloom.threshold = 0.3f;
        Play.Player.position = new Vector3(0, 6, 35);
        play.Do("wait 0.1");
        Assert.Equal(0.3f, bloom.threshold);
        Play.Player.position = new Vector3(0, 6, 34.4f);
        play.Do("wait 0.1");
        Assert.Equal(0.8f, bloom.threshold);
    }

    [Fact]
    public void ReturnButtonShowsOnlyInThePitchWindowAndNotWhenSuppressed() {
        // With the game running, pitch 60 and pitch -30 are both outside the window that draws the
        // return menu. At 80, the pitch ReturnToMenu uses, suppressMenu keeps the menu hidden and
        // the button's collider off.
        Play play = new Play().StartGame();
        play.Do("look 60 0", "wait 0.1");
        Assert.False(Play.Move.menuDraw);
        play.Do("look -30 0", "wait 0.1");
        Assert.False(Play.Move.menuDraw);
        Play.Get<returnToMenu>("ReturnToMenuButton").suppressMenu = true;
        play.Do("look 80 0", "wait 1.1");
        Assert.False(Play.Move.menuDraw);
        Assert.False(Play.Get<Collider>("ReturnToMenuButton").enabled);
    }

    [Fact]
    public void MorgueDoorCarriesThePlayerOnlyWhenMovePlayerIsSet() {
        // Clicking door 3 carries the player. After 1 second the controller is off and z is
        // partway, below 36.9. After 1.5 seconds more the player stands at height 6 with z between
        // 37 and 38, and the controller is back on.
        Play play = new Play().StartGame();
        generalScript.enableSection(3, true);
        play.Do("wait 0.1", "gaze MorgueDoor3", "click", "wait 1");
        Assert.False(Play.Get<CharacterController>("Player").enabled);
        Assert.InRange(Play.Player.position.z, 10f, 36.9f);
        play.Do("wait 1.5");
        Assert.Equal(6f, Play.Player.position.y);
        Assert.InRange(Play.Player.position.z, 37f, 38f);
        Assert.True(Play.Get<CharacterController>("Player").enabled);

        // A second run opens door 2 from DoorStop2. This door is not set to carry the player, so
        // the position and the controller stay as they were.
        play = new Play().StartGame();
        generalScript.enableSection(2, true);
        play.Do("wait 0.1", "enter DoorStop2");
        Vector3 standing = Play.Player.position;
        play.Do("gaze MorgueDoor2", "click", "wait 1");
        Assert.Equal(standing, Play.Player.position);
        Assert.True(Play.Get<CharacterController>("Player").enabled);

        // testTrigger opens door 3 without a click. After 2.5 seconds it rests at 245 degrees and
        // its EventTrigger is still enabled.
        Play.Get<morgueDoor>("MorgueDoor3").testTrigger = true;
        play.Do("wait 2.5");
        Assert.Equal(245f, Play.Find("MorgueDoor3").transform.rotation.eulerAngles.y, 2);
        Assert.True(Play.Get<UnityEngine.EventSystems.EventTrigger>("MorgueDoor3").enabled);
    }

    [Fact]
    public void SectionTriggerIgnoresOtherColliders() {
        // LiftStop's collider is not the player's, so sending it to the trigger changes nothing:
        // the trigger stays active and the particles stay off.
        Play play = Started();
        generalScript.enableSection(3, true);
        Play.Find("Section4Trigger").SendMessage("OnTriggerEnter", Play.Get<Collider>("LiftStop"));
        Assert.True(Play.Find("Section4Trigger").activeSelf);
        Assert.False(Play.Find("Section4Particles").activeSelf);
    }

    [Fact]
    public void EnableSection5IsTheParticlesAndOtherNumbersAreIgnored() {
        // The run is built only so that Find sees a scene. Section 5 turns on the particles, not
        // Section4. Numbers 0 and 6 match no section, so Section1 and the particles keep their
        // state.
        Started();
        generalScript.enableSection(5, true);
        Assert.True(Play.Find("Section4Particles").activeSelf);
        Assert.False(Play.Find("Section4").activeSelf);
        generalScript.enableSection(0, false);
        generalScript.enableSection(6, false);
        Assert.True(Play.Find("Section1").activeSelf && Play.Find("Section4Particles").activeSelf);
    }
}
