/*
 * Runs the lift sequence as a small state machine. From idle, pressLiftButton closes both doors,
 * lights the button and stops auto-walk. While the player is inside the lift, Update waits for the
 * left door to close, sets liftMove.triggerMove and then waits for atFloor. It then opens the
 * doors once and, when the left door reports open, resumes auto-walk and disables this component.
 */
using UnityEngine;

public class liftTrigger : MonoBehaviour {

    public liftDoors leftDoor;
    public liftDoors rightDoor;

    enum lift_states { idle, doors_closing, lift_moving, doors_opening };

    /// <summary>
    /// leftDoor's doorOpen is the only door state read; the right door is triggered alongside it.
    /// </summary>
    lift_states lift_state = lift_states.idle;
    bool oneTimeTrigger = false;

    public liftMove liftScript;
    CardboardMove playerMove;

	public inLift playerInLiftScript;

	public GameObject liftButton;
	
	Color offColor;
	Color onColor;
	Renderer liftButtonRenderer;
	Material liftButtonMaterial;

	// Use this for initialization
	void Start () {
	
		GameObject player = GameObject.FindGameObjectWithTag("Player");
        playerMove = player.GetComponent<CardboardMove>();

		offColor = Color.black;
		// Components above 1 give the button an emission brighter than plain white.
		onColor = new Color(1.2f, 1.2f, 1.2f);
		liftButtonRenderer = this.liftButton.GetComponent<Renderer>();
		liftButtonMaterial = liftButtonRenderer.material;
		liftButtonMaterial.SetColor("_EmissionColor", offColor);
		// Refreshes realtime global illumination so the emission change shows in the lighting;
		// repeated at every colour change.
		DynamicGI.UpdateMaterials(liftButtonRenderer);
		DynamicGI.UpdateEnvironment();
	}
	
	// Update is called once per frame
	void Update () {
		if(playerInLiftScript.isPlayerInLift)
		{
	        if(lift_state == lift_states.doors_closing)
	        {
	            if(!leftDoor.doorOpen)
	            {
	                liftScript.triggerMove = true;
	                lift_state = lift_states.lift_moving;
	            }
	        }
	        else if(lift_state == lift_states.lift_moving)
	        {
	            // liftMove clears atFloor when it consumes triggerMove and sets it again when
	            // moveLift finishes.
	            if(liftScript.atFloor)
	            {
	                lift_state = lift_states.doors_opening;
	                oneTimeTrigger = true;
					liftButtonMaterial.SetColor("_EmissionColor", offColor);
					DynamicGI.UpdateMaterials(liftButtonRenderer);
					DynamicGI.UpdateEnvironment();
	            }
	        }
	        else if(lift_state == lift_states.doors_opening)
	        {
	
					// oneTimeTrigger keeps the door triggers from firing every frame, which would
					// reverse the doors repeatedly.
					if(oneTimeTrigger)
					{
						oneTimeTrigger = false;
			        	leftDoor.triggerDoor = true;
			            rightDoor.triggerDoor = true;
					}
		            if(leftDoor.doorOpen)
		            {
						lift_state = lift_states.idle;
						playerMove.autoWalk = true;
						// Disabling the component stops Update, so this trigger runs the sequence
						// a single time unless it is re-enabled.
						this.enabled = false;
					}

	        }
		}
	}

    public void resetScript()
    {
        lift_state = lift_states.idle;
        oneTimeTrigger = false;
        liftButtonMaterial.SetColor("_EmissionColor", offColor);
        DynamicGI.UpdateMaterials(liftButtonRenderer);
        DynamicGI.UpdateEnvironment();
    }

    //when you press the lift button
    public void pressLiftButton()
    {
        if(lift_state == lift_states.idle)
        {
            leftDoor.triggerDoor = true;
            rightDoor.triggerDoor = true;
            lift_state = lift_states.doors_closing;
            liftButtonMaterial.SetColor("_EmissionColor", onColor);
            DynamicGI.UpdateMaterials(liftButtonRenderer);
            DynamicGI.UpdateEnvironment();
			playerMove.autoWalk = false;
			this.gameObject.GetComponent<Collider>().enabled = false;
		}
	}

	public void pointerEnter()
	{
	}

	public void pointerLeft()
	{
	}

	void OnTriggerEnter(Collider other)
	{
	    if(other.tag == "Player")
	    {
	        if(lift_state == lift_states.idle)
	        {
				playerMove.autoWalk = false;
				// Disabling the collider means entering the lift stops auto-walk only once.
				this.gameObject.GetComponent<Collider>().enabled = false;
			}
	    }
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
		}
	}
}
