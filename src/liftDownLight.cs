/*
 * Switches this object's material between a lit colour and its original colours whenever the
 * public lit flag changes, and updates the emissive value used by realtime global illumination to
 * match.
 */
using UnityEngine;

public class liftDownLight : MonoBehaviour {

    public Color litUpColour;
    Renderer myRenderer;
    Material myMaterial;
    Material unLitMaterial;
    public bool lit;
    bool previousLit;

	// Use this for initialization
	void Start () {
        myRenderer = this.gameObject.GetComponent<Renderer>();
        myMaterial = myRenderer.material;
        // A copy made before any change keeps the original colour and emission, which are restored
        // when lit goes false.
        unLitMaterial = new Material(myMaterial);
    }
	
	// Update is called once per frame
	void Update () {
	    // Work happens only on a change; previousLit starts false, so lit already true at start
	    // applies the lit colour on the first frame.
	    if(previousLit != lit)
        {
            previousLit = lit;
            if(lit)
            {
                myMaterial.SetColor("_EmissionColor", litUpColour);
                myMaterial.SetColor("_Color", litUpColour);
                DynamicGI.SetEmissive(myRenderer, litUpColour);
            }
            else
            {
                DynamicGI.SetEmissive(myRenderer, unLitMaterial.GetColor("_EmissionColor"));
                myMaterial.SetColor("_EmissionColor", unLitMaterial.GetColor("_EmissionColor"));
                myMaterial.SetColor("_Color", unLitMaterial.GetColor("_Color"));
            }
        }
	}
}
