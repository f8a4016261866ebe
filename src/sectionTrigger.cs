/*
 * When the player enters this trigger, it applies each section switch through
 * generalScript.enableSection, sets each listed object active or inactive, and then deactivates
 * its own GameObject.
 */
using UnityEngine;

public class sectionTrigger : MonoBehaviour {

	public sectionEnableDisable[] sectionDetails;
	public gameObjectEnableDisable[] gameObjectDetails;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void resetScript()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			foreach(sectionEnableDisable i in sectionDetails)
			{
				generalScript.enableSection(i.sectionID, i.enable);	
			}

			foreach(gameObjectEnableDisable i in gameObjectDetails)
			{
				i.gameObjectToChange.SetActive(i.enable);
			}
			// Deactivating itself means the trigger fires only once, until something reactivates
			// it.
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Serializable so these entries can be filled in the Inspector.
	/// </summary>
	[System.Serializable]
	public class sectionEnableDisable 
	{
		public int sectionID;
		public bool enable;
	}

	[System.Serializable]
	public class gameObjectEnableDisable 
	{
		public GameObject gameObjectToChange;
		public bool enable;
	}

}
