/*
 * Runs the active game. It spawns obstacles, coins and power-ups on timers ahead of the player and
 * appends road segments as the player advances. At game end it shows an interstitial ad. Other
 * scripts reach it through Static, which is set in OnEnable. Segments are added when
 * PlayerController raises CreateNewWay and also when the player has moved more than 99 units since
 * the last one. ON_GAME_Start starts the spawn timers, and OnDisable cancels them.
 */
using UnityEngine;
using System;

public class GameController : MonoBehaviour
{
    public delegate void GAMESTATE();
    public static event GAMESTATE onGameStateChange;
    public static GameController Static;
    public GameObject[] obscales;
    public GameObject[] Powerups;
    /// <summary>
    /// Multiplier for the next segment's position; it starts at 1, so the first added segment sits
    /// at NewWayDistance.
    /// </summary>
    int NewWayCount = 1;
    public GameObject[] coins;
	public GameObject playerObj;
    public Transform playerTrans;
    public float lastPlayerPos;
    public float NewWayDistance;
    public GameObject[] NewWay;
    public bool isGamePaused;
    public int CoinMultipler;
    //for admob
    GameObject gameObject_Admob;
    admob_script admobScript;
    /// <summary>
    /// Counts obstacle spawns; each obstacle is placed at z = index * 70, so the third spawn (index
    /// 2) lands at z 140.
    /// </summary>
    public int index = 0;
    public static event EventHandler ShowADD;
    public Texture[] containerTextures;
    void OnEnable()
    {
        Static = this;
        ButtonScript.buttonEvent += ButtonEvents;
        PlayerController.CreateNewWay += CreateNewWay;
        // Reread from PlayerPrefs on each enable.
        CoinMultipler = PlayerPrefs.GetInt("2XMultiplier", 0);
    }

    void OnDisable()
    {
        CancelInvoke();
        ButtonScript.buttonEvent -= ButtonEvents;
        PlayerController.CreateNewWay -= CreateNewWay;
    }
    public void ON_GAME_Start()
    {
        // Obstacles and coins spawn every 5 seconds from the start; power-ups spawn first after 10
        // seconds and then every 35.
        InvokeRepeating("GenerateObscales", 0f, 5f);
        InvokeRepeating("PowerupGenerator", 10f, 35f);
    }

    public void ON_GAME_END()
    {
        // for admob
        if (admobScript.LoadIntersitialAd() == 0)
        {
            // Reached only when LoadIntersitialAd returns 0, meaning an ad was already loaded.
            // Otherwise that call starts a load and no ad shows this time.
            admobScript.ShowIntersitialAd();
        }

        admobScript.HideTopBanner();
        admobScript.HideBottomBanner();
    }
    void Start()
    {
        playerTrans = playerObj.transform;
        lastPlayerPos = playerTrans.position.z;
        FrameWorkRequirements();
        // for admob
        gameObject_Admob = GameObject.Find("Main Camera");
        // The ad script is looked up on the object named Main Camera, so Start must have run
        // before ON_GAME_END uses it.
        admobScript = gameObject_Admob.GetComponent<admob_script>();
    }

    void Update()
    {
        // This distance check runs alongside the CreateNewWay event. Example: with the last mark
        // at 0 and the player at 99.5, a segment is added and the mark moves to 99.5.
        if (playerTrans.position.z - lastPlayerPos > 99f)
        {
            CreateNewWay(null, null);
            lastPlayerPos = playerTrans.position.z;
        }
    }

    void PowerupGenerator()
    {
        // The timer keeps firing while the player is dead or the game is paused; only the spawn is
        // skipped.
        if (PlayerController.isPlayerDead || isGamePaused)
            return;
        // Integer Random.Range excludes its maximum, so x is -1 or 0; the power-up spawns 150
        // units ahead of the player.
        Instantiate(Powerups[UnityEngine.Random.Range(0, Powerups.Length)], new Vector3(UnityEngine.Random.Range(-1, 1), 1, playerObj.transform.position.z + 150), Quaternion.identity);
    }
    void GenerateObscales()
    {
        if (PlayerController.isPlayerDead || isGamePaused)
            return;
        Instantiate(obscales[UnityEngine.Random.Range(0, obscales.Length)], new Vector3(0, 0, index*70), Quaternion.identity);
        // Coins go 160 units ahead of the player at height 0.8, whatever the obstacle's position.
        Instantiate(coins[UnityEngine.Random.Range(0, coins.Length)], new Vector3(0, 0.8f, playerObj.transform.position.z + 160), Quaternion.identity);
        index++;
    }

    /// <summary>
    /// The EventHandler-style signature lets it subscribe to PlayerController.CreateNewWay. Both
    /// arguments are ignored, which lets Update pass nulls.
    /// </summary>
    public void CreateNewWay(System.Object obj, System.EventArgs args)
    {
        GameObject newWay = Instantiate(NewWay[UnityEngine.Random.Range(0, NewWay.Length)], new Vector3(0, 0, NewWayDistance * NewWayCount), Quaternion.identity) as GameObject;
        NewWayCount++;
        changeTex(newWay);

        
    }

    void ButtonEvents(string buttonName, ButtonScript.ButtonStates buttonState)
    {
        if (buttonState == ButtonScript.ButtonStates.pressedDown)
        { }
        else if (buttonState == ButtonScript.ButtonStates.pressedUp)
        { }
    }

    void FrameWorkRequirements()
    {
        GameObject obj1 = GameObject.FindGameObjectWithTag("uiCam");
        if (obj1 == null)
        { }
      
    }
    // to set random texture on the cointancers
    void changeTex(GameObject way)
    {
        // Only segments whose name contains "1" get retextured.
        if (!way.name.Contains("1"))
            return;
        Transform[] trans = way.GetComponentsInChildren<Transform>();
        foreach(Transform t in trans)
        {
            if (t.renderer == null)
                continue;

            // Every child with a renderer whose name contains Container gets a random texture from
            // containerTextures.
            if (t.GetComponent<Renderer>().name.Contains("Container"))
            {
                t.renderer.material.mainTexture = containerTextures[UnityEngine.Random.Range(0, containerTextures.Length)];
            }
        }
    }
}
