using UnityEngine;

/// <summary>
/// Draws the crucifix: overTime is the fraction drawn, rising from 0 to 1 over drawTime and
/// holding at 1. menuItemGrow uses it as the rate a highlighted item grows at.
/// </summary>
public class crucifixDraw : MonoBehaviour {

    public float drawTime = 1.0f;
    public float overTime;

    // Update is called once per frame
    void Update() {
        overTime = Mathf.Clamp01(overTime + Time.deltaTime / drawTime);
    }
}
