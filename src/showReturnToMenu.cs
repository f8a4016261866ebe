/*
 * startLooking fades in returnMenuObject's material alpha over displayTime and flags the player's
 * CardboardMove as drawing a menu. endLooking stops Update from advancing the fade.
 */
using UnityEngine;

public class showReturnToMenu : MonoBehaviour {

	private float timer;

	private bool showButton;

	public GameObject returnMenuObject;
	private Renderer myRenderer;
	private Material myMaterial;

	public float displayTime = 2f;

	private bool fading;

	private CardboardMove playerMoveScript;

	// Use this for initialization
	void Start () 
	{
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		playerMoveScript = player.GetComponent <CardboardMove> ();

		myRenderer = returnMenuObject.GetComponent<Renderer>();
		// Renderer.material gives this renderer its own material instance, so the alpha change
		// does not reach other objects that share the material.
		myMaterial = myRenderer.material;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(showButton == true)
		{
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
					// Example: with displayTime 2, a timer of 1 gives alpha 0.5. Once timer
					// reaches displayTime, alpha is pinned at 1 and fading stops.
					emisColor.a = timer / displayTime;
				}
				
				myMaterial.SetColor("_Color", emisColor);
			}
		}

	}

	public void startLooking()
	{
		timer = 0;
		fading = true;
		showButton = true;
		playerMoveScript.menuDraw = true;
	}

	/// <summary>
	/// Stops auto-walk and clears the menu-drawn flag when the gaze leaves.
	/// </summary>
	public void endLooking()
	{
		timer = 0;
		fading = true;
		showButton = false;
		playerMoveScript.autoWalk = false;
		playerMoveScript.menuDraw = false;
	}
}
