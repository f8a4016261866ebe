/*
 * Shows a return-to-menu button while the player looks steeply down. Its material alpha fades in
 * over displayTime and out over unDrawTime. The collider stays off until interactableTime has
 * passed, and the player's CardboardMove.menuDraw flag is set while the button is up. A click
 * hands control to generalScript.returnToMenu.
 */
using UnityEngine;

public class returnToMenu : MonoBehaviour {

	private Transform playerTransform;
	private float initialFloor;
	private Renderer myRenderer;
	private Material myMaterial;
	public crucifixDraw crucifixScript;

	private bool fading;
	private float timer;
	private bool showButton;

	public float displayTime = 6f;
	public float unDrawTime = 1f;
	public float interactableTime = 3f;

	private CardboardMove playerMoveScript;
	private bool showTrigger;
	private Collider myCollider;

	public bool suppressMenu;

	private bool justLookedDown;
	private bool justLookedDownTrigger;

	void Start () {
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		initialFloor = transform.position.y;

		myRenderer = gameObject.GetComponent<Renderer> ();
		myMaterial = myRenderer.material;

		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		playerMoveScript = player.GetComponent <CardboardMove> ();
		myCollider = gameObject.GetComponent <Collider> ();

	}

	void Update () {

		// While suppressMenu is set, the button stays in whatever state and fade it was left in.
		if (suppressMenu == true) {
			return;		
		}

		// eulerAngles.x grows as the view pitches down, so this range means looking nearly
		// straight down.
		if (playerTransform.rotation.eulerAngles.x > 70 && playerTransform.rotation.eulerAngles.x < 95) {

				// Runs once per look-down, because showButton then stays true on every later frame
				// in the range.
				if (showTrigger == false && showButton == false) {

						if (justLookedDown == false && justLookedDownTrigger == false) {
								justLookedDown = true;
								justLookedDownTrigger = true;
						}
		
						showTrigger = true;
						fading = true;
						playerMoveScript.menuDraw = true;
						timer = 0;
				}
				showButton = true;
		} else {
				if (showTrigger == true && showButton == true) {
						showTrigger = false;
						fading = true;
						myCollider.enabled = false;
						timer = 0;
						playerMoveScript.menuDraw = false;
						justLookedDown = false;
						justLookedDownTrigger = false;
				}

				showButton = false;
		}

				
		if(showButton == true)
		{
			// timer is capped at displayTime, so the collider is enabled only if interactableTime
			// is no greater than displayTime, and at most once per look-down.
			if(timer >= interactableTime && justLookedDownTrigger == true)
			{
				myCollider.enabled = true;
				justLookedDownTrigger = false;

			}


			if(fading == true)
			{
				Color emisColor = myMaterial.GetColor ("_Color");

				if(timer >= displayTime)
				{
					timer = displayTime;
					emisColor.a = 1f;
					fading = false;
				}else{
					timer += Time.deltaTime;
					if(timer >= displayTime)
					{
						timer = displayTime;
					}
					// Example: displayTime 6 and timer 3 give alpha 0.5.
					emisColor.a = timer / displayTime;
				}

				myMaterial.SetColor("_Color", emisColor);
			}

		}else{
			if(fading == true)
			{
				Color emisColor = myMaterial.GetColor ("_Color");
				
				if(timer >= unDrawTime)
				{
					timer = unDrawTime;

					emisColor.a = 0;
					fading = false;
				}else{
					timer += Time.deltaTime;
					if(timer >= unDrawTime)
					{
						timer = unDrawTime;
					}
					// Leaving the range resets timer to 0. With unDrawTime 1, a timer of 0.25
					// gives alpha 0.75.
					emisColor.a = 1 - (timer / unDrawTime);
				}
				
				myMaterial.SetColor("_Color", emisColor);
			}
		}
	}

	public void lookingAt()
	{
	}
	
	public void stoppedLookingAt()
	{
		playerMoveScript.menuDraw = false;
	}

	/// <summary>
	/// Ignored while suppressMenu is set. Otherwise the button and auto-walk are switched off
	/// before generalScript.returnToMenu runs.
	/// </summary>
	public void clicked()
	{
		if (suppressMenu == false) {
			playerMoveScript.menuDraw = false;
			myCollider.enabled = false;
			playerMoveScript.autoWalk = false;
			generalScript.returnToMenu ();
		}
	}

}
