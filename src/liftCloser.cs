using UnityEngine;

public class liftCloser : MonoBehaviour {

    public liftDoors leftDoor, rightDoor;

    public GameObject liftLight;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Disables its own object after the first entry, so it fires only once until something
    /// re-enables it.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.tag=="Player") {
            leftDoor.triggerDoor = true;
            rightDoor.triggerDoor = true;
            liftLight.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
