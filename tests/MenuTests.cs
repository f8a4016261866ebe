/*
 * Drives scripted sessions through Play and checks the menu's behaviour from outside. Each test
 * builds a fresh Play, often first brought to the menu or into the game with ToMenu, StartGame or
 * ReturnToMenu. It then feeds Do a sequence of commands: wait some seconds, gaze at a named object
 * or at nothing, click, look at two angles, or press a key. Results are read back through Play's
 * static helpers (alpha, whether a sound plays, components found by object name, the player's
 * pose) and through generalScript's fields and static calls. Most waits end a little past a
 * transition, such as 2.1 or 4.2 seconds.
 */
using UnityEngine;
using Xunit;

/// <summary>The menu, the intro, credits, quitting, returning and resetting.</summary>
public class MenuTests {

    /// <summary>
    /// True when the Glitch behaviour on the object named by eye is enabled; the tests always check
    /// both eyes together.
    /// </summary>
    static bool Glitch(string eye) { return Play.Get<Colorful.Glitch>(eye).enabled; }

    [Fact]
    public void IntroPlaysTheLogosThenMakesTheButtonsClickable() {
        Play play = new Play();
        // The intro runs on one clock. At 2.1 s the first logo is fully shown with its sound and
        // the menu ambience playing. At 4.2 s both eyes glitch. At 6.2 s the second logo has
        // replaced the first, and by 6.7 s the glitch is off.
        play.Do("wait 2.1");
        Assert.Equal(1f, Play.Alpha("eightBitStudioLogo"));
        Assert.True(Play.Playing("eightBitStudioLogo") && Play.Playing("menuAmbience"));
        play.Do("wait 2.1");
        Assert.True(Glitch("LeftEye") && Glitch("RightEye"));
        play.Do("wait 2");
        Assert.Equal(1f, Play.Alpha("studioLogo"));
        Assert.Equal(0f, Play.Alpha("eightBitStudioLogo"));
        play.Do("wait 0.5");
        Assert.False(Glitch("LeftEye") || Glitch("RightEye"));
        // At 12.8 s the game logo is up but the start button can't yet be clicked; at 14.8 s all
        // three buttons are shown with their colliders on.
        play.Do("wait 6.1");
        Assert.Equal(0f, Play.Alpha("studioLogo"));
        Assert.Equal(1f, Play.Alpha("gameLogo"));
        Assert.False(Play.Get<Collider>("startButton").enabled);
        play.Do("wait 2");
        foreach (string button in new[] { "startButton", "quitButton", "creditsButton" }) {
            Assert.Equal(1f, Play.Alpha(button));
            Assert.True(Play.Get<Collider>(button).enabled);
        }
        // Continue stays hidden on a first run; after a return from the game it shows, as
        // LookingDownShowsTheReturnButtonThatBringsTheMenuBack checks.
        Assert.Equal(0f, Play.Alpha("continueButton"));
    }

    [Fact]
    public void GazedButtonGrowsShrinksAndHoldsAfterAClick() {
        Play play = new Play().ToMenu();
        Transform button = Play.Find("quitButton").transform;
        // After the gaze moves on to quitButton, 0.1 s is enough for it to reach 1.5 times its
        // size.
        play.Do("gaze creditsButton", "gaze quitButton", "wait 0.1");
        Assert.Equal(Vector3.one * 1.5f, button.localScale);
        // With nothing gazed at it shrinks back: part way after 0.2 s, and fully to 1 by 1.2 s.
        play.Do("gaze", "wait 0.2");
        Assert.True(button.localScale.x < 1.5f && button.localScale.x > 1f);
        play.Do("wait 1");
        Assert.Equal(Vector3.one, button.localScale);

        UnityEngine.EventSystems.EventTrigger trigger = Play.Get<UnityEngine.EventSystems.EventTrigger>("creditsButton");
        // A clicked button keeps its 1.5 scale after the gaze leaves, and its trigger stays off.
        // About 6 s after the click (1 s plus 5.1 s), the trigger is on again.
        play.Do("gaze creditsButton", "wait 0.1", "click", "gaze", "wait 1");
        Assert.Equal(Vector3.one * 1.5f, Play.Find("creditsButton").transform.localScale);
        Assert.False(trigger.enabled);
        play.Do("wait 5.1");
        Assert.True(trigger.enabled);
    }

