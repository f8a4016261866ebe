/*
 * Slides a lift door along one axis, opening it by openAmount from its start position and closing
 * it back, each time another script sets triggerDoor. Update consumes the flag, stops any running
 * movement and starts openDoors or closeDoors. Those coroutines step the transform every frame and
 * set moving and doorOpen when they arrive; liftTrigger reads doorOpen to sequence the lift. When
 * the door is used for the distance check and triggerMix has been called, opening also drives a
 * music crossfade through generalScript.mixMusic. It then stops the lift travel audio when fully
 * open and starts the section 2 music once.
 */
using UnityEngine;
using System.Collections;

public class liftDoors : MonoBehaviour {
	
	/// <summary>
	/// Axis of travel for the door; the movement coroutines handle any value other than X or Y as
	/// Z.
	/// </summary>
	public enum openAxes {X, Y, Z};
	/// <summary>
	/// Whether opening moves the door toward larger or smaller coordinates on openAxis; closing
	/// always moves it back the other way.
	/// </summary>
	public enum doorDirections {positive, negative};

	public doorDirections doorDirection;
	public openAxes openAxis;
    /// <summary>
    /// Distance in world units between the closed and fully open positions.
    /// </summary>
    public float openAmount = 2.0f;
    /// <summary>
    /// Used as a speed, not a duration: each frame moves the door Time.deltaTime * openTime units,
    /// so openAmount 2 and openTime 2 give a full open in about one second.
    /// </summary>
    public float openTime = 2.0f;
    /// <summary>
    /// Closed position captured in Start; every open and close target is measured from it, so the
    /// door must start closed.
    /// </summary>
    private Vector3 originalPos;
    /// <summary>
    /// True while a coroutine is driving the door; Update combines it with doorOpen to decide which
    /// way a new trigger sends the door.
    /// </summary>
    private bool moving;
	
	//trigger
	public liftButton buttonControl;
	/// <summary>
	/// Request flag set by other scripts; Update clears it in the same frame it acts on it.
	/// </summary>
	public bool triggerDoor = false;
	public bool doorOpen = false;

    //audio mixing/fading
    public AnimationCurve liftMusicDecreaseCurve;
    public AnimationCurve section2MusicIncreaseCurve;
    public AudioSource liftTravelMusic;
    public AudioSource liftTravelVox;
    public AudioSource section2Music;
    public AudioSource section2Vox;
    /// <summary>
    /// Cleared once the door has fully opened with mixing on, so the crossfade and the section 2
    /// playback happen a single time.
    /// </summary>
    bool initialAudioMix = true;
    public float audioFalloffDistance = 3.0f;
    public UnityEngine.Audio.AudioMixer musicMixer;
    Transform playerTransform;
    Vector3 mixStartPosition;
    /// <summary>
    /// Set only by triggerMix; it gates both the crossfade in Update and the stopping of lift
    /// travel audio when opening ends.
    /// </summary>
    bool doAudioMix;
    /// <summary>
    /// Enables the audio logic for this door; with it off the door only moves.
    /// </summary>
    public bool useForDistanceCheck;
    float startDistance;
    public liftDownLight liftDownLightScript;

	// Use this for initialization
	void Start () {
        originalPos = this.transform.position;
        // Needs an object tagged Player in the scene at start; triggerMix reads its position.
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        
	}
	
