// The game's scene, built in code in place of the engine's scene file. Assets (the mixer, curves
// and textures) are made once and outlive a scene load; the objects are built anew by Build, which
// is build index 0. The player walks along +z: section 1 with the lift at ground level, sections
// 2-4 on the upper floor. Times and speeds are set so that each part runs in seconds.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The fields are made once for each GameScene and shared by every call to Build, so objects built
/// again by a reload point to the same mixer, curves and textures.
/// </summary>
public class GameScene {
    /// <summary>
    /// Layer 5 holds the menu, reticle, crucifix and FPS text; Build gives general.UICulling 1
    /// &lt;&lt; 5, which is 32, and general.mainCulling its complement.
    /// </summary>
    public const int UILayer = 5;
    /// <summary>
    /// The mixer is created with these names, and GameHost's show reads each one back by name, so a
    /// name added here also appears in its mixer line.
    /// </summary>
    public static readonly string[] mixerParameters = { "liftTravelVolume", "liftTravelVoxVolume", "section2Volume", "section3Volume", "section4Volume", "section4Vox" };

    public readonly AudioMixer mixer = new AudioMixer(mixerParameters);
    /// <summary>
    /// Keyed over a time of 0 to 1 with values in decibels; fadeUp rises from -80 to 0 and fadeDown
    /// falls from 0 to -80. The doors, lift mover, lerpers and general script all share these two
    /// instances.
    /// </summary>
    readonly AnimationCurve fadeUp = new AnimationCurve(new Keyframe(0, -80), new Keyframe(1, 0));
    readonly AnimationCurve fadeDown = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, -80));
    /// <summary>
    /// The textures carry only their names, and order matters: the call button takes buttonTextures
    /// 0 to 3 as lit, lit emission, dark and dark emission.
    /// </summary>
    readonly Texture[] readoutTextures = textures("readoutGround", "readoutRising", "readoutHigh", "readoutUpper");
    readonly Texture[] logoTextures = textures("logoFrame1", "logoFrame2", "logoFrame3");
    readonly Texture[] buttonTextures = textures("buttonLit", "buttonLitEmission", "buttonDark", "buttonDarkEmission");

    public GameScene() {
        // GameHost makes its GameScene in a field initialiser, which runs before its constructor
        // calls Engine.LoadScene(0), so Build is registered in time for that load.
        Engine.RegisterScene(0, Build);
    }

    static Texture[] textures(params string[] names) {
        // Each name becomes a new Texture holding only that name, which is what showObject prints
        // for a material's textures.
        return Array.ConvertAll(names, n => new Texture { name = n });
    }

    /// <summary>
    /// Positions are local to the parent and the layer defaults to 0; a parentless object is placed
    /// in world coordinates.
    /// </summary>
    static GameObject make(string name, GameObject parent, float x, float y, float z, int layer = 0) {
        GameObject o = new GameObject(name);
        o.layer = layer;
        if (parent != null) {
            // Passing false keeps the local values, and the position set on the next line is then
            // relative to the parent.
            o.transform.SetParent(parent.transform, false);
        }
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    /// <summary>An object the player can see, with its own material of that colour.</summary>
    static GameObject visual(string name, GameObject parent, float x, float y, float z, Color colour, int layer = 0) {
        GameObject o = make(name, parent, x, y, z, layer);
        // Each call adds its own Renderer and sets _Color on that renderer's material; the alpha
        // matters, because show lists only objects with alpha above zero.
        o.AddComponent<Renderer>().material.SetColor("_Color", colour);
        return o;
    }

    /// <summary>A collider with an EventTrigger calling back on each gaze event given.</summary>
    static void gazeTarget(GameObject o, Action enter, Action exit, Action click) {
        // The Collider makes the object pointable for GameHost; all three entries are added even
        // when an action is null, and fire skips those with a null callback.
        o.AddComponent<Collider>();
        EventTrigger trigger = o.AddComponent<EventTrigger>();
        trigger.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerEnter, callback = enter });
        trigger.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerExit, callback = exit });
        trigger.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerClick, callback = click });
    }

    static AudioSource sound(string name, GameObject parent) {
        return make(name, parent, 0, 0, 0).AddComponent<AudioSource>();
    }

    static menuItemGrow menuItem(string name, GameObject parent, float x, float y, crucifixDraw crucifix, Action<menuFunctions> onClick) {
        // Every menu item is white, 4 units ahead of its parent, and on the UI layer, so only a
        // camera whose mask includes layer 5 sees it.
        GameObject o = visual(name, parent, x, y, 4, Color.white, UILayer);
        menuItemGrow item = o.AddComponent<menuItemGrow>();
        item.crucifixScript = crucifix;
        // menuFunctions is added only to items that have a click action; display items such as the
        // logos and credits still grow when gazed at and call triggered when clicked.
        menuFunctions functions = onClick == null ? null : o.AddComponent<menuFunctions>();
        // A click runs the grow script's triggered first, then the menu action with this item's
        // menuFunctions; startButton, for example, calls startGame.
        gazeTarget(o, item.lookingAt, item.noLongerLookingAt, () => {
            item.triggered();
            if (functions != null) {
                onClick(functions);
            }
        });
        return item;
    }

    static doorStop doorStop(string name, GameObject section, float z) {
        // Door stops stand at height 6, the upper floor, and have a collider but no Renderer, so
        // show never lists them.
        GameObject o = make(name, section, 0, 6, z);
        o.AddComponent<Collider>();
        return o.AddComponent<doorStop>();
    }

    static morgueDoor morgueDoor(string name, GameObject section, float z, int sectionToEnable, params morgueDoor.entitiesToShowClass[] entities) {
        GameObject o = visual(name, section, 0, 6, z, new Color(0.6f, 0.6f, 0.6f));
        morgueDoor door = o.AddComponent<morgueDoor>();
        door.myAnimator = o.AddComponent<Animator>();
        door.speed = 60f;
        door.sectionToEnable = sectionToEnable;
        door.entitiesToShow = entities;
        // Only a click is wired; gazing at the door or away from it fires nothing.
        gazeTarget(o, null, null, door.triggerDoor);
        return door;
    }

    static morgueDoor.entitiesToShowClass entity(string name, GameObject section, float z, bool startActive, bool show) {
        // Each entity stands at x 2 and height 5.5 at the given z, and startActive sets whether it
        // begins shown; the show flag is handed to the door unchanged.
        GameObject o = visual(name, section, 2, 5.5f, z, new Color(0.8f, 0.7f, 0.6f));
        o.SetActive(startActive);
        return new morgueDoor.entitiesToShowClass { entity = o, show = show };
    }

    static liftDoors liftDoor(string name, GameObject car, float x, liftDoors.doorDirections direction) {
        // Both doors are children of the car, 1.5 units behind its centre, so they move with it;
        // openAmount and openTime are the same for both.
        liftDoors door = visual(name, car, x, 1, -1.5f, new Color(0.5f, 0.5f, 0.55f)).AddComponent<liftDoors>();
        door.openAxis = liftDoors.openAxes.X;
        door.doorDirection = direction;
        door.openAmount = 1.0f;
        door.openTime = 2.0f;
        return door;
    }

    static musicLerper lerper(string name, GameObject section, string group, bool goesDown, AudioSource source, AnimationCurve curve) {
        // Every lerper stands at (0, 6, 24) in its section with the same range, falloff and
        // dead-zone values; only the group, direction, source and curve differ.
        musicLerper l = make(name, section, 0, 6, 24).AddComponent<musicLerper>();
        l.subGroupToChange = group;
        l.detectionRange = 12f;
        l.distanceToStartFalloff = 8f;
        l.deadZoneDistance = 2f;
        l.volumeGoesDown = goesDown;
        l.sourceToControl = source;
        l.fadingCurve = curve;
        return l;
    }

    /// <summary>Builds every object of the scene and wires the scripts' fields.</summary>
    public void Build() {
        // The player and its camera rig.
        GameObject player = make("Player", null, 0, 1, 0);
        // The tag lets trigger scripts such as doorStop recognise the player's collider, while
        // GameHost finds the object by its name, Player.
        player.tag = "Player";
        CardboardMove move = player.AddComponent<CardboardMove>();
        player.AddComponent<GvrHead>();
        player.AddComponent<Camera>();
        player.AddComponent<CharacterController>();
        StereoController stereo = player.AddComponent<StereoController>();
        BloomOptimized[] blooms = new BloomOptimized[2];
        string[] eyes = { "LeftEye", "RightEye" };
        // Two eye cameras 0.06 units apart, each with a Glitch effect switched off and a bloom
        // kept in blooms, so section 3's bloomFade can drive both.
        for (int i = 0; i < 2; i++) {
            GameObject eye = make(eyes[i], player, i == 0 ? -0.03f : 0.03f, 0, 0);
            eye.AddComponent<Camera>();
            eye.AddComponent<Colorful.Glitch>().enabled = false;
            blooms[i] = eye.AddComponent<BloomOptimized>();
        }
        visual("GvrReticle", player, 0, 0, 1, Color.white, UILayer);
        GameObject crucifixBase = visual("CrucifixBase", player, 0, -0.3f, 0.6f, new Color(0.7f, 0.1f, 0.1f), UILayer);
        crucifixDraw crucifix = crucifixBase.AddComponent<crucifixDraw>();
        // The glow starts inactive under the crucifix base.
        visual("CrucifixGlow", crucifixBase, 0, 0.1f, 0, new Color(1f, 0.2f, 0.2f), UILayer).SetActive(false);
        GameObject fadePlane = visual("FadePlane", player, 0, 0, 0.3f, Color.black);
        // The return button starts fully transparent, and its collider is turned off below, so
        // show does not list it and it can't be gazed at until something turns those on.
        GameObject returnButton = visual("ReturnToMenuButton", player, 0, -1, 0.5f, new Color(1, 1, 1, 0));
        returnToMenu returnMenu = returnButton.AddComponent<returnToMenu>();
        returnMenu.crucifixScript = crucifix;
        returnMenu.displayTime = 2f;
        returnMenu.interactableTime = 1f;
        gazeTarget(returnButton, returnMenu.lookingAt, returnMenu.stoppedLookingAt, returnMenu.clicked);
        // This comes after gazeTarget adds the collider; pointable requires an enabled collider,
        // so gaze on the button fails until the collider is enabled again.
        returnButton.GetComponent<Collider>().enabled = false;
        // Sits 1.2 units below the player with only enter and exit actions: looking down and away
        // drives showReturnToMenu, and there is no click.
        GameObject lookDownZone = make("LookDownZone", player, 0, -1.2f, 0);
        showReturnToMenu showReturn = lookDownZone.AddComponent<showReturnToMenu>();
        showReturn.returnMenuObject = returnButton;
        gazeTarget(lookDownZone, showReturn.startLooking, showReturn.endLooking, null);

        // Menu at z -50 beside the Menu object, game at the origin, credits at x 50 and z -50
        // beside the CreditsRoom, all at the player's height of 1.
        GameObject startPositions = make("startPositions", null, 0, 0, 0);
        make("menuPosition", startPositions, 0, 1, -50);
        make("gamePosition", startPositions, 0, 1, 0);
        make("creditsRoomPosition", startPositions, 50, 1, -50);

        // The music, outside the sections so that switching a section leaves it alone.
        GameObject music = make("Music", null, 0, 0, 0);
        // Each source gets its own child object named after it, which is the name show's sounds
        // line prints while it plays.
        AudioSource gameMusic = sound("gameMusic", music), menuAmbience = sound("menuAmbience", music), creditsMusic = sound("creditsMusic", music);
        AudioSource liftMusic = sound("liftMusic", music), liftVox = sound("liftVox", music), section2Music = sound("section2Music", music), section2Vox = sound("section2Vox", music);
        AudioSource section3Music = sound("section3Music", music), section3Vox = sound("section3Vox", music);

        // The menu and the credits room, on the UI layer.
        GameObject menu = make("Menu", null, 0, 1, -50);
        GameObject credits = make("CreditsRoom", null, 50, 1, -50);
        menuItemGrow eightBitLogo = menuItem("eightBitStudioLogo", menu, 0, 1, crucifix, null);
        // The 8-bit logo also gets an AudioSource of its own.
        eightBitLogo.gameObject.AddComponent<AudioSource>();

        GameObject manager = make("GameManager", null, 0, 0, 0);
        generalScript general = manager.AddComponent<generalScript>();
        general.eightBitPTLogoObject = eightBitLogo.gameObject;
        general.partyTimeLogoObject = menuItem("studioLogo", menu, 0, 1, crucifix, null).gameObject;
        general.logoObject = menuItem("gameLogo", menu, 0, 1.5f, crucifix, null).gameObject;
        general.startGameButtonObject = menuItem("startButton", menu, 0, 0.5f, crucifix, f => f.startGame()).gameObject;
        general.quitGameButtonObject = menuItem("quitButton", menu, 0, 0, crucifix, f => f.quitGame()).gameObject;
        general.creditsButtonObject = menuItem("creditsButton", menu, 0, -0.5f, crucifix, f => f.showCredits()).gameObject;
        general.continueButtonObject = menuItem("continueButton", menu, 0, 1, crucifix, f => f.returnToGame()).gameObject;
        // The credits items sit under CreditsRoom at x 50 and, like the menu, use the crucifix for
        // their growth rate.
        general.pTCreditsObject = menuItem("studioCredits", credits, 0, 1.5f, crucifix, null).gameObject;
        general.autopsyCreditsObject = menuItem("gameCredits", credits, 0, 1, crucifix, null).gameObject;
        general.musicCreditsObject = menuItem("musicCredits", credits, 0, 0.5f, crucifix, null).gameObject;
        general.returnFromCreditsObject = menuItem("returnButton", credits, 0, 0, crucifix, f => f.returnFromCredits()).gameObject;
        general.versionNumberObject = menuItem("versionNumber", credits, 0, -0.5f, crucifix, null).gameObject;
        general.mainStereoController = stereo;
        general.fpscounter = make("FPSText", player, 0.5f, 0.5f, 1, UILayer).AddComponent<TextMesh>();
        general.startPositions = startPositions;
        general.gameCameraRotater = make("GameCameraRotater", null, 0, 0, 0).transform;
        // Bit 32 alone is the UI layer, and its complement is every other layer, so the two masks
        // never share a layer.
        general.UICulling = 1 << UILayer;
        general.mainCulling = ~(1 << UILayer);
        // The menu ambience is the start music that starting the game stops.
        general.startMusic = menuAmbience;
        general.gameMusic = gameMusic;
        general.menuAmbience = menuAmbience;
        general.creditsMusic = creditsMusic;
        general.cardboardViewer = make("GvrViewerMain", null, 0, 0, 0).AddComponent<GvrViewer>();
        general.cameraFadePlane = fadePlane;
        general.musicMix = mixer;
        general.fadingCurve = fadeDown;
        general.endGameFadeOutTime = 2f;

        // The sections are empty parents at the origin, so their children's local positions work
        // as world positions. general receives each section, and sectionTrigger and morgueDoor
        // name sections by number.
        GameObject section1 = make("Section1", null, 0, 0, 0);
        GameObject section2 = make("Section2", null, 0, 0, 0);
        GameObject section3 = make("Section3", null, 0, 0, 0);
        GameObject section4 = make("Section4", null, 0, 0, 0);
        general.section1 = section1;
        general.section2 = section2;
        general.section3 = section3;
        general.section4 = section4;
        // The particles sit outside section 4 at alpha 0.5, so show lists them whenever they are
        // active.
        general.section4Particles = visual("Section4Particles", null, 0, 7, 58, new Color(0.9f, 0.9f, 1f, 0.5f));

        // Section 1: a logo poster and the lift's call button; the lift itself stays outside the
        // sections, since the ride turns section 1 off.
        visual("LogoPoster", section1, -2, 2, 3, Color.white).AddComponent<logoAnimate>().logoTextures = logoTextures;
        // The car has no parent and stands at z 8; its doors, light, inner trigger, readout and
        // button are its children and move with it.
        GameObject lift = make("LiftCar", null, 0, 0, 8);
        lift.AddComponent<Renderer>().material.SetColor("_Color", new Color(0.4f, 0.4f, 0.4f));
        // The left door at x -0.5 opens the negative way and the right door at 0.5 the positive
        // way, so they part from the middle.
        liftDoors leftDoor = liftDoor("LiftDoorLeft", lift, -0.5f, liftDoors.doorDirections.negative);
        liftDoors rightDoor = liftDoor("LiftDoorRight", lift, 0.5f, liftDoors.doorDirections.positive);
        GameObject callButtonObject = visual("CallButton", section1, 1.5f, 1, 6, Color.white);
        liftButton callButton = callButtonObject.AddComponent<liftButton>();
        callButtonObject.AddComponent<AudioSource>();
        // The call button reacts to enter, leave and click, and swaps between the lit and dark
        // textures assigned below.
        gazeTarget(callButtonObject, callButton.pointerEnter, callButton.pointerLeft, callButton.pointerClick);
        callButton.leftDoor = leftDoor;
        callButton.rightDoor = rightDoor;
        callButton.highlightTexture = buttonTextures[0];
        callButton.highlightEmissiveTexture = buttonTextures[1];
        callButton.unHighlightTexture = buttonTextures[2];
        callButton.unHighlightEmissiveTexture = buttonTextures[3];
        GameObject downLight = visual("DownLight", section1, 1.5f, 2.5f, 6.4f, new Color(0.3f, 0.3f, 0.3f));
        // This liftDownLight instance is also given to both doors below.
        callButton.liftDownLightScript = downLight.AddComponent<liftDownLight>();
        callButton.liftDownLightScript.litUpColour = new Color(1f, 0.2f, 0.1f);
        callButton.buttonCrosses = visual("Crosses", section1, 0, 3, 6.4f, new Color(1f, 0.1f, 0.1f)).AddComponent<lightUpCross>();
        GameObject liftLightObject = make("LiftLight", lift, 0, 2.5f, 0);
        liftLightObject.AddComponent<Light>();
        callButton.liftLight = liftLightObject;

        // Both doors share the call button, the down light and the mixer; only the left door
        // receives the music fields.
        foreach (liftDoors door in new[] { leftDoor, rightDoor }) {
            door.buttonControl = callButton;
            door.liftDownLightScript = callButton.liftDownLightScript;
            door.musicMixer = mixer;
        }
        // The left door slides along -x, the case its crossfade is measured for.
        leftDoor.useForDistanceCheck = true;
        leftDoor.liftMusicDecreaseCurve = fadeDown;
        leftDoor.section2MusicIncreaseCurve = fadeUp;
        leftDoor.liftTravelMusic = liftMusic;
        leftDoor.liftTravelVox = liftVox;
        leftDoor.section2Music = section2Music;
        leftDoor.section2Vox = section2Vox;

        GameObject inLiftObject = make("InLift", lift, 0, 1, 0);
        inLiftObject.AddComponent<Collider>();
        inLift inside = inLiftObject.AddComponent<inLift>();
        inside.leftDoor = leftDoor;
        inside.rightDoor = rightDoor;
        inside.returnMenu = returnMenu;
        // LiftStop sits half a unit ahead of InLift inside the car; liftMove receives it as
        // playerStopper.
        GameObject stopObject = make("LiftStop", lift, 0, 1, 0.5f);
        stopObject.AddComponent<Collider>();
        liftTrigger trigger = stopObject.AddComponent<liftTrigger>();
        GameObject insideButton = visual("InsideButton", lift, 0.8f, 1.2f, 0.5f, new Color(0.5f, 0.5f, 0.5f));
        // The inner button's click goes to the liftTrigger on LiftStop, not to a script on the
        // button itself.
        gazeTarget(insideButton, trigger.pointerEnter, trigger.pointerLeft, trigger.pressLiftButton);
        trigger.leftDoor = leftDoor;
        trigger.rightDoor = rightDoor;
        trigger.playerInLiftScript = inside;
        trigger.liftButton = insideButton;
        // liftMove sits on the car's root object, the parent of every lift part.
        liftMove liftMover = lift.AddComponent<liftMove>();
        trigger.liftScript = liftMover;
        liftReadout readout = visual("LiftReadout", lift, 0, 2.2f, -1.4f, Color.white).AddComponent<liftReadout>();
        readout.readoutTextures = readoutTextures;
        liftMover.displayScreen = readout;
        liftMover.playerStopper = stopObject;
        liftMover.liftMusic = liftMusic;
        liftMover.liftVox = liftVox;
        liftMover.section2Music = section2Music;
        // The music change object is the left door, the one marked for the distance check.
        liftMover.musicChangeObject = leftDoor;
        liftMover.liftMusicIncreaseCurve = fadeUp;
        liftMover.musicMaxHeight = 2f;
        liftMover.voxStartFadeHeight = 1f;
        // flickeringLight sits on the same object as the Light it reads in Start; liftCloser
        // receives this GameObject, and liftMove receives the script.
        liftMover.liftLight = liftLightObject.AddComponent<flickeringLight>();

        // Section 2, on the upper floor.
        GameObject closer = make("LiftCloser", section2, 0, 6, 10);
        closer.AddComponent<Collider>();
        liftCloser liftCloserScript = closer.AddComponent<liftCloser>();
        liftCloserScript.leftDoor = leftDoor;
        liftCloserScript.rightDoor = rightDoor;
        liftCloserScript.liftLight = liftLightObject;
        GameObject hallLight = make("HallLight", section2, 2, 8, 14);
        hallLight.AddComponent<Light>();
        lightFade hallFade = hallLight.AddComponent<lightFade>();
        hallFade.minimumDistance = 2f;
        hallFade.maximumDistance = 10f;
        hallFade.minimumIntensity = 0.2f;
        hallFade.maximumIntensity = 1.5f;
        // Each stop stands one unit before its door along z: 16 and 17 here, then 32 and 33, 45
        // and 46, 54 and 55.
        doorStop stop2 = doorStop("DoorStop2", section2, 16);
        // The door passes 3 as the section to enable; Corpse2 starts hidden with show true, and
        // Sheet2 starts shown with show false.
        morgueDoor door2 = morgueDoor("MorgueDoor2", section2, 17, 3, entity("Corpse2", section2, 19, false, true), entity("Sheet2", section2, 19, true, false));
        musicLerper section2Fade = lerper("Section2Fade", section2, "section2Volume", true, section2Music, fadeDown);
        // section3Rise raises section3Volume with fadeUp, also plays section3Vox, and holds
        // section2Fade, which lowers section2Volume, as the lerper to disable.
        musicLerper section3Rise = lerper("Section3Rise", section2, "section3Volume", false, section3Music, fadeUp);
        section3Rise.otherAudioToPlay = section3Vox;
        section3Rise.otherLerperToDisable = section2Fade;

        // Section 3: the bloom follows the distance, the door carries the player through.
        lightFade bloomFade = make("BloomFade", section3, 0, 6, 28).AddComponent<lightFade>();
        bloomFade.bloomScriptLeftEye = blooms[0];
        bloomFade.bloomScriptRightEye = blooms[1];
        bloomFade.minimumDistance = 1f;
        bloomFade.maximumDistance = 6f;
        bloomFade.minimumIntensity = 0.1f;
        bloomFade.maximumIntensity = 0.8f;
        doorStop stop3 = doorStop("DoorStop3", section3, 32);
        morgueDoor door3 = morgueDoor("MorgueDoor3", section3, 33, 4);
        door3.movePlayer = true;
        // The door carries the player to z 37, past the door at 33 and one unit short of
        // Section4Trigger at 38 and the gate at 39.
        door3.moveToPosition = new Vector3(0, 6, 37);
        GameObject gate = visual("Section3Gate", section3, 0, 6, 39, new Color(0.2f, 0.2f, 0.2f));
        GameObject section4Trigger = make("Section4Trigger", section3, 0, 6, 38);
        section4Trigger.AddComponent<Collider>();
        sectionTrigger sectionSwitch = section4Trigger.AddComponent<sectionTrigger>();
        // Entering the trigger enables section id 5, disables section id 2 and turns Section3Gate
        // off.
        sectionSwitch.sectionDetails = new[] {
            new sectionTrigger.sectionEnableDisable { sectionID = 5, enable = true },
            new sectionTrigger.sectionEnableDisable { sectionID = 2, enable = false } };
        sectionSwitch.gameObjectDetails = new[] { new sectionTrigger.gameObjectEnableDisable { gameObjectToChange = gate, enable = false } };

        // Section 4.
        visual("Sequence4Blocker", section4, 0, 6, 42, new Color(0.1f, 0.1f, 0.1f)).AddComponent<sequence4Blocker>();
        satanicSymbol symbol = visual("SatanicSymbol", section4, 0, 8, 50, Color.red).AddComponent<satanicSymbol>();
        symbol.minDistance = 2f;
        symbol.maxDistance = 12f;
        doorStop stop4a = doorStop("DoorStop4a", section4, 45);
        morgueDoor door4a = morgueDoor("MorgueDoor4a", section4, 46, 4);
        doorStop stop4b = doorStop("DoorStop4b", section4, 54);
        morgueDoor door4b = morgueDoor("MorgueDoor4b", section4, 55, 5);

        // resetObject receives the lift scripts, every door stop, every morgue door and the mixer;
        // general keeps it as actualResetObject.
        resetObject reset = make("ResetObject", null, 0, 0, 0).AddComponent<resetObject>();
        reset.liftCallButton = callButton;
        reset.liftTriggerScript = trigger;
        reset.liftMoveScript = liftMover;
        reset.liftReadoutScript = readout;
        reset.section2DoorStop = stop2;
        reset.section2MorgueDoor = door2;
        reset.section3DoorStop = stop3;
        reset.section3Door = door3;
        reset.section4DoorStop1 = stop4a;
        reset.section4DoorStop2 = stop4b;
        reset.section4Door1 = door4a;
        reset.section4Door2 = door4b;
        reset.mixerToUse = mixer;
        general.actualResetObject = reset;
        general.showContiune = false;
    }
}