    [Fact]
    public void StartGamePutsThePlayerInTheGameAndWalks() {
        Play play = new Play().StartGame();
        generalScript general = Play.Get<generalScript>("GameManager");
        // Starting the game gives both the player's and the left eye's camera generalScript's
        // mainCulling mask, and puts the reticle and glow objects on layer 0.
        Assert.Equal(general.mainCulling.value, Play.Get<Camera>("Player").cullingMask);
        Assert.Equal(general.mainCulling.value, Play.Get<Camera>("LeftEye").cullingMask);
        Assert.True(Play.Get<CharacterController>("Player").enabled);
        Assert.Equal(0, Play.Find("GvrReticle").layer);
        Assert.Equal(0, Play.Find("CrucifixGlow").layer);
        Assert.Same(general.gameCameraRotater, Play.Get<GvrHead>("Player").target);
        Assert.True(Play.Playing("gameMusic"));
        Assert.False(Play.Playing("menuAmbience"));
        Assert.Equal(0f, Play.Alpha("FadePlane"));
        Assert.Equal(0f, Play.Alpha("startButton"));
        Assert.True(Play.Move.autoWalk);
        // The player starts ahead of zero on z and exactly on x = 0. One second of auto-walk adds
        // 1.5 to z, checked to two decimals.
        float z = Play.Player.position.z;
        Assert.True(z > 0f && Play.Player.position.x == 0f);
        play.Do("wait 1");
        Assert.Equal(z + 1.5f, Play.Player.position.z, 2);
    }

    [Fact]
    public void CreditsShowAndReturnToTheMenu() {
        Play play = new Play().ToMenu();
        // 4.2 s after a click is enough for either move: to the credits room, or back to
        // menuPosition.
        play.Do("gaze creditsButton", "click", "wait 4.2");
        Assert.Equal(Play.Find("creditsRoomPosition").transform.position, Play.Player.position);
        Assert.True(Play.Playing("creditsMusic"));
        Assert.Equal(0f, Play.Alpha("startButton"));
        foreach (string item in new[] { "studioCredits", "gameCredits", "musicCredits", "returnButton", "versionNumber" }) {
            Assert.Equal(1f, Play.Alpha(item));
        }
        play.Do("gaze returnButton", "click", "wait 4.2");
        Assert.Equal(0f, Play.Alpha("gameCredits"));
        Assert.Equal(1f, Play.Alpha("startButton"));
        Assert.False(Play.Playing("creditsMusic"));
        Assert.Equal(Play.Find("menuPosition").transform.position, Play.Player.position);
    }

    [Fact]
    public void QuitButtonAndEscapeEndTheProgram() {
        Play play = new Play().ToMenu();
        play.Do("gaze quitButton", "click");
        // hasQuit is set by the click itself, with no wait.
        Assert.True(play.host.hasQuit);

        play = new Play();
        // A second session checks that the intro alone does not quit within a second. It then
        // checks that Escape during the intro does: the second line of Do's output reports the
        // quit.
        play.Do("wait 1");
        Assert.False(play.host.hasQuit);
        Assert.Equal("the game quit", play.Do("key escape", "wait 1").Split('\n')[1]);
    }

    [Fact]
    public void LookingDownShowsTheReturnButtonThatBringsTheMenuBack() {
        Play play = new Play().StartGame();
        // Looking down shows the return button in stages. At 0.5 s menuDraw is on but the collider
        // is still off; at 1.1 s the collider is on and the alpha is between 0.5 and 0.6. Looking
        // level undoes menuDraw and the collider within 0.1 s, and the fade within another second.
        play.Do("look 80 0", "wait 0.5");
        Assert.True(Play.Move.menuDraw);
        Assert.False(Play.Get<Collider>("ReturnToMenuButton").enabled);
        play.Do("wait 0.6");
        Assert.True(Play.Get<Collider>("ReturnToMenuButton").enabled);
        Assert.InRange(Play.Alpha("ReturnToMenuButton"), 0.5f, 0.6f);
        play.Do("look 0 0", "wait 0.1");
        Assert.False(Play.Move.menuDraw);
        Assert.False(Play.Get<Collider>("ReturnToMenuButton").enabled);
        play.Do("wait 1");
        Assert.Equal(0f, Play.Alpha("ReturnToMenuButton"));

        // The pose is taken before returning to show that the player had walked forward before
        // being put back at menuPosition.
        Vector3 pose = Play.Player.position;
        play.ReturnToMenu();
        Assert.Equal(1f, Play.Alpha("continueButton"));
        Assert.Equal(1f, Play.Alpha("FadePlane"));
        Assert.True(Play.Playing("menuAmbience"));
        Assert.False(Play.Playing("gameMusic"));
        Assert.False(Play.Move.autoWalk);
        Assert.Equal(Play.Find("menuPosition").transform.position, Play.Player.position);
        Assert.True(pose.z > 0f);
    }

    [Fact]
    public void GazingAtTheLookDownZoneFadesTheButtonInAndLeavingStopsWalking() {
        Play play = new Play().StartGame();
        play.Do("gaze LookDownZone", "wait 1");
        // The button is about half faded in after one second of gaze, checked to one decimal
        // place. The gaze leaving stops walking and menuDraw with no wait.
        Assert.Equal(0.5f, Play.Alpha("ReturnToMenuButton"), 1);
        Assert.True(Play.Move.menuDraw);
        play.Do("gaze");
        Assert.False(Play.Move.autoWalk);
        Assert.False(Play.Move.menuDraw);
    }

