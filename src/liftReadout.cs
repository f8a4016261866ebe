/*
 * Shows one of readoutTextures as both main texture and emission map, picked from
 * imageRangeNormalized, which liftMove sets to the lift's height between floors.
 */
using UnityEngine;

public class liftReadout : MonoBehaviour {

    public Texture[] readoutTextures;
    public int imageToUse;
    int currentImage;
    Material myMat;
    Renderer myRend;

    public float imageRangeNormalized;

	// Use this for initialization
	void Start () {
        currentImage = imageToUse;
        myRend = this.GetComponent<Renderer>();
        myMat = myRend.material;
        myMat.SetTexture("_MainTex", readoutTextures[currentImage]);
        myMat.SetTexture("_EmissionMap", readoutTextures[currentImage]);
	}
	
	// Update is called once per frame
	void Update () {
        // The texture is swapped before imageToUse is recomputed below, so a new value shows up
        // one frame later.
        if(currentImage != imageToUse)
        {
            currentImage = imageToUse;
            myMat.SetTexture("_MainTex", readoutTextures[currentImage]);
            myMat.SetTexture("_EmissionMap", readoutTextures[currentImage]);
        }
        // Truncation picks the index: with 5 textures, 0.6 gives (int)2.4 = 2, and the last
        // texture appears only at exactly 1.
        imageToUse = (int)((readoutTextures.Length - 1) * imageRangeNormalized);
	}
    
    public void resetScript()
    {
        currentImage = 0;
        imageToUse = 0;
        myMat.SetTexture("_MainTex", readoutTextures[currentImage]);
        myMat.SetTexture("_EmissionMap", readoutTextures[currentImage]);
    }
}
