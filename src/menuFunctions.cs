/*
 * Menu button handlers that pass the matching start screen state to
 * generalScript.setStartScreenState, plus a quit that acts only outside the editor.
 */
using UnityEngine;

public class menuFunctions : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void startGame()
    {
        generalScript.setStartScreenState(generalScript.startScreenStates.startGameTrigger);
    }

    public void quitGame()
    {
        // Application.Quit has no effect in the editor, so the call is skipped there.
        if(!Application.isEditor)
        {
            Application.Quit();
        }
    }

    public void showCredits()
    {
        generalScript.setStartScreenState(generalScript.startScreenStates.startCredits);
    }

    public void returnFromCredits()
    {
        generalScript.setStartScreenState(generalScript.startScreenStates.returnFromCredits);
    }

    public void returnToGame()
    {
        generalScript.setStartScreenState(generalScript.startScreenStates.returnToGame);
    }
}
