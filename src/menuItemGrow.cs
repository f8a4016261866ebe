/*
 * Animates a gaze-driven menu button. It grows toward initialScale plus highlightIncreaseAmount
 * while looked at and shrinks back when looked away. It freezes its size for six seconds after
 * being triggered, and fades its colour and emission in or out. Start makes it invisible with its
 * collider off; only a completed fade-in or showButton enables the collider, and a fade-out or
 * hide disables it. Other scripts read isTransitioning, isVisible and isInvisible to sequence the
 * menu.
 */
using UnityEngine;

public class menuItemGrow : MonoBehaviour {

    public float highlightIncreaseAmount = 0.5f;
    public float snapTimeTimeMultiplier = 1.0f;
    public float fadeInTime = 2.0f;
    public float fadeOutTime = 2.0f;
    public crucifixDraw crucifixScript;
    Vector3 initialScale;
    bool grow;
    bool growing;
    Vector3 currentScale;
    float timer;
    bool holdSize;
    UnityEngine.EventSystems.EventTrigger myEventTrigger;
    float opacityTimer;
    Renderer myRenderer;
    Material myMaterial;
    bool fadeIn;
    bool fading;
    Color myColour;
    Collider myCollider;

    // Use this for initialization
    void Start () {
        initialScale = this.transform.localScale;
        currentScale = this.transform.localScale;
        myEventTrigger = this.gameObject.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        myRenderer = this.gameObject.GetComponent<Renderer>();
        myMaterial = myRenderer.material;
        myColour = myMaterial.GetColor("_Color");
        myColour.a = 0.0f;
        myMaterial.SetColor("_Color", myColour);
        myCollider = this.gameObject.GetComponent<Collider>();

        if(myCollider != null)
        {
            myCollider.enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	    if(!holdSize)
        {
            if(growing)
            {
                Vector3 newScale = new Vector3();

                if (grow)
                {
                    // The lerp factor comes from crucifixScript.overTime, starting from the scale
                    // captured when looking began; growing stops only once the result equals the
                    // target, which Vector3 equality checks within a small tolerance.
                    newScale = Vector3.Lerp(currentScale, initialScale + Vector3.one * highlightIncreaseAmount, crucifixScript.overTime);
                    if(newScale == initialScale + Vector3.one * highlightIncreaseAmount)
                    {
                        growing = false;
                    }
                }
                else
                {
                    // Shrinking is a fixed step per frame, not per second: 0.01 times
                    // snapTimeTimeMultiplier off each axis, so going from 1.5 back to 1 takes 50
                    // frames with a multiplier of 1.
                    newScale = this.transform.localScale - (Vector3.one / 100f) * snapTimeTimeMultiplier;

                    float initialMagnitude = Vector3.Distance(Vector3.zero, initialScale);
                    float newMagnitude = Vector3.Distance(Vector3.zero, newScale);

                    // Comparing lengths from the origin stops the shrink once the scale is no
                    // larger than the original, then snaps to it exactly.
                    if(newMagnitude - initialMagnitude <= 0)
                    {
                        growing = false;
                        newScale = initialScale;
                        growing = false;
                    }

                }
                this.transform.localScale = newScale;
            }
            
        }
        else
        {
            // While held, the size is frozen and the event trigger stays disabled until 6 seconds
            // have passed.
            timer += Time.deltaTime;

            if(timer >= 6)
            {
                timer = 0;
                holdSize = false;
                myEventTrigger.enabled = true;
            }
        }

        if(fading)
        {
            float fadeTime = fadeOutTime;
            if(fadeIn)
            {
                fadeTime = fadeInTime;
            }

            opacityTimer += Time.deltaTime;
            // Example: fadeInTime 2 and 0.5 s elapsed give alpha 0.25; a fade-out at the same
            // point gives 0.75.
            float newAlpha = opacityTimer / fadeTime;

            if(fadeIn == false)
            {
                newAlpha = 1.0f - newAlpha;
            }
            myColour.a = newAlpha;

            // The last step pins alpha to exactly 1 or 0, so isVisible and isInvisible, which
            // compare exactly, become true.
            if(opacityTimer >= fadeTime)
            {

                if(fadeIn)
                {
                    newAlpha = 1.0f;
                    if(myCollider != null)
                    {
                        myCollider.enabled = true;
                    }
                    
                }
                else
                {
                    newAlpha = 0.0f;
                }

                myColour.a = newAlpha;
                opacityTimer = 0.0f;
                fading = false;
            }

            // The emissive value for global illumination is the colour scaled by the alpha, so it
            // dims as the button fades.
            DynamicGI.SetEmissive(myRenderer, myColour * newAlpha);
            myMaterial.SetColor("_EmissionColor", myColour);
            myMaterial.SetColor("_Color", myColour);
        }
	}

    public void lookingAt()
    {
        grow = true;
        growing = true;
        currentScale = this.transform.localScale;
    }

    public void noLongerLookingAt()
    {
        grow = false;
        growing = true;
        currentScale = this.transform.localScale;
    }

    /// <summary>
    /// Blocks both size changes and the event trigger; Update releases them after 6 seconds.
    /// </summary>
    public void triggered()
    {
        timer = 0;
        holdSize = true;
        myEventTrigger.enabled = false;
    }

    public void fadeInButton()
    {
        // Requests made during a fade are ignored, so a fade runs to its end unless hideButton or
        // showButton cancels it.
        if(!fading)
        {
            fadeIn = true;
            fading = true;
            opacityTimer = 0;
        }
    }

    public void fadeOutButton()
    {
        if(!fading)
        {
            fadeIn = false;
            fading = true;
            opacityTimer = 0;
            // The collider goes off at the start of a fade-out, so the button cannot be triggered
            // while it vanishes.
            if (myCollider != null)
            {
                myCollider.enabled = false;
            }
        }
    }

    public bool isTransitioning
    {
        get { return fading; }
    }

    public bool isVisible
    {
        get { return myColour.a == 1.0f;}
    }

    public bool isInvisible
    {
        get { return myColour.a == 0.0f; }
    }

    public float getAlpha
    {
        get { return myColour.a; }
    }

    //hides the button and stops it from fading
    public void hideButton()
    {
        fading = false;
        opacityTimer = 0;
        fadeIn = false;
        if (myCollider != null)
        {
            myCollider.enabled = false;
        }
        myColour.a = 0.0f;
        DynamicGI.SetEmissive(myRenderer, myColour * 0.0f);
        myMaterial.SetColor("_EmissionColor", myColour);
        myMaterial.SetColor("_Color", myColour);
    }

    //shows the button and stops it from fading
    public void showButton()
    {
        fading = false;
        opacityTimer = 0;
        fadeIn = true;
        if (myCollider != null)
        {
            myCollider.enabled = true;
        }
        myColour.a = 1.0f;
        DynamicGI.SetEmissive(myRenderer, myColour * 1.0f);
        myMaterial.SetColor("_EmissionColor", myColour);
        myMaterial.SetColor("_Color", myColour);
    }
}
