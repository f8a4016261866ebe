/*
 * Fades this object's material alpha in or out over changeTime seconds whenever lightUp changes,
 * starting fully transparent.
 */
using UnityEngine;

public class lightUpCross : MonoBehaviour {

    public float changeTime = 2.0f;
    public bool lightUp;

    Renderer myRenderer;
    Material myMaterial;
    float timer;
    bool doChange;
    bool previousLit;
    Color newColor;

	// Use this for initialization
	void Start () {
        myRenderer = this.gameObject.GetComponent<Renderer>();
        myMaterial = myRenderer.material;
        newColor = myMaterial.GetColor("_Color");
        newColor.a = 0.0f;
        myMaterial.SetColor("_Color", newColor);
	}
	
	// Update is called once per frame
	void Update () {
	    if(doChange)
        {
            timer += Time.deltaTime;

            if(timer >= changeTime)
            {
                timer = changeTime;
            }

            if(lightUp)
            {
                // Example: changeTime 2 and 0.5 s elapsed give alpha 0.25; doChange stays set, so
                // the clamped final alpha is rewritten each frame.
                newColor.a = timer / changeTime;
            }
            else
            {
                newColor.a = 1.0f - (timer / changeTime);
            }

            myMaterial.SetColor("_Color", newColor);

            
        }

        // A change is picked up after the fade step, so the new fade begins next frame, and a
        // reversal mid-fade restarts from the new fade's start value.
        if(lightUp != previousLit)
        {
            doChange = true;
            previousLit = lightUp;
            timer = 0;
        }
	}
}
