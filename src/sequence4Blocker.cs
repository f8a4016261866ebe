using UnityEngine;

public class sequence4Blocker : MonoBehaviour {
	
	/// <summary>
	/// Start runs once, so re-enabling this object later leaves it active.
	/// </summary>
	void Start () {
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
