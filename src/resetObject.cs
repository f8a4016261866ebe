/*
 * Sets four exposed mixer parameters to -80 and reloads the first scene in the build, restarting
 * the game through resetAllObjects.
 */
using UnityEngine;

public class resetObject : MonoBehaviour {
	
	public liftButton liftCallButton;
	
	public liftTrigger liftTriggerScript;
	public liftMove liftMoveScript;
	public liftReadout liftReadoutScript;
	
	public doorStop section2DoorStop;
	public morgueDoor section2MorgueDoor;
	
	public doorStop section3DoorStop;
	public morgueDoor section3Door;
	
	public doorStop section4DoorStop1;
	public doorStop section4DoorStop2;
	public morgueDoor section4Door1;
	public morgueDoor section4Door2;

	public UnityEngine.Audio.AudioMixer mixerToUse;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The mixer is an asset rather than a scene object, so these values still hold after LoadScene
	/// replaces the scene.
	/// </summary>
	public void resetAllObjects()
	{
		//mix back to 0
		mixerToUse.SetFloat("section2Volume", -80);
		mixerToUse.SetFloat("liftTravelVolume", -80);
		mixerToUse.SetFloat("section3Volume", -80);
		mixerToUse.SetFloat("section4Volume", -80);

		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
	}
}
