/*
 * Continue prompt shown after the player dies. It spends coins to respawn the player on YES and
 * opens the game end screen on NO. When stopCountDown is already set on enable, it runs a
 * countdown by chaining scale tweens, and running out the countdown also opens the game end
 * screen. The cost is 10 times the static ContinueCount, so 100 coins at the default. Button
 * events arrive only while the object is active.
 */
using UnityEngine;

public class GameContinue : MonoBehaviour
{
    public GameObject unSufficentCoinsParent;
    public GameObject hudParent;
    public GameObject gameEndParent;
    public TextMesh totalCoinsInGameText;
    public TextMesh buy_ContinueCost;
    /// <summary>
    /// Static, so it is shared by all instances; the cost is shown and charged as 10 *
    /// ContinueCount.
    /// </summary>
    public static int ContinueCount = 10;
    public static GameContinue Static;
    PlayerController playerScript;
    public bool stopCountDown;
    public Texture[] CountDownTextures;
    public GameObject CountDisplayObject;
    /// <summary>
    /// Index into CountDownTextures; it is reset on enable and advanced once per countdown step.
    /// </summary>
    int CountText;
    void OnEnable()
    {
        CountText = 0;
        // Starts the countdown chain, which only runs if stopCountDown is already true at this
        // point.
        tweenPunch();
        ButtonScript.buttonEvent += ButtonEvents;
    }

    void OnDisable()
    {
        ButtonScript.buttonEvent -= ButtonEvents;
    }
    void Start()
    {
        totalCoinsInGameText.text = "" + TotalCoins.Static.getCoinCount();
        buy_ContinueCost.text = "" + (10 * ContinueCount);
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        if(playerScript == null)
            Debug.Log("unable to find script ");
    }
    void Down_Button_Action_Perfrom(string ButtonName)
    { }

    void UP_Button_Action_Perfrom(string ButtonName)
    {
        switch (ButtonName)
        {
            case "YES":
                {
                    // Affordability is checked against the stored TotalCoins preference, while the
                    // charge goes through TotalCoins.Static. With ContinueCount 10, a balance of
                    // 99 is refused and 100 is accepted.
                    if(PlayerPrefs.GetInt("TotalCoins",0) >= (10*ContinueCount))
                    {
                        Debug.Log("Game ReStarted");
                        TotalCoins.Static.SubtractCoins((10 * ContinueCount));
                        // Clearing the flag makes any pending tween callback return without
                        // advancing the countdown after the respawn.
                        stopCountDown = false;
                        hudParent.SetActive(true);
                        playerScript.RespwanPlayer();
                        this.gameObject.SetActive(false);
                    }
                    else
                    {
                        Debug.Log("Game not ReStarted");
                        unSufficentCoinsParent.SetActive(true);
                        this.gameObject.SetActive(false);
                    }
                }
                break;
            case "NO":
                {
                    gameEndParent.SetActive(true);
                    this.gameObject.SetActive(false);
                    stopCountDown = false;
                }
                break;
        }
    }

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

    /// <summary>
    /// Each call shows texture CountText and scales the display object. The tween's oncomplete
    /// calls this method again, so the chain advances one step per 0.5 second tween. Calls with
    /// CountText 0 to 10 show a texture; at 11 the display is hidden and the game end screen opens.
    /// Setting stopCountDown to false ends the chain.
    /// </summary>
    public void tweenPunch()
    {
        if (stopCountDown)
        {
            if (CountText >= 11)
            {
                CountDisplayObject.renderer.enabled = false;
                gameEndParent.SetActive(true);
                this.gameObject.SetActive(false);
            }
            else
            {
                CountDisplayObject.renderer.material.mainTexture = CountDownTextures[CountText];
                iTween.ScaleTo(CountDisplayObject, iTween.Hash(
            "scale", new Vector3(3, 3, 3),
            "time", 0.5f,
            "easetype", iTween.EaseType.easeOutElastic,
            "oncomplete", "tweenPunch",
            "oncompletetarget", this.gameObject
            ));
            }
            CountText++;
        } 
    }
 }
