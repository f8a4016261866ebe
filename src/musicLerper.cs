/*
 * Sets a music mix level from how close the object tagged "Player" is. The first frame inside
 * detectionRange may start playback. Inside distanceToStartFalloff, the distance is passed through
 * fadingCurve to generalScript.mixMusic for subGroupToChange. Inside deadZoneDistance, a final
 * level is applied and, with disableAtEnd, this component and otherLerperToDisable are switched
 * off.
 */
using UnityEngine;

public class musicLerper : MonoBehaviour {

	public string subGroupToChange;
	public float distanceToStartFalloff;
	public float deadZoneDistance;
	public float detectionRange;


	private Transform playerTransform;

	public bool showRanges;

	public AudioSource sourceToControl;
	public bool volumeGoesDown = true;
	public bool disableAtEnd = true;

	/// <summary>
	/// Set on the first frame inside detectionRange, so playback is started only once.
	/// </summary>
	private bool enteredTrigger;

	public AnimationCurve fadingCurve;

	public musicLerper otherLerperToDisable;
	public AudioSource otherAudioToPlay;

	// Use this for initialization
	void Start () {
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {


		float distanceToPlayer = Vector3.Distance(playerTransform.position, transform.position);

		if(distanceToPlayer <= detectionRange)
		{

			if(enteredTrigger == false)
			{
				enteredTrigger = true;
				if((volumeGoesDown == false))
				{
					//turn on
					if(sourceToControl.isPlaying == false)
					{
						sourceToControl.Play();
					}
					if(otherAudioToPlay != null)
					{
						if(otherAudioToPlay.isPlaying == false)
						{
							otherAudioToPlay.Play();
						}
					}
				}
			}


			if(distanceToPlayer <= distanceToStartFalloff)
			{

				// Normalises the distance between the two inner radii and inverts it, so the curve
				// is read at 0 on the falloff edge and at 1 on the dead-zone edge. Example: with
				// deadZoneDistance 2, distanceToStartFalloff 10 and the player 6 away,
				// (6-2)/(10-2) = 0.5, which inverts to 0.5.
				float currentDistance = (distanceToPlayer - deadZoneDistance)/(distanceToStartFalloff - deadZoneDistance);
				currentDistance = 1 - currentDistance;
				generalScript.mixMusic(subGroupToChange, fadingCurve.Evaluate(currentDistance));

			}

			// Runs after the falloff block, so inside the dead zone this end level replaces the
			// one just sent.
			if(distanceToPlayer <= deadZoneDistance)
			{
				if(volumeGoesDown == true)
				{
					
					generalScript.mixMusic(subGroupToChange, fadingCurve.Evaluate(0));
					if(disableAtEnd == true)
					{
						sourceToControl.Stop();
					}
				}else{
					generalScript.mixMusic(subGroupToChange, fadingCurve.Evaluate(1));
				}

				if(disableAtEnd == true)
				{
					this.enabled = false;
					if(otherLerperToDisable != null)
					{
						otherLerperToDisable.enabled = false;
					}
				}
			}
		}
	}

	void OnDrawGizmos()
	{
	
		if (showRanges == true) {

			Color gizmoRanges = Color.red;
			Color gizmoFalloff= Color.yellow;
			Color gizmoDead = Color.green;
			
			gizmoRanges.a = 0.5f;
			gizmoFalloff.a = 0.5f;
			gizmoDead.a = 0.5f;
		
			// The detection sphere is green, the falloff sphere red and the dead-zone sphere
			// yellow, all at half alpha.
			Gizmos.color = gizmoDead;
			Gizmos.DrawSphere (transform.position, detectionRange);
			Gizmos.color = gizmoRanges;
			Gizmos.DrawSphere (transform.position, distanceToStartFalloff);
			Gizmos.color = gizmoFalloff;
			Gizmos.DrawSphere (transform.position, deadZoneDistance);
			
		}
	}


}
