/*
 * Scales a value by the player's distance: the bloom threshold of both eye cameras when both bloom
 * scripts are set, otherwise this object's Light intensity.
 */
using UnityEngine;

public class lightFade : MonoBehaviour {
    
    Transform playerTrans;
    Light myLight;
    public float minimumDistance;
    public float maximumDistance;
    public float minimumIntensity;
    public float maximumIntensity;
    public UnityStandardAssets.ImageEffects.BloomOptimized bloomScriptLeftEye;
    public UnityStandardAssets.ImageEffects.BloomOptimized bloomScriptRightEye;

	// Use this for initialization
	void Start () {
        playerTrans = GameObject.FindGameObjectWithTag("Player").transform;
        myLight = this.GetComponent<Light>();
	}
	
	// Update is called once per frame
	void Update () {

        float distToPlayer = Vector3.Distance(playerTrans.position, this.transform.position);
        // Maps distance linearly onto 0..1 after the clamp below: minimumDistance 2,
        // maximumDistance 6 and distance 4 give 0.5, so the output lands halfway between
        // minimumIntensity and maximumIntensity.
        float intensityPercentage = (distToPlayer - minimumDistance) / (maximumDistance - minimumDistance);

        intensityPercentage = Mathf.Clamp01(intensityPercentage);

        if (bloomScriptLeftEye != null && bloomScriptRightEye != null)
        {
            // Bloom is updated only within half a unit past maximumDistance, so farther away the
            // last threshold set stays.
            if (distToPlayer < maximumDistance + 0.5f)
            {
                bloomScriptLeftEye.threshold = minimumIntensity + intensityPercentage * (maximumIntensity - minimumIntensity);
                bloomScriptRightEye.threshold = minimumIntensity + intensityPercentage * (maximumIntensity - minimumIntensity);
            }

        }
        else
        {
            myLight.intensity = minimumIntensity + intensityPercentage * (maximumIntensity - minimumIntensity);
        }
	}
}
