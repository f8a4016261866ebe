/*
 * Runs a VR start screen, a credits room and the move into and out of the game as a frame-by-frame
 * state machine held in startScreenState. Update tests the states one after another. Each state
 * moves on when a menuItemGrow item reports that it is visible or invisible, or when the shared
 * timer passes a set time. The changeTo... helpers move the player rig between the menu, game and
 * credits anchors and switch culling masks, layers, the character controller and the head target.
 * The static methods reach the instance through me, so they only work after Start has run, and the
 * static loadEntireScene flag decides how Start begins after each reset.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class generalScript : MonoBehaviour {
    /// <summary>
    /// Movement component on the Player object; its autoWalk flag is turned off in the menu and
    /// credits and on in the game.
    /// </summary>
    private CardboardMove playerMoveScript;
    public GameObject logoObject, partyTimeLogoObject, startGameButtonObject, quitGameButtonObject, creditsButtonObject, eightBitPTLogoObject, continueButtonObject;

    /// <summary>
    /// Static, so it keeps its value across doResetGame and object resets. When true, Start plays
    /// the logo intro. When false, Start jumps straight to startGameFadeOut, which skips the menu.
    /// </summary>
    private static bool loadEntireScene = true;

	public float logoFadeInTime=2.0f;
	public float logoHoldTime=2.0f;
	public float logoFadeOutTime=2.0f;
	public float sceneFadeInTime=2.0f;
    public float endGameFadeOutTime=4.0f;
	/// <summary>
	/// One timer shared by every timed state; each transition sets it back to zero so the next
	/// state measures from its own start.
	/// </summary>
	private float timer;

	/// <summary>
	/// Some members have no branch in Update, such as scene, holdCredits and fadeScene. Entering
	/// one of these leaves the machine waiting until setStartScreenState picks a new state.
	/// </summary>
	public enum startScreenStates{initialFadeIn, initialHold, initialFadeOut, logoFadeIn, buttonsFadeIn, logoFadeOut, fadeIn, hold, fadeOut, fadeScene, scene, startGameTrigger, startGameFadeOut, startGameHold, fadeOutForCredits, fadeInCredits, fadeOutCredits, fadeInAll, holdCredits, startCredits, returnFromCredits, logoGlitch, switchLogo, unGlitchLogo, fadeOutScene, fadeInAllContinue, returnToGame, fadeInGameReturn, fadeOutNewGame, beginEndGame, endGameFadeOut, bugFix};
	private startScreenStates startScreenState;

	public StereoController mainStereoController;

    /// <summary>
    /// Instance material of the full-screen fade plane. Its _Color alpha is ramped from 1 to 0 to
    /// reveal the game and from 0 to 1 to cover it.
    /// </summary>
    private Material fadePlaneMaterial;

	public TextMesh fpscounter;
	/// <summary>
	/// Smoothed frame time used only for the fps readout at the end of Update.
	/// </summary>
	float deltaTime=0.0f;

    /// <summary>
    /// In the fadeOut state these delay the head target by one frame. The first fadeOut frame sets
    /// initialLoadDelay, and a later frame assigns gameCameraRotater once, after which
    /// initialTrigger blocks any repeat.
    /// </summary>
    private bool initialLoadDelay = false, initialTrigger = false;

    /// <summary>
    /// enableSection maps numbers 1 to 4 onto these sections and 5 onto section4Particles.
    /// </summary>
    public GameObject section1, section2, section3, section4, section4Particles;

    /// <summary>
    /// The instance assigned in Start; every static method below dereferences it.
    /// </summary>
    private static generalScript me;

    /// <summary>
    /// Start looks up its children menuPosition, gamePosition and creditsRoomPosition as the
    /// anchors the player is moved to.
    /// </summary>
    public GameObject startPositions;
    public Transform gameCameraRotater;
    private Transform playerTransform;
    private GvrHead playerHead;
    private Transform menuTransform, gameTransform, creditsTransform;
    private Camera playerCamera, leftEyeCamera, rightEyeCamera;
    /// <summary>
    /// UICulling is applied to all three cameras in the menu and credits, mainCulling in the game.
    /// </summary>
    public LayerMask UICulling, mainCulling;
    private CharacterController playerController;
    private GameObject reticleObject, crucifixObject;
    public AudioSource startMusic, gameMusic;
    public GvrViewer cardboardViewer;
    public GameObject cameraFadePlane;
    public GameObject pTCreditsObject, autopsyCreditsObject, musicCreditsObject, returnFromCreditsObject, versionNumberObject;

	/// <summary>
	/// doResetGame also calls this, so every lookup, section toggle and audio start here runs again
	/// on each reset.
	/// </summary>
	void Start() {
        if(loadEntireScene)
            startScreenState = startScreenStates.initialFadeIn;
        else
            startScreenState = startScreenStates.startGameFadeOut;

        
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		playerMoveScript = player.GetComponent<CardboardMove>();
        // Sections 2 to 4 and the particles begin hidden; section1 is left in whatever state the
        // scene holds.
        section4Particles.SetActive(false);
        section2.SetActive(false);
        section3.SetActive(false);
        section4.SetActive(false);
        me = this;
        playerHead = player.GetComponent<GvrHead>();
		playerTransform = player.transform;
		menuTransform = startPositions.transform.Find ("menuPosition");
		gameTransform = startPositions.transform.Find ("gamePosition");
		creditsTransform = startPositions.transform.Find ("creditsRoomPosition");
		playerCamera = player.GetComponent<Camera>();
		GameObject leftEye = player.transform.Find ("LeftEye").gameObject;
		GameObject rightEye = player.transform.Find ("RightEye").gameObject;
		leftEyeCamera = leftEye.GetComponent<Camera>();
		rightEyeCamera = rightEye.GetComponent<Camera>();
		playerController = player.GetComponent<CharacterController>();
		reticleObject = player.transform.Find ("GvrReticle").gameObject;
		crucifixObject = player.transform.Find ("CrucifixBase").gameObject;
        Renderer fadePlane = cameraFadePlane.GetComponent<Renderer>();
        fadePlaneMaterial =fadePlane.material;

        // Must follow the lookups above, since it uses the player components, the anchors and
        // crucifixObject.
        changeToMenuSettings();

		// Turns head tracking off again right after changeToMenuSettings turned it on; logoFadeIn
		// turns it back on and recenters once the menu logo is showing.
		playerHead.trackRotation = false;
        
        // The intro audio plays only on a full load; the skip path goes straight to the game.
        if(loadEntireScene)
        {
            AudioSource eightBitAudio = eightBitPTLogoObject.GetComponent<AudioSource>();
            eightBitAudio.Play();
            menuAmbience.Play();
        }
        

        // Update polls these items' isVisible and isInvisible flags to decide when a fade has
        // finished.
        eightBitLogoItem = eightBitPTLogoObject.GetComponent<menuItemGrow>();
        newPTLogoItem= partyTimeLogoObject.GetComponent<menuItemGrow>();
        autopsyLogoItem = logoObject.GetComponent<menuItemGrow>();
        startButtonItem = startGameButtonObject.GetComponent<menuItemGrow>();
        creditsButtonItem = creditsButtonObject.GetComponent<menuItemGrow>();
        quitButtonItem = quitGameButtonObject.GetComponent<menuItemGrow>();
        returnButtonItem = returnFromCreditsObject.GetComponent<menuItemGrow>();
        continueButtonItem = continueButtonObject.GetComponent<menuItemGrow>();
        ptCreditsItem = pTCreditsObject.GetComponent<menuItemGrow>();
        autopsyCreditsItem = autopsyCreditsObject.GetComponent<menuItemGrow>();
        musicCreditsItem = musicCreditsObject.GetComponent<menuItemGrow>();
        versionNumberItem = versionNumberObject.GetComponent<menuItemGrow>();

    }

    /// <summary>
    /// Layer 5 is Unity's built-in UI layer and 0 is Default, so together with the culling masks
    /// this decides which cameras render the crucifix.
    /// </summary>
    private void setCrucifixLayer(int layer) {

		// Passing true to GetComponentsInChildren also includes inactive children.
		foreach(Transform childTransform in crucifixObject.GetComponentsInChildren<Transform>(true)) {// true includes inactive items

			childTransform.gameObject.layer = layer;
		}

	}

	/// <summary>
	/// The character controller is disabled while the rig sits at the menu anchor, so the player
	/// cannot move. A null head target means only head tracking turns the view.
	/// </summary>
	private void changeToMenuSettings() {
        creditsMusic.Stop();
		playerMoveScript.autoWalk = false;
		playerTransform.position = menuTransform.position;
		playerTransform.rotation = menuTransform.rotation;
		playerCamera.cullingMask=UICulling.value;
		leftEyeCamera.cullingMask=UICulling.value;
		rightEyeCamera.cullingMask=UICulling.value;
		playerController.enabled=false;
		reticleObject.layer=5;
		setCrucifixLayer(5);
		playerHead.target=null;
		cardboardViewer.Recenter();
		playerHead.trackRotation = true;
	}

	/// <summary>
	/// Used by the bugFix state. It is the full switch to the game, including the head target.
	/// </summary>
	private void changeToGameSettings() {
		playerMoveScript.autoWalk = true;
		playerTransform.position = gameTransform.position;
		playerTransform.rotation = gameTransform.rotation;
		playerCamera.cullingMask=mainCulling.value;
		leftEyeCamera.cullingMask=mainCulling.value;
		rightEyeCamera.cullingMask=mainCulling.value;
		playerController.enabled=true;
		reticleObject.layer=0;
		setCrucifixLayer(0);
		playerHead.target=gameCameraRotater;
		cardboardViewer.Recenter();
		playerHead.trackRotation = true;
    }

    /// <summary>
    /// Same as changeToGameSettings except that the head target is left alone. startGameFadeOut
    /// sets the target itself just before calling this.
    /// </summary>
    private void initialChangeToGameSettings() {
        playerMoveScript.autoWalk = true;
        playerTransform.position = gameTransform.position;
        playerTransform.rotation = gameTransform.rotation;
        playerCamera.cullingMask = mainCulling.value;
        leftEyeCamera.cullingMask = mainCulling.value;
        rightEyeCamera.cullingMask = mainCulling.value;
        playerController.enabled = true;
        reticleObject.layer = 0;
        setCrucifixLayer(0);
        cardboardViewer.Recenter();
        playerHead.trackRotation = true;
    }

    /// <summary>
    /// Puts the player back at the position and rotation saved by doReturnToMenu instead of the
    /// game start anchor.
    /// </summary>
    private void returnToGameSettings() {
        playerMoveScript.autoWalk = true;
        playerTransform.position = tempPlayerPos;
        playerTransform.rotation = tempPlayerRotation;
        playerCamera.cullingMask = mainCulling.value;
        leftEyeCamera.cullingMask = mainCulling.value;
        rightEyeCamera.cullingMask = mainCulling.value;
        playerController.enabled = true;
        reticleObject.layer = 0;
        setCrucifixLayer(0);
        playerHead.target = gameCameraRotater;
        cardboardViewer.Recenter();
        playerHead.trackRotation = true;
    }

    /// <summary>
    /// Starts the credits music that changeToMenuSettings stops. Unlike the menu and game switches,
    /// this does not recenter the viewer.
    /// </summary>
    private void changeToCreditSettings() {
        creditsMusic.Play();
        playerMoveScript.autoWalk = false;
		playerTransform.position = creditsTransform.position;
		playerTransform.rotation = creditsTransform.rotation;
		playerCamera.cullingMask=UICulling.value;
		leftEyeCamera.cullingMask=UICulling.value;
		rightEyeCamera.cullingMask=UICulling.value;
		playerController.enabled=false;
		reticleObject.layer=5;
		setCrucifixLayer(5);
		playerHead.target=null;
		playerHead.trackRotation = true;
	}

    /// <summary>
    /// Set true by doReturnToMenu. It adds the continue button to every menu fade. It also makes
    /// startGameFadeOut reset with loadEntireScene false, which restarts the game without replaying
    /// the intro.
    /// </summary>
    public bool showContiune;

    /// <summary>
    /// Pose captured when leaving the game for the menu; returnToGameSettings restores it.
    /// </summary>
    private Vector3 tempPlayerPos;
    private Quaternion tempPlayerRotation;

    public resetObject actualResetObject;
    public AudioSource menuAmbience;
    private menuItemGrow eightBitLogoItem, newPTLogoItem, autopsyLogoItem, startButtonItem, creditsButtonItem, quitButtonItem, returnButtonItem, continueButtonItem, ptCreditsItem, autopsyCreditsItem, musicCreditsItem, versionNumberItem;

    public AudioSource creditsMusic;

    /// <summary>
    /// Mixer whose exposed parameters mixMusic writes by name.
    /// </summary>
    public AudioMixer musicMix;
    /// <summary>
    /// Evaluated with the end-game progress from 0 to 1; its output goes straight to the section4
    /// mixer parameters.
    /// </summary>
    public AnimationCurve fadingCurve;

    // Update is called once per frame
    void Update() {
        // In built players only, Escape quits the application.
        if (!Application.isEditor && Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }

        // Each fade state follows the same pattern. The fade starts while the item reports
        // invisible, and the state moves on once it reports visible. Between the two, neither
        // branch runs, so menuItemGrow sets how long the wait lasts.
        if (startScreenState == startScreenStates.initialFadeIn) {
            if (eightBitLogoItem.isInvisible) {
                eightBitLogoItem.fadeInButton();
            }

            if (eightBitLogoItem.isVisible) {
                eightBitLogoItem.showButton();
                timer = 0.0f;
                startScreenState = startScreenStates.initialHold;
            }
        }

        // With the 2 s defaults the intro runs hold 2 s, glitch 2 s, unglitch 0.5 s and switch 2
        // s, so it takes 6.5 s plus the fades.
        if (startScreenState==startScreenStates.initialHold) {
            timer += Time.deltaTime;
            if(timer>=logoHoldTime){

                startScreenState = startScreenStates.logoGlitch;
                timer = 0.0f;

                // Turns on the Glitch effect on both eye cameras; the unGlitchLogo branch turns
                // them off 0.5 s later.
                Colorful.Glitch leftGlitch=leftEyeCamera.GetComponent<Colorful.Glitch>();
                Colorful.Glitch rightGlitch=rightEyeCamera.GetComponent<Colorful.Glitch>();

                rightGlitch.enabled=true;
                leftGlitch.enabled=true;
            }
        }
        if(startScreenState==startScreenStates.logoGlitch) {
            timer += Time.deltaTime;
            if (timer>=logoHoldTime) {
                startScreenState = startScreenStates.unGlitchLogo;
                timer = 0.0f;

                // The logos swap while the glitch is on.
                newPTLogoItem.showButton();
                eightBitLogoItem.hideButton();
            }
        }
        if (startScreenState == startScreenStates.unGlitchLogo) {
            timer += Time.deltaTime;
            if (timer>=0.5f) {
                startScreenState = startScreenStates.switchLogo;
                timer = 0.0f;

                Colorful.Glitch leftGlitch = leftEyeCamera.GetComponent<Colorful.Glitch>();
                Colorful.Glitch rightGlitch = rightEyeCamera.GetComponent<Colorful.Glitch>();

                rightGlitch.enabled = false;
                leftGlitch.enabled = false;

                
            }
        }
        if (startScreenState == startScreenStates.switchLogo) {
            timer += Time.deltaTime;
            if (timer>=logoHoldTime) {
                startScreenState = startScreenStates.initialFadeOut;
                timer = 0.0f;
            }
        }
        if (startScreenState == startScreenStates.initialFadeOut) {
            if (newPTLogoItem.isVisible) {
                newPTLogoItem.fadeOutButton();
            }

            if (newPTLogoItem.isInvisible) {
                timer = 0.0f;
                startScreenState = startScreenStates.logoFadeIn;

                // Both logos are hidden so that autopsyLogoItem reports invisible and logoFadeIn
                // can fade it in.
                autopsyLogoItem.hideButton();
                newPTLogoItem.hideButton();
            }
        }

        
        // A one-frame step. The fadeOutForCredits branch comes later in this same Update, so the
        // fade starts in this same frame.
        if (startScreenState == startScreenStates.startCredits) {
            
            playerHead.trackRotation = false;
            startScreenState = startScreenStates.fadeOutForCredits;
        }
        // Also one frame; it is picked up by the fadeOutCredits branch further down in the same
        // Update.
        if (startScreenState == startScreenStates.returnFromCredits) {
            playerHead.trackRotation = false;
            startScreenState = startScreenStates.fadeOutCredits;
        }
        if (startScreenState == startScreenStates.logoFadeIn) {

            if (autopsyLogoItem.isInvisible) {
                autopsyLogoItem.fadeInButton();
            }

            if (autopsyLogoItem.isVisible) {
                autopsyLogoItem.showButton();
                timer = 0.0f;
                startScreenState = startScreenStates.buttonsFadeIn;
                playerHead.trackRotation = true;
                cardboardViewer.Recenter();

            }
        }


        // Entered from outside. Because the startGameFadeOut branch follows, the menu starts
        // fading out in this same frame.
        if (startScreenState == startScreenStates.startGameTrigger) {
          
            playerHead.trackRotation = false;
            startScreenState = startScreenStates.startGameFadeOut ;
            timer = 0.0f;
        }

        // Fades the menu, then takes one of two paths. If a game was left earlier (showContiune),
        // it resets everything with loadEntireScene false. Otherwise it swaps the music and enters
        // fadeOut to reveal the game.
        if (startScreenState == startScreenStates.startGameFadeOut) {
            if (autopsyLogoItem.isVisible) {
                autopsyLogoItem.fadeOutButton();
                startButtonItem.fadeOutButton();
                quitButtonItem.fadeOutButton();
                creditsButtonItem.fadeOutButton();
                if (showContiune) {
                    continueButtonItem.fadeOutButton();
                }
            }

            if (autopsyLogoItem.isInvisible) {
                if (showContiune) {
                    loadEntireScene = false;
                    // The state is not changed here, so it stays in startGameFadeOut until the
                    // reset takes effect.
                    actualResetObject.resetAllObjects();

                } else {
                    startScreenState = startScreenStates.fadeOut;

                    gameMusic.Play();
                    startMusic.Stop();
                    menuAmbience.Stop();
                    timer = 0.0f;
                    playerMoveScript.autoWalk = false;

                    playerHead.target = gameCameraRotater;
                    cardboardViewer.Recenter();
                    playerHead.trackRotation = true;

                    initialChangeToGameSettings();
                }
            }
        }//startScreenStates.startGameFadeOut

        // Same menu fade as startGameFadeOut, but it ends in the credits room.
        if (startScreenState ==startScreenStates.fadeOutForCredits) {
            if (autopsyLogoItem.isVisible) {
                autopsyLogoItem.fadeOutButton();
                startButtonItem.fadeOutButton();
                quitButtonItem.fadeOutButton();
                creditsButtonItem.fadeOutButton();
                if (showContiune) {
                    continueButtonItem.fadeOutButton();
                }
            }

            if (autopsyLogoItem.isInvisible) {
                changeToCreditSettings();
                startScreenState = startScreenStates.fadeInCredits;
                timer = 0.0f;
                playerMoveScript.autoWalk = false;
                playerHead.trackRotation = true;
            }
        }//startScreenStates.fadeOutForCredits

        // Fades the menu and restores the saved game pose. autoWalk stays off until
        // fadeInGameReturn has cleared the fade plane.
        if (startScreenState == startScreenStates.returnToGame) {
            if (autopsyLogoItem.isVisible) {
                autopsyLogoItem.fadeOutButton();
                startButtonItem.fadeOutButton();
                quitButtonItem.fadeOutButton();
                creditsButtonItem.fadeOutButton();
                if (showContiune) {
                    continueButtonItem.fadeOutButton();
                }
            }

            if (autopsyLogoItem.isInvisible) {
                returnToGameSettings();
                startScreenState = startScreenStates.fadeInGameReturn;
                timer = 0.0f;
                playerMoveScript.autoWalk = false;
                playerHead.trackRotation = true;
            }
        }//startScreenStates.returnToGame

        // Used when returning from the credits. fadeInAllContinue below has the same body and is
        // used after fadeOutScene.
        if (startScreenState == startScreenStates.fadeInAll) {
            if (autopsyLogoItem.isInvisible) {
                autopsyLogoItem.fadeInButton();
                startButtonItem.fadeInButton();
                quitButtonItem.fadeInButton();
                creditsButtonItem.fadeInButton();
                if (showContiune) {
                    continueButtonItem.fadeInButton();
                }
            }

            if (autopsyLogoItem.isVisible) {
                startScreenState = startScreenStates.hold;
                timer = 0.0f;
                playerMoveScript.autoWalk = false;
            }
        }

        if (startScreenState == startScreenStates.fadeInAllContinue) {
            if (autopsyLogoItem.isInvisible) {
                autopsyLogoItem.fadeInButton();
                startButtonItem.fadeInButton();
                quitButtonItem.fadeInButton();
                creditsButtonItem.fadeInButton();
                if (showContiune) {
                    continueButtonItem.fadeInButton();
                }
            }

            if (autopsyLogoItem.isVisible) {
                startScreenState = startScreenStates.hold;
                timer = 0.0f;
                playerMoveScript.autoWalk = false;
            }
        }

        // Ends in holdCredits, which has no branch, so the credits stay up until returnFromCredits
        // is set.
        if (startScreenState == startScreenStates.fadeInCredits) {
            if (ptCreditsItem.isInvisible) {
                ptCreditsItem.fadeInButton();
                autopsyCreditsItem.fadeInButton();
                musicCreditsItem.fadeInButton();
                returnButtonItem.fadeInButton();
                versionNumberItem.fadeInButton();

            }

            if (ptCreditsItem.isVisible) {
                startScreenState = startScreenStates.holdCredits;
                timer = 0.0f;
                playerMoveScript.autoWalk = false;
            }
        }

        // Credits fade out, then the menu settings are applied and fadeInAll brings the menu back.
        if (startScreenState == startScreenStates.fadeOutCredits) {
            if (ptCreditsItem.isVisible) {
                ptCreditsItem.fadeOutButton();

                musicCreditsItem.fadeOutButton();
                autopsyCreditsItem.fadeOutButton();
                returnButtonItem.fadeOutButton();
                versionNumberItem.fadeOutButton();
            }

            if (ptCreditsItem.isInvisible) {
                changeToMenuSettings();
                startScreenState = startScreenStates.fadeInAll;
                timer = 0.0f;
                playerMoveScript.autoWalk = false;
                playerHead.trackRotation = true;
                cardboardViewer.Recenter();
            }
        }

        // Completion is judged on startButtonItem because the logo is already visible at this
        // point.
        if (startScreenState == startScreenStates.buttonsFadeIn) {
            if (startButtonItem.isInvisible) {
                startButtonItem.fadeInButton();
                quitButtonItem.fadeInButton();
                creditsButtonItem.fadeInButton();
                if (showContiune) {
                    continueButtonItem.fadeInButton();
                }
            }

            if (startButtonItem.isVisible) {
                startScreenState = startScreenStates.hold;
                timer = 0.0f;
            }
        }


        // Leads to startGameHold and then to fadeOut.
        if (startScreenState == startScreenStates.fadeIn) {
            if (autopsyLogoItem.isInvisible) {
                autopsyLogoItem.fadeInButton();
            }

            if (autopsyLogoItem.isVisible) {
                startScreenState = startScreenStates.startGameHold;
                timer = 0.0f;
            }
        }

        // Alpha falls as 1 - timer/logoFadeOutTime, so with the 2 s default alpha is 0.75 at 0.5
        // s. It is set to exactly 0 when the time is up, and then walking resumes.
        if (startScreenState == startScreenStates.fadeInGameReturn) {
            Color col = fadePlaneMaterial.GetColor("_Color");
            timer += Time.deltaTime;
            col.a = 1.0f - (timer / logoFadeOutTime);
            if (timer >= logoFadeOutTime) {
                col.a = 0.0f;
                startScreenState = startScreenStates.scene;
                timer = 0.0f;
                playerMoveScript.autoWalk = true;
            }
            fadePlaneMaterial.SetColor("_Color", col);
        }

        // Idle menu. The timer wraps every logoHoldTime but the state does not change; a menu
        // action must call setStartScreenState.
        if (startScreenState == startScreenStates.hold) {
            timer += Time.deltaTime;
            if (timer >= logoHoldTime) {
                timer = 0.0f;
            }
        }

        if (startScreenState == startScreenStates.startGameHold) {
            timer += Time.deltaTime;
            if (timer >= logoHoldTime) {
                startScreenState = startScreenStates.fadeOut;
                timer = 0.0f;
            }
        }

        // Goes straight to the game settings and the fadeOut reveal, without the menu fade.
        if (startScreenState == startScreenStates.bugFix) {
            changeToGameSettings();
            startScreenState = startScreenStates.fadeOut;

            menuAmbience.Stop();
            gameMusic.Play();
        }

        // Same alpha ramp as fadeInGameReturn, and it also ends in scene with autoWalk on.
        if (startScreenState == startScreenStates.fadeOut) {
            Color col = fadePlaneMaterial.GetColor("_Color");
            timer += Time.deltaTime;
            col.a = 1.0f - (timer / logoFadeOutTime);
            if (timer >= logoFadeOutTime) {
                col.a = 0.0f;
                startScreenState = startScreenStates.scene;
                timer = 0.0f;
                playerMoveScript.autoWalk = true;
            }
            fadePlaneMaterial.SetColor("_Color", col);

            if (initialLoadDelay) {
                if (!initialTrigger) {
                    playerHead.target = gameCameraRotater;
                    initialTrigger = true;
                }
            }
            else {
                initialLoadDelay = true;
            }

        }

        // Alpha rises as timer/logoFadeOutTime, but the ramp ends when timer reaches
        // logoFadeInTime. With both at 2 s it reaches 1 exactly; with other values it is set to 1
        // at the end.
        if (startScreenState == startScreenStates.fadeOutScene) {
            Color col = fadePlaneMaterial.GetColor("_Color");
            timer += Time.deltaTime;
            col.a = (timer / logoFadeOutTime);
            if (timer >= logoFadeInTime) {
                changeToMenuSettings();

                col.a = 1.0f;
                startScreenState = startScreenStates.fadeInAllContinue;
                timer = 0.0f;
                playerMoveScript.autoWalk = false;
                gameMusic.Stop();
                menuAmbience.Play();


            }
            fadePlaneMaterial.SetColor("_Color", col);
        }

        // One-frame step that turns on the glitch; endGameFadeOut follows in the same Update.
        if (startScreenState == startScreenStates.beginEndGame) {
            startScreenState = startScreenStates.endGameFadeOut;
            timer = 0.0f;

            Colorful.Glitch leftGlitch = leftEyeCamera.GetComponent<Colorful.Glitch>();
            Colorful.Glitch rightGlitch = rightEyeCamera.GetComponent<Colorful.Glitch>();

            rightGlitch.enabled = true;
            leftGlitch.enabled = true;


        }

        // At timer 1 s with the 4 s default, alpha is 0.25 and both mixer parameters get
        // fadingCurve.Evaluate(0.25). When the time is up, a full reset with loadEntireScene true
        // brings back the intro. The state is not changed, so this branch keeps running until the
        // reset takes effect.
        if (startScreenState == startScreenStates.endGameFadeOut) {
            Color col = fadePlaneMaterial.GetColor("_Color");
            timer += Time.deltaTime;
            col.a = (timer / endGameFadeOutTime);

            mixMusic("section4Volume", fadingCurve.Evaluate(timer / endGameFadeOutTime));
            mixMusic("section4Vox", fadingCurve.Evaluate(timer / endGameFadeOutTime));
            if (timer >= endGameFadeOutTime) {
                loadEntireScene = true;
                actualResetObject.resetAllObjects();
            }
            fadePlaneMaterial.SetColor("_Color", col);
        }

        // Exponential moving average with factor 0.1. A steady 0.020 s frame time settles at 20.0
        // ms and 50 fps.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        fpscounter.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
    }



    /// <summary>
    /// Accepts any state without checks; the change takes effect on the next Update.
    /// </summary>
    public void setInternalStartScreenState(startScreenStates newState) {
        startScreenState = newState;
    }

    public static void setStartScreenState(startScreenStates newState) {
        me.setInternalStartScreenState(newState);
    }

    /// <summary>
    /// Numbers other than 1 to 5 are ignored.
    /// </summary>
    public static void enableSection(int section, bool sectionEnabled) {

        if (section == 1) {
            me.section1.SetActive(sectionEnabled);
        }
        else if (section == 2) {
            me.section2.SetActive(sectionEnabled);
        }
        else if (section == 3) {
            me.section3.SetActive(sectionEnabled);
        }
        else if (section == 4) {
            me.section4.SetActive(sectionEnabled);
        }
        else if (section == 5) {
            me.section4Particles.SetActive(sectionEnabled);
        }
        }
    
    /// <summary>
    /// Writes the value unchanged to the exposed mixer parameter named subToChange.
    /// </summary>
    public static void mixMusic(string subToChange, float normalizedValue) 
        {
        me.musicMix.SetFloat(subToChange, normalizedValue);
    }

    /// <summary>
    /// The increasing parameter is written first, so if both names are the same, decreasingValue is
    /// what remains.
    /// </summary>
    public static void mixMusic(string subToDecrease, string subToIncrease, float decreasingValue, float increasingValue) {
        me.musicMix.SetFloat(subToIncrease, increasingValue);
        me.musicMix.SetFloat(subToDecrease, decreasingValue);
    }

    /// <summary>
    /// Saves the current pose for a later returnToGame, starts the fade to the menu and turns on
    /// the continue option.
    /// </summary>
    public void doReturnToMenu() {

        tempPlayerPos = playerTransform.position;
        tempPlayerRotation = playerTransform.rotation;

        startScreenState = startScreenStates.fadeOutScene;

        showContiune = true;
    }

    /// <summary>
    /// Stops every AudioSource in the scene, then runs Start again to rebuild the menu or skip
    /// state from loadEntireScene.
    /// </summary>
    public void doResetGame() {
        
        timer = 0.0f;
        AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
        foreach (AudioSource audio in audioSources) {
            audio.Stop();
        }

        Start();
    }

    public static void returnToMenu() {
        me.doReturnToMenu();
    }

    /// <summary>
    /// A reset with this flag set plays the full intro again.
    /// </summary>
    public static void resetGame() {
        loadEntireScene = true;

        me.actualResetObject.resetAllObjects();
    }

    /// <summary>
    /// A reset with this flag cleared starts in startGameFadeOut and skips the intro.
    /// </summary>
    public static void startNewGame() {
        loadEntireScene = false;

        me.actualResetObject.resetAllObjects();
    }
    
        
    }
