/*
 * Cycles this object's main texture through logoTextures, advancing every switchTime seconds and
 * wrapping back to the first.
 */
using UnityEngine;

public class logoAnimate : MonoBehaviour {

    public Texture[] logoTextures;
    public float switchTime = 2.0f;

    float timer;
    Material myMat;
    Renderer myRend;
    int currentTex;

	// Use this for initialization
	void Start () {
        myRend = this.gameObject.GetComponent<Renderer>();
        myMat = myRend.material;
        if(logoTextures.Length > 0)
        {
            myMat.SetTexture("_MainTex", logoTextures[0]);
        }
	}
	
	// Update is called once per frame
	void Update () {
        // With one texture it is set once in Start and never changed; an empty array is skipped.
        if(logoTextures.Length > 1)
        {
            timer += Time.deltaTime;

            if(timer >= switchTime)
            {
                currentTex++;
                if(currentTex == logoTextures.Length)
                {
                    currentTex = 0;
                }
                // Resetting to 0 drops any overshoot past switchTime.
                timer = 0;
                myMat.SetTexture("_MainTex", logoTextures[currentTex]);
            }
        }
	}
}