	// Update is called once per frame
	void Update () {
		
		// The flag is consumed here so each request toggles the door once: a resting door opens
		// or closes by doorOpen, and a moving door turns back.
		if(triggerDoor)
        {
            // Turning the down light off is optional; doors without a liftDownLight reference skip
            // it.
            if (liftDownLightScript != null)
            {
                liftDownLightScript.lit = false;
            }
            triggerDoor = false;
            // Stopping the running coroutine first keeps two coroutines from moving the transform
            // at once when a door is reversed mid-travel.
            StopAllCoroutines();
            if(doorOpen != moving)
            {
                moving = true;
                StartCoroutine(closeDoors());
            }
            else
            {
                moving = true;
                StartCoroutine(openDoors());
            }
        }

        if(useForDistanceCheck)
        {
            if(doAudioMix && initialAudioMix)
            {
                // Progress is originalPos.x minus the current x, divided by openAmount, so it is 0
                // when closed and 1 for a door fully opened in the negative x direction; for
                // example 1 unit of travel with openAmount 2 evaluates the curves at 0.5.
                generalScript.mixMusic("liftTravelVolume", "section2Volume", liftMusicDecreaseCurve.Evaluate((originalPos.x - this.transform.position.x) / openAmount), section2MusicIncreaseCurve.Evaluate((originalPos.x - this.transform.position.x) / openAmount));
                generalScript.mixMusic("liftTravelVoxVolume", liftMusicDecreaseCurve.Evaluate((originalPos.x - this.transform.position.x) / openAmount));
                // Playback starts only after the door reports fully open, and clearing
                // initialAudioMix stops the per-frame mixing from then on.
                if(doorOpen)
                {
                    section2Music.Play();
                    section2Vox.Play();
                    initialAudioMix = false;
                }
            }
        }
	}

    /// <summary>
    /// liftMove calls this when the lift reaches a floor; it arms the audio mix for the next
    /// opening and records the player's position and distance from the door at that moment.
    /// </summary>
    public void triggerMix()
    {
        mixStartPosition = playerTransform.position;
        startDistance = Vector3.Distance(mixStartPosition, this.transform.position);
        doAudioMix = true;
    }

    /// <summary>
    /// Runs until moving is false. Each pass moves the door one frame's step away from originalPos
    /// and yields. The pass that reaches or passes originalPos plus or minus openAmount snaps to
    /// that end point, sets doorOpen and ends without yielding. Only the openAxis component of the
    /// position changes.
    /// </summary>
    IEnumerator openDoors()
    {
        while(moving)
        {
            Vector3 currentPos = this.transform.position;
			if(openAxis == openAxes.X)
			{
				if(doorDirection == doorDirections.positive)
				{
		            currentPos.x += Time.deltaTime * openTime;
		            // Overshoot from a long frame is clamped, so the door never ends past its open
		            // position.
		            if(currentPos.x >= originalPos.x + openAmount)
		            {
		                currentPos.x = originalPos.x + openAmount;
		                this.transform.position = currentPos;
		                moving = false;
		                doorOpen = true;
                        // The lift travel audio is stopped only by the door running the audio mix,
                        // and only after triggerMix has been called.
                        if(doAudioMix && useForDistanceCheck)
                        {
                            liftTravelMusic.Stop();
                            liftTravelVox.Stop();
                        }
		            }
		            else
		            {
		              this.transform.position = currentPos;
		              yield return null;
		            }
				}
				else
				{
		            currentPos.x -= Time.deltaTime * openTime;
		            if(currentPos.x <= originalPos.x - openAmount)
		            {
		                currentPos.x = originalPos.x - openAmount;
		                this.transform.position = currentPos;
		                moving = false;
		                doorOpen = true;
                        if (doAudioMix && useForDistanceCheck)
                        {
                            liftTravelMusic.Stop();
                            liftTravelVox.Stop();
                        }
		            }
		            else
		            {
		              this.transform.position = currentPos;
		              yield return null;
		            }
				}
			}
			else if(openAxis == openAxes.Y)
			{
				if(doorDirection == doorDirections.positive)
				{
		            currentPos.y += Time.deltaTime * openTime;
		            if(currentPos.y >= originalPos.y + openAmount)
		            {
		                currentPos.y = originalPos.y + openAmount;
		                this.transform.position = currentPos;
		                moving = false;
		                doorOpen = true;
                        if (doAudioMix && useForDistanceCheck)
                        {
                            liftTravelMusic.Stop();
                            liftTravelVox.Stop();
                        }
		            }
		            else
		            {
		              this.transform.position = currentPos;
		              yield return null;
		            }
				}
				else
				{
		            currentPos.y -= Time.deltaTime * openTime;
		            if(currentPos.y <= originalPos.y - openAmount)
		            {
		                currentPos.y = originalPos.y - openAmount;
		                this.transform.position = currentPos;
		                moving = false;
		                doorOpen = true;
                        if (doAudioMix && useForDistanceCheck)
                        {
                            liftTravelMusic.Stop();
                            liftTravelVox.Stop();
                        }
		            }
		            else
		            {
		              this.transform.position = currentPos;
		              yield return null;
		            }
				}
			}
			else
			{
				if(doorDirection == doorDirections.positive)
				{
		            currentPos.z += Time.deltaTime * openTime;
		            if(currentPos.z >= originalPos.z + openAmount)
		            {
		                currentPos.z = originalPos.z + openAmount;
		                this.transform.position = currentPos;
		                moving = false;
		                doorOpen = true;
                        if (doAudioMix && useForDistanceCheck)
                        {
                            liftTravelMusic.Stop();
                            liftTravelVox.Stop();
                        }
		            }
		            else
		            {
		              this.transform.position = currentPos;
		              yield return null;
		            }
				}
				else
				{
		            currentPos.z -= Time.deltaTime * openTime;
		            if(currentPos.z <= originalPos.z - openAmount)
		            {
		                currentPos.z = originalPos.z - openAmount;
		                this.transform.position = currentPos;
		                moving = false;
		                doorOpen = true;
                        if (doAudioMix && useForDistanceCheck)
                        {
                            liftTravelMusic.Stop();
                            liftTravelVox.Stop();
                        }
		            }
		            else
		            {
		              this.transform.position = currentPos;
		              yield return null;
		            }
				}
			}
        }
    }
    
