using UnityEngine;

/// <summary>
/// While flickerLights is on the light goes off and on every flickerInterval seconds; otherwise it
/// stays on.
/// </summary>
public class flickeringLight : MonoBehaviour {

    public bool flickerLights;
    public float flickerInterval = 0.1f;
    Light myLight;
    float timer;

    // Use this for initialization
    void Start() {
        myLight = GetComponent<Light>();
    }

    // Update is called once per frame
    void Update() {
        if (flickerLights) {
            timer += Time.deltaTime;
            if (timer >= flickerInterval) {
                timer = 0.0f;
                myLight.enabled = !myLight.enabled;
            }
        }
        else {
            myLight.enabled = true;
        }
    }
}
