/*
 * Brightens a white material as the player comes closer, scaling both colour and alpha by a factor
 * between 1 and 0.01.
 */
using UnityEngine;

public class satanicSymbol : MonoBehaviour {

	private Material myMaterial;
	private Renderer myRend;

	public float minDistance;
	public float maxDistance;

	private Color emisColor;
	private Color origColor;

	private Transform playerTrans;




	// Use this for initialization
	void Start () {

		myRend = this.gameObject.GetComponent<Renderer>();
		myMaterial = myRend.material;
		
		myRend.material = myMaterial;

		origColor = Color.white;
				
		emisColor = origColor;
		
		playerTrans = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {

		float distanceToPlayer = Vector3.Distance(transform.position, playerTrans.position);

		// Mathf.Lerp clamps its fraction, so any distance under minDistance gives 1 and any beyond
		// maxDistance gives 0.01. Example: min 2, max 12 and distance 7 give 0.505.
		float lerpVal = Mathf.Lerp (1, 0.01f, (distanceToPlayer - minDistance) / (maxDistance - minDistance));

		emisColor = origColor * lerpVal;

		emisColor.a = lerpVal;

		myMaterial.SetColor ("_Color", emisColor);
	}

}
