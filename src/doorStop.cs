using UnityEngine;

/// <summary>
/// Stops the walking player in front of a morgue door; the door turns walking back on once it has
/// opened. Its collider goes off, so it fires once.
/// </summary>
public class doorStop : MonoBehaviour {

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            other.GetComponent<CardboardMove>().autoWalk = false;
            GetComponent<Collider>().enabled = false;
        }
    }
}
