using UnityEngine;

/// <summary>
/// Walks the player forward along its horizontal facing while autoWalk is on and the return menu
/// is not drawn, and jolts the view for a moment when shake is set.
/// </summary>
public class CardboardMove : MonoBehaviour {

    public bool autoWalk;
    public bool menuDraw;
    public bool shake;
    public float walkSpeed = 1.5f;
    public float shakeTime = 0.5f;
    public float shakeAmount = 0.05f;

    CharacterController myController;
    bool shaking;
    float shakeTimer;
    Vector3 shakeStart;

    // Use this for initialization
    void Start() {
        myController = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update() {
        if (shake) {
            if (!shaking) {
                shaking = true;
                shakeTimer = 0.0f;
                shakeStart = transform.position;
            }
            shakeTimer += Time.deltaTime;
            if (shakeTimer >= shakeTime) {
                // Put back where it was; liftMove waits for shake to clear before it moves.
                transform.position = shakeStart;
                shaking = false;
                shake = false;
            }
            else {
                transform.position = shakeStart + new Vector3(Mathf.Sin(shakeTimer * 70f), Mathf.Sin(shakeTimer * 53f), 0) * shakeAmount;
            }
            return;
        }

        // The controller does not move while it is disabled.
        if (autoWalk && !menuDraw) {
            Vector3 facing = transform.forward;
            facing.y = 0;
            myController.Move(facing.normalized * walkSpeed * Time.deltaTime);
        }
    }
}
