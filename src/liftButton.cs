/*
 * Lift call button. A click lights the button and lift lights and starts a countdown. When
 * liftDoorCountdown has passed, the button texture reverts and both doors get triggerDoor. The
 * EventTrigger stays off until resetScript, so the button works once per reset.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class liftButton : MonoBehaviour {

    public liftDoors leftDoor, rightDoor;
    public float liftDoorCountdown=2.0f;

    private bool pressed;
    private float liftDoorTimer;
    private Material myMat;
    private Renderer myRend;
    public Texture highlightTexture, highlightEmissiveTexture, unHighlightTexture, unHighlightEmissiveTexture;
    private EventTrigger myEventTrigger;
    private AudioSource buttonAudio;

    public liftDownLight liftDownLightScript;
    public lightUpCross buttonCrosses;
    public GameObject liftLight;

    // Use this for initialization
    void Start() {
        myRend=GetComponent<Renderer>();
        myMat = myRend.material;
        myMat.SetTexture("_MainTex", unHighlightTexture);
        myMat.SetTexture("_EmissionMap", unHighlightEmissiveTexture);
        myEventTrigger = GetComponent<EventTrigger>();
        buttonAudio = gameObject.GetComponent<AudioSource>();
        liftLight.SetActive(false);
    }

    /// <summary>
    /// Restores the unlit textures, re-enables clicks and clears the countdown.
    /// </summary>
    public void resetScript()
    {
        myMat.SetTexture("_MainTex", unHighlightTexture);
        myMat.SetTexture("_EmissionMap", unHighlightEmissiveTexture);
        pressed = false;
        myEventTrigger.enabled = true;
        liftDoorTimer = 0.0f;
    }

    // Update is called once per frame
    void Update() {
        // With the 2 s default, the doors trigger on the first frame after 2 s of accumulated time
        // following the click.
        if (pressed) {
            liftDoorTimer += Time.deltaTime;
            if (liftDoorTimer >= liftDoorCountdown) {
                pressed = false;
                myMat.SetTexture("_MainTex", unHighlightTexture);
                myMat.SetTexture("_EmissionMap", unHighlightEmissiveTexture);
                leftDoor.triggerDoor = true;
                rightDoor.triggerDoor = true;
            }
        }
    }

    public void pointerEnter() {
       
    }

    public void pointerLeft() {
        
    }

    /// <summary>
    /// Disabling the EventTrigger blocks repeat clicks. The crosses light up only when an
    /// AudioSource is present.
    /// </summary>
    public void pointerClick() {
        pressed = true;
        myMat.SetTexture("_MainTex", highlightTexture);
        myMat.SetTexture("_EmissionMap", highlightEmissiveTexture);
        myEventTrigger.enabled = false;

        liftDownLightScript.lit = true;

        if (buttonAudio != null) {
            Debug.Log("Audio");
            buttonAudio.Play();
            buttonCrosses.lightUp = true;
        }

        liftLight.SetActive(true);
       
    }
}