    /// <summary>
    /// Mirror of openDoors that heads back to the originalPos component on openAxis, snapping there
    /// and clearing doorOpen, without touching audio; started from a partly open door it simply
    /// covers the shorter distance.
    /// </summary>
    IEnumerator closeDoors()
    {
        while(moving)
        {
            Vector3 currentPos = this.transform.position;
			if(openAxis == openAxes.X)
			{
				if(doorDirection == doorDirections.positive)
				{
		            currentPos.x -= Time.deltaTime * openTime;
		            // Reaching or passing the closed position ends the loop without another yield,
		            // so the coroutine finishes in this frame.
		            if(currentPos.x <= originalPos.x)
		            {
		                currentPos.x = originalPos.x;
		                this.transform.position = currentPos;
		                moving = false;
		                doorOpen = false;
		            }
		            else
		            {
		              this.transform.position = currentPos;
		              yield return null;
		            }
				}
				else
				{
		            currentPos.x += Time.deltaTime * openTime;
		            if(currentPos.x >= originalPos.x)
		            {
		                currentPos.x = originalPos.x;
		                this.transform.position = currentPos;
		                moving = false;
		                doorOpen = false;
		            }
		            else
		            {
		              this.transform.position = currentPos;
		              yield return null;
		            }
				}
			}
			else if(openAxis == openAxes.Y)
			{
				if(doorDirection == doorDirections.positive)
				{
		            currentPos.y -= Time.deltaTime * openTime;
		            if(currentPos.y <= originalPos.y)
		            {
		                currentPos.y = originalPos.y;
		                this.transform.position = currentPos;
		                moving = false;
		                doorOpen = false;
		            }
		            else
		            {
		              this.transform.position = currentPos;
		              yield return null;
		            }
				}
				else
				{
		            currentPos.y += Time.deltaTime * openTime;
		            if(currentPos.y >= originalPos.y)
		            {
		                currentPos.y = originalPos.y;
		                this.transform.position = currentPos;
		                moving = false;
		                doorOpen = false;
		            }
		            else
		            {
		              this.transform.position = currentPos;
		              yield return null;
		            }
				}
			}
			else
			{
				if(doorDirection == doorDirections.positive)
				{
		            currentPos.z -= Time.deltaTime * openTime;
		            if(currentPos.z <= originalPos.z)
		            {
		                currentPos.z = originalPos.z;
		                this.transform.position = currentPos;
		                moving = false;
		                doorOpen = false;
		            }
		            else
		            {
		              this.transform.position = currentPos;
		              yield return null;
		            }
				}
				else
				{
		            currentPos.z += Time.deltaTime * openTime;
		            if(currentPos.z >= originalPos.z)
		            {
		                currentPos.z = originalPos.z;
		                this.transform.position = currentPos;
		                moving = false;
		                doorOpen = false;
		            }
		            else
		            {
		              this.transform.position = currentPos;
		              yield return null;
		            }
				}
			}
        }
    }
}