    [Fact]
    public void ContinuePutsThePlayerBackAtTheSavedPose() {
        Play play = new Play().StartGame();
        // 1.1 s of looking down makes the return button clickable, as the test above shows, and
        // fixes the pose to be saved.
        play.Do("look 80 30", "wait 1.1");
        Vector3 position = Play.Player.position;
        Quaternion rotation = Play.Player.rotation;
        play.Do("gaze ReturnToMenuButton", "click", "wait 4.2", "gaze continueButton", "click", "wait 2.1");
        Assert.Equal(position, Play.Player.position);
        // Rotations are compared as eulerAngles, a Vector3 whose Equals allows a small difference;
        // a Quaternion, with no Equals of its own, would be compared exactly field by field.
        Assert.Equal(rotation.eulerAngles, Play.Player.rotation.eulerAngles);
        // The pose is back 2.1 s after the continue click. By 4.2 s the fade plane and game logo
        // are clear and walking has resumed.
        play.Do("wait 2.1");
        Assert.Equal(0f, Play.Alpha("FadePlane"));
        Assert.Equal(0f, Play.Alpha("gameLogo"));
        Assert.True(Play.Move.autoWalk);
    }

    [Fact]
    public void NewGameAfterAReturnReloadsStraightIntoTheGame() {
        Play play = new Play().StartGame().ReturnToMenu();
        GameObject oldPlayer = Play.Find("Player");
        foreach (string group in new[] { "section2Volume", "section3Volume" }) {
            // These groups are raised to 0 so that reading -80 after the new game shows the start
            // sets them back down.
            play.host.scene.mixer.SetFloat(group, 0f);
        }
        play.Do("gaze startButton", "click", "wait 2.1");
        Assert.NotSame(oldPlayer, Play.Find("Player"));
        Assert.Equal(-80f, play.Mixer("section2Volume"));
        Assert.Equal(-80f, play.Mixer("section3Volume"));
        Assert.Equal(0f, Play.Alpha("eightBitStudioLogo"));
        Assert.False(Play.Playing("eightBitStudioLogo"));
        Assert.True(Play.Playing("gameMusic"));
        Assert.True(Play.Move.autoWalk);
        Assert.Equal(0f, Play.Alpha("continueButton"));
    }

    [Fact]
    public void EndOfGameFadesOutSection4AndReloadsWithTheIntro() {
        Play play = new Play().StartGame();
        GameObject oldPlayer = Play.Find("Player");
        // One second into the end-of-game fade, the fade plane is at half alpha and both section 4
        // groups are near -40, checked to the nearest whole number. By 2.1 s the scene has
        // reloaded, and 0.1 s later the intro has begun.
        generalScript.setStartScreenState(generalScript.startScreenStates.beginEndGame);
        play.Do("wait 1");
        Assert.True(Glitch("LeftEye") && Glitch("RightEye"));
        Assert.Equal(0.5f, Play.Alpha("FadePlane"), 1);
        Assert.Equal(-40f, play.Mixer("section4Volume"), 0);
        Assert.Equal(-40f, play.Mixer("section4Vox"), 0);
        play.Do("wait 1.1");
        Assert.NotSame(oldPlayer, Play.Find("Player"));
        play.Do("wait 0.1");
        Assert.True(Play.Playing("eightBitStudioLogo"));
    }

    [Fact]
    public void ResetCallsReloadOrRebuildTheMenu() {
        Play play = new Play().StartGame();
        GameObject oldPlayer = Play.Find("Player");
        // The static resetGame reloads the scene, giving a new Player and the intro; startNewGame
        // then brings the player into the game within 2.2 s.
        generalScript.resetGame();
        play.Do("wait 0.1");
        Assert.NotSame(oldPlayer, Play.Find("Player"));
        Assert.True(Play.Playing("eightBitStudioLogo"));

        generalScript.startNewGame();
        play.Do("wait 2.2");
        Assert.True(Play.Playing("gameMusic"));
        Assert.True(Play.Move.autoWalk);

        oldPlayer = Play.Find("Player");
        Play.Get<AudioSource>("liftMusic").Play();
        // doResetGame on the instance returns to the menu without reloading, all with no wait: the
        // same Player, lift and game music stopped, at menuPosition and not walking.
        Play.Get<generalScript>("GameManager").doResetGame();
        Assert.Same(oldPlayer, Play.Find("Player"));
        Assert.False(Play.Playing("liftMusic") || Play.Playing("gameMusic"));
        Assert.Equal(Play.Find("menuPosition").transform.position, Play.Player.position);
        Assert.False(Play.Move.autoWalk);
    }
}
