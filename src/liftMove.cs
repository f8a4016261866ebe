/*
 * Carries the lift and the player between a ground floor and a floor upperFloorHeight above it.
 * Setting triggerMove starts a shake on the player's CardboardMove and the lift audio. When that
 * shake flag reads false again, Update disables the CharacterController, flickers the light, swaps
 * level sections 1 and 2 and starts moveLift. The coroutine moves lift and player together each
 * frame and fades the lift music by height. On arrival it flips the floor, restores control and
 * calls triggerMix on the door, while the readout gets the lift's normalized height every frame.
 */
using UnityEngine;
using System.Collections;

public class liftMove : MonoBehaviour {
	
	public bool triggerMove;

    private bool moving;
    private bool shaking;
    public float upperFloorHeight = 5.0f;
    /// <summary>
    /// Cleared when a move is requested and set again when moveLift finishes; liftTrigger waits on
    /// it.
    /// </summary>
    public bool atFloor = true;
    private bool groundFloor = true;
    public float liftSpeed = 2.0f;
    /// <summary>
    /// Lift height at Start; movement, the readout and resetScript all measure from it.
    /// </summary>
    private float groundHeight;
    //the lift display screen
    public liftReadout displayScreen;

    //player movement
    GameObject thePlayer;
    float playerStartHeight;
    UnityEngine.CharacterController playerController;
    public GameObject playerStopper;
    CardboardMove playerMover;

    //audio
    public AudioSource liftMusic;
    public AudioSource liftVox;
    public AudioSource section2Music;
    public liftDoors musicChangeObject;
    public AnimationCurve liftMusicIncreaseCurve;
    public float musicMaxHeight = 10.0f;
    public float voxStartFadeHeight = 8.835f;

    //light flicker
    public flickeringLight liftLight;

	// Use this for initialization
	void Start () {
        groundHeight = this.transform.position.y;
        thePlayer = GameObject.FindGameObjectWithTag("Player");
        playerController = thePlayer.GetComponent<CharacterController>();
        playerMover = thePlayer.GetComponent<CardboardMove>();
	}
	
	// Update is called once per frame
	void Update () {
	
        // Waiting for CardboardMove to clear shake delays the actual travel until the shake
        // started by triggerMove has ended.
        if(shaking && playerMover.shake == false)
        {
            shaking = false;
            liftLight.flickerLights = true;
            // The controller stays off while the player transform is moved directly during travel;
            // moveLift enables it again.
            playerController.enabled = false;
            StartCoroutine(moveLift());
            generalScript.enableSection(1, false);
            generalScript.enableSection(2, true);
        }

        if(triggerMove)
        {
            shaking = true;
            triggerMove = false;
            playerMover.shake = true;
            atFloor = false;
            moving = true;
            // Recorded so the player's final height can be set exactly relative to where they
            // stood when the ride began.
            playerStartHeight = thePlayer.transform.position.y;
			liftMusic.Play();
			liftVox.Play();
        }

        // Example: groundHeight 0, upperFloorHeight 5 and the lift at y 2 give 0.4; InverseLerp
        // clamps the result to 0..1.
        displayScreen.imageRangeNormalized = Mathf.InverseLerp(groundHeight, groundHeight + upperFloorHeight, this.transform.position.y);
	}

    /// <summary>
    /// Returns the lift to the ground floor and resets its flags; the player's position, controller
    /// and the shake flag are left as they are.
    /// </summary>
    public void resetScript()
    {
        StopAllCoroutines();
        triggerMove = false;
        atFloor = true;
        moving = false;
        groundFloor = true;
        shaking = false;
        Vector3 pos = this.transform.position;
        pos.y = groundHeight;
        this.transform.position = pos;
    }

    IEnumerator moveLift()
    {
        while(moving)
        {
            Vector3 currentPos = this.transform.position;
            Vector3 playerPos = thePlayer.transform.position;
            if(groundFloor)
            {
                currentPos.y += Time.deltaTime * liftSpeed;
                playerPos.y += Time.deltaTime * liftSpeed;

                // The divisor is musicMaxHeight - groundHeight, so the music reaches the curve's
                // end at musicMaxHeight; the vox starts rising at voxStartFadeHeight.
                generalScript.mixMusic("liftTravelVolume", liftMusicIncreaseCurve.Evaluate(Mathf.Clamp01((currentPos.y - (groundHeight)) / (musicMaxHeight - groundHeight))));
                // With groundHeight 0 and the default heights, the vox stays at the curve's start
                // until y 8.835 and evaluates at 0.1 at y 9.835.
                generalScript.mixMusic("liftTravelVoxVolume", liftMusicIncreaseCurve.Evaluate(Mathf.Clamp01((currentPos.y - voxStartFadeHeight) / (musicMaxHeight - groundHeight))));
                // The final step is clamped to the upper floor, and the player is snapped to start
                // height plus upperFloorHeight, which removes per-frame drift.
                if(currentPos.y >= groundHeight + upperFloorHeight)
                {
                    currentPos.y = groundHeight + upperFloorHeight;
                    playerPos.y = playerStartHeight + upperFloorHeight;
                    this.transform.position = currentPos;
                    thePlayer.transform.position = playerPos;
                    moving = false;
                }
                else
                {
                    this.transform.position = currentPos;
                    thePlayer.transform.position = playerPos;
                    yield return null;
                }
            }
            else
            {
                currentPos.y -= Time.deltaTime * liftSpeed;
                playerPos.y -= Time.deltaTime * liftSpeed;
                if(currentPos.y <= groundHeight)
                {
                    currentPos.y = groundHeight;
                    playerPos.y = playerStartHeight - upperFloorHeight;
                    this.transform.position = currentPos;
                    thePlayer.transform.position = playerPos;
                    moving = false;
                }
                else
                {
                    this.transform.position = currentPos;
                    thePlayer.transform.position = playerPos;
                        yield return null;
                }
            }
        }
        
        // Runs once the loop ends: groundFloor flips so the next ride goes the other way, control
        // returns and the door is told to start its audio mix.
        groundFloor = !groundFloor;
        atFloor = true;
        playerController.enabled = true;
        liftLight.flickerLights = false;
        playerMover.shake = true;
        musicChangeObject.triggerMix();
    }
}
