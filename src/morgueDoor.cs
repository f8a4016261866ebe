/*
 * Swings a door about its local Y axis, optionally carries the player to a set position in step
 * with the swing, enables a section through generalScript and shows or hides listed objects.
 * triggerDoor, or ticking testTrigger in the Inspector, starts the openDoor coroutine, which runs
 * once per frame while moving is true. Start must run first, since it caches the door's starting
 * angle and the player's components.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class morgueDoor : MonoBehaviour {
	[System.Serializable]
	public class entitiesToShowClass {
		public GameObject entity;
		public bool show;
	}

	public bool testTrigger;
	public float openAmount = -115f;
	public float speed = 1f;
	public int sectionToEnable = 1;
	bool moving;
	float initialRotation;
	float rotatedSoFar;
	EventTrigger myEventTrigger;
	CardboardMove playerMove;
	CharacterController playerController;
	public bool movePlayer;
	public Vector3 moveToPosition;
	Vector3 newPlayerPos;
	Vector3 playerStartPos;
	GameObject thePlayer;
	public Animator myAnimator;
	public entitiesToShowClass[] entitiesToShow;

	void Start () {
		initialRotation = transform.localRotation.eulerAngles.y;
		myEventTrigger = GetComponent<EventTrigger> ();
		thePlayer = GameObject.FindGameObjectWithTag ("Player");
		playerMove = thePlayer.GetComponent<CardboardMove> ();
		playerController = thePlayer.GetComponent<CharacterController> ();
		newPlayerPos = moveToPosition;
	}

	void Update () {
		if (testTrigger) {
			testTrigger = false;
			moving = true;
			StartCoroutine (openDoor ());
		}
	}

	// called when exiting this section
	public void resetScript() {
		// Clearing moving ends any running openDoor loop at its next frame.
		moving = false;
		if (myEventTrigger != null)
			myEventTrigger.enabled = true;
		myAnimator.SetBool ("open", false);
		rotatedSoFar = 0;
		Quaternion currentRot = transform.localRotation;
		Vector3 eulerAngles = currentRot.eulerAngles;
		eulerAngles.y = initialRotation;
		currentRot.eulerAngles = eulerAngles;
		transform.localRotation = currentRot;
		foreach (entitiesToShowClass e in entitiesToShow) {
			e.entity.SetActive (true);
		}
	}

	public void triggerDoor() {
		playerStartPos = thePlayer.transform.position;
		moving = true;
		myAnimator.SetBool ("open", true);
		StartCoroutine (openDoor ());
		myEventTrigger.enabled = false;
		if (movePlayer)
			playerController.enabled = false;
		generalScript.enableSection (sectionToEnable,true);
		foreach (entitiesToShowClass e in entitiesToShow) {
			e.entity.SetActive (e.show);
		}
	}

	IEnumerator openDoor () {
		while (moving) {
			Quaternion currentRot = transform.localRotation;
			Vector3 eulerAngles = currentRot.eulerAngles;
			// rotatedSoFar falls by speed degrees per second, so with openAmount -115 and speed 1
			// the swing takes about 115 seconds.
			rotatedSoFar -= Time.deltaTime * speed;
			eulerAngles.y = initialRotation + rotatedSoFar;

			// Once past openAmount, the angle is clamped to exactly initialRotation + openAmount,
			// the player is set at the end position and gets control back, and the component
			// disables itself.
			if (rotatedSoFar < openAmount) {
				eulerAngles.y = initialRotation + openAmount;
				moving = false;
				myAnimator.SetBool ("open", false);
				currentRot.eulerAngles = eulerAngles;
				transform.localRotation = currentRot;
				if (movePlayer)
					thePlayer.transform.position = newPlayerPos;
				playerController.enabled = true;
				playerMove.autoWalk = true;
				this.enabled = false;
				break;
			} else {
				currentRot.eulerAngles = eulerAngles;
				transform.localRotation = currentRot;

				// move also the player
				if (movePlayer) {
					// The part of the swing already done places the player: with rotatedSoFar at
					// -57.5 of -115 they stand midway between start and target.
					Vector3 currentPos = Vector3.Lerp (playerStartPos,newPlayerPos, Mathf.Abs (rotatedSoFar) / Mathf.Abs (openAmount));
					thePlayer.transform.position = currentPos;
				}
			}
			yield return null;
		}
	}
}
