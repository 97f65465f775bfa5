/*
 * Menu screen where the player picks a control scheme. While it is enabled it listens for button
 * events. It stores the chosen scheme as an index in PlayerPrefs and then hands over to the
 * loading screen. Back or Escape returns to player selection. Only button releases do anything;
 * presses go to an empty handler.
 */
using UnityEngine;

public class ControlesSelection : MonoBehaviour 
{
    public GameObject loadingParent;
    public GameObject playerSelectionParent;
	void Start () 
    {
	
	}
    void OnEnable()
    {
        // The subscription lasts only while this screen is active, so it ignores buttons meant for
        // other screens. OnDisable removes it again so the handler is not registered twice after
        // re-enabling.
        ButtonScript.buttonEvent += ButtonEvents;
    }

    void OnDisable()
    {
        ButtonScript.buttonEvent -= ButtonEvents;
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Escape, which is also the Android back key in Unity, returns to the player selection
        // screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            playerSelectionParent.SetActive(true);
            this.gameObject.SetActive(false);
        }
	}

    void Down_Button_Action_Perfrom(string ButtonName)
    { }

    void UP_Button_Action_Perfrom(string ButtonName)
    {

        switch (ButtonName)
        {
            case "ButtonsLayout":
                {
                    // Index 0 selects the buttons layout and 1 the accelerator layout; the index
                    // is written before the loading screen is shown.
                    PlayerPrefs.SetInt("ControlSlectionIndex", 0);
                    Debug.Log("buttolay out" + PlayerPrefs.GetInt("ControlSlectionIndex", 0));
                    loadingParent.SetActive(true);
                    this.gameObject.SetActive(false);
                }
                break;
            case "AcceleratorLayout":
                {
                    PlayerPrefs.SetInt("ControlSlectionIndex", 1);
                    Debug.Log("buttolay out" + PlayerPrefs.GetInt("ControlSlectionIndex", 1));
                    loadingParent.SetActive(true);
                    this.gameObject.SetActive(false);
                }
                break;
            case "Back":
                {
                    playerSelectionParent.SetActive(true);
                    this.gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Dispatches by button state: pressedDown goes to the empty down handler and pressedUp to the
    /// handler that acts on the name. Other states are ignored.
    /// </summary>
    void ButtonEvents(string buttonName, ButtonScript.ButtonStates buttonState)
    {
        switch (buttonState)
        {
            
            case ButtonScript.ButtonStates.pressedDown:
                {
                    Down_Button_Action_Perfrom(buttonName);
                    break;
                }
            case ButtonScript.ButtonStates.pressedUp:
                {
                    UP_Button_Action_Perfrom(buttonName);
                    break;
                }
            default:
                break;
        }
    }
}
