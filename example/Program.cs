/*
 * Builds a small test scene for the game's scripts and drives it with text commands read from
 * standard input, one per line, until input ends. LoadScene hands Build to Engine.Load and then
 * runs one frame. Build makes every object through Make, which records it in objects by name, and
 * wires the controllers' fields to prefabs, parents and textures, leaving the menus inactive.
 * Command then clicks, presses a key, waits, moves the player and camera, shows or hides an
 * object, or sends a message. An error in a command prints its message and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Maps each name given to Make to the last object made with it; the two Container objects
    /// share one name, so only the second is kept here.
    /// </summary>
    public static Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    public static void Main()
    {
        LoadScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line.Trim());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    public static void LoadScene()
    {
        Engine.Load(Build);
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // The verb is the text before the first space and name is everything after it, trimmed, so
        // names may hold spaces; an empty line gives the verb "" and ends at default.
        string verb = line.Split(' ')[0];
        string name = line.Substring(verb.Length).Trim();
        switch (verb)
        {
            case "click":
                // Find sees only objects active in the hierarchy, so a button under a hidden
                // parent cannot be clicked, while show and hide go through objects and reach
                // inactive ones too.
                Engine.Frame(null, GameObject.Find(name) ?? throw new ArgumentException("no active object " + name));
                break;
            case "key":
                Engine.Frame(Enum.Parse<KeyCode>(name));
                break;
            case "wait":
                Engine.Run(float.Parse(name, CultureInfo.InvariantCulture));
                break;
            case "move":
                float z = float.Parse(name, CultureInfo.InvariantCulture);
                objects["Player"].transform.position.z = z;
                objects["Main Camera"].transform.position.z = z;
                break;
            case "show":
            case "hide":
                objects[name].SetActive(verb == "show");
                break;
            case "send":
                // Splits at the last space, so "Main Camera DestroyBannersAndIntersitial" sends
                // DestroyBannersAndIntersitial to Main Camera; with no space LastIndexOf gives -1,
                // Substring throws, and Main prints the message.
                objects[name.Substring(0, name.LastIndexOf(' '))].SendMessage(name.Substring(name.LastIndexOf(' ') + 1));
                break;
            default:
                throw new ArgumentException("unknown command " + verb);
        }
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        objects[name] = made;
        return made;
    }

    static GameObject Prefab(string name, bool destroyer = true)
    {
        GameObject prefab = Make(name);
        // With inScene false the prefab itself stays out of the hierarchy, so only the copies made
        // from it are found and updated.
        prefab.inScene = false;
        if (destroyer)
        {
            prefab.AddComponent<Renderer>();
            prefab.AddComponent<Destroyer>();
        }
        return prefab;
    }

    static GameObject Button(string name, GameObject parent = null)
    {
        GameObject button = Make(name, parent);
        button.AddComponent<ButtonScript>();
        return button;
    }

    static Texture[] Textures(string name, int count)
    {
        // For example, Textures("Count", 11) gives textures named Count0 to Count10.
        return Enumerable.Range(0, count).Select(i => new Texture(name + i)).ToArray();
    }

    static void Build()
    {
        // Cleared so that objects from an earlier load can no longer be reached by name.
        objects.Clear();
        GameObject camera = Make("Main Camera", null, true, "MainCamera");
        camera.AddComponent<admob_script>();
        camera.AddComponent<TotalCoins>();
        Make("Player", null, true, "Player").AddComponent<PlayerController>();

        GameController controller = Make("GameController").AddComponent<GameController>();
        controller.playerObj = objects["Player"];
        controller.NewWayDistance = 100;
        controller.NewWay = new[] { Prefab("Way1", false), Prefab("Way2", false) };
        foreach (GameObject way in controller.NewWay)
            Make("Container", way).AddComponent<Renderer>();
        Make("Rail", controller.NewWay[0]);
        controller.obscales = new[] { Prefab("Obstacle") };
        controller.coins = new[] { Prefab("Coin") };
        controller.Powerups = new[] { Prefab("Magnet"), Prefab("Shield") };
        controller.containerTextures = Textures("Container", 3);

        ControlesSelection selection = Make("ControlesSelection").AddComponent<ControlesSelection>();
        selection.playerSelectionParent = Make("PlayerSelection", null, false);
        selection.loadingParent = Make("Loading", null, false);
        foreach (string name in new[] { "ButtonsLayout", "AcceleratorLayout", "Back" })
            Button(name, selection.gameObject);

        GameContinue gameContinue = Make("GameContinue", null, false).AddComponent<GameContinue>();
        gameContinue.stopCountDown = true;
        gameContinue.hudParent = Make("HUD");
        gameContinue.gameEndParent = Make("GameEnd", null, false);
        gameContinue.unSufficentCoinsParent = Make("UnSufficentCoins", null, false);
        gameContinue.totalCoinsInGameText = Make("Balance", gameContinue.gameObject).AddComponent<TextMesh>();
        gameContinue.buy_ContinueCost = Make("Cost", gameContinue.gameObject).AddComponent<TextMesh>();
        Button("YES", gameContinue.gameObject);
        Button("NO", gameContinue.gameObject);
        gameContinue.CountDisplayObject = Make("CountDisplay", gameContinue.gameObject);
        gameContinue.CountDisplayObject.AddComponent<Renderer>();
        gameContinue.CountDownTextures = Textures("Count", 11);

        Button("BannerButton").AddComponent<admob_banner_handler>();
        Button("InterstitialButton").AddComponent<admob_intersitial_handler>();
    }
}
