/*
 * Trigger volume that records whether the Player-tagged collider is inside. While it is,
 * returnMenu.suppressMenu is set and is cleared again on exit.
 */
using UnityEngine;

public class inLift : MonoBehaviour {

    private bool playerInLift;

    public liftDoors leftDoor, rightDoor;

    public returnToMenu returnMenu;


    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public bool isPlayerInLift {
        get {
            return playerInLift;
        }
    }

    /// <summary>
    /// Only colliders tagged Player count; other objects entering or leaving are ignored.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            playerInLift = true;
            returnMenu.suppressMenu = true;
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.tag == "Player") {
            playerInLift = false;
            returnMenu.suppressMenu = false;
        }
    }

}
