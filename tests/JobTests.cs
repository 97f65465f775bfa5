/*
 * Checks the game's behaviour end to end by running console commands through Program.Command and
 * asserting on the printed lines, the saved PlayerPrefs values and which objects are active. The
 * constructor redirects console output into a buffer, clears the dead flag, reloads the scene and
 * discards what loading printed. Do runs its commands, then returns and clears everything printed
 * since its last call. Parallel runs are turned off for the whole assembly because the console,
 * the PlayerPrefs file and the engine state are static and shared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Console.SetOut(output);
        PlayerController.isPlayerDead = false;
        Program.LoadScene();
        // Called with no commands only to empty the buffer of the lines printed while loading.
        Do();
    }

    string[] Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
        string[] lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        output.GetStringBuilder().Clear();
        return lines;
    }

    static bool Active(string name) => GameObject.Find(name) != null;

    [Fact]
    public void ControlSchemeIsSavedAndBackReturnsToPlayerSelection()
    {
        // Expects AcceleratorLayout to save index 1, show Loading and hide the selection, and
        // ButtonsLayout to save index 0.
        Do("click AcceleratorLayout");
        Assert.Equal(1, PlayerPrefs.GetInt("ControlSlectionIndex", -1));
        Assert.True(Active("Loading"));
        Assert.False(Active("ControlesSelection"));
        Do("show ControlesSelection", "click ButtonsLayout");
        Assert.Equal(0, PlayerPrefs.GetInt("ControlSlectionIndex", -1));
        Do("show ControlesSelection", "click Back");
        Assert.True(Active("PlayerSelection"));
        Assert.False(Active("ControlesSelection"));
    }

    [Fact]
    public void ControlesSelectionIgnoresUnknownNamesAndTapsWhileHiddenAndTakesEscapeAsBack()
    {
        PlayerPrefs.SetInt("ControlSlectionIndex", 5);
        Do("click BannerButton");
        Assert.True(Active("ControlesSelection"));
        Do("hide ControlesSelection");
        // A second, active ButtonsLayout at the root gives the click a target while the real
        // button is hidden with its parent; the preset 5 must survive and Loading must stay
        // hidden.
        new GameObject("ButtonsLayout").AddComponent<ButtonScript>();
        Do("click ButtonsLayout");
        Assert.Equal(5, PlayerPrefs.GetInt("ControlSlectionIndex", -1));
        Assert.False(Active("Loading"));
        Do("show ControlesSelection", "key Escape");
        Assert.True(Active("PlayerSelection"));
        Assert.False(Active("ControlesSelection"));
    }

    [Fact]
    public void ContinueWithEnoughCoinsPaysAndRespawnsAndNoEndsTheGame()
    {
        // 150 coins against an expected cost of 100 leaves 50 after YES.
        PlayerPrefs.SetInt("TotalCoins", 150);
        PlayerController.isPlayerDead = true;
        string[] lines = Do("hide HUD", "show GameContinue", "wait 0.1");
        Assert.Contains("Balance text: 150", lines);
        Assert.Contains("Cost text: 100", lines);
        Do("click YES");
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCoins", 0));
        Assert.True(Active("HUD"));
        Assert.False(PlayerController.isPlayerDead);
        Assert.False(Active("GameContinue"));
        Do("show GameContinue", "click NO");
        Assert.True(Active("GameEnd"));
    }

    [Fact]
    public void ContinueWithTooFewCoinsShowsUnSufficentCoinsAndNoCountdownRunsUnlessSet()
    {
        PlayerPrefs.SetInt("TotalCoins", 99);
        PlayerController.isPlayerDead = true;
        // 99 coins is one short of the cost, so YES is expected to leave the coins and the dead
        // flag as they were and to show UnSufficentCoins.
        Do("hide HUD", "show GameContinue", "click YES");
        Assert.Equal(99, PlayerPrefs.GetInt("TotalCoins", 0));
        Assert.True(PlayerController.isPlayerDead);
        Assert.False(Active("HUD"));
        Assert.False(Active("GameContinue"));
        Assert.True(Active("UnSufficentCoins"));
        Program.LoadScene();
        // Build sets stopCountDown, so it is cleared after the reload; six seconds later the game
        // must not have ended and CountDisplay must have no texture.
        Program.objects["GameContinue"].GetComponent<GameContinue>().stopCountDown = false;
        Do("show GameContinue", "wait 6");
        Assert.False(Active("GameEnd"));
        Assert.Null(Program.objects["CountDisplay"].renderer.material.mainTexture);
    }

    [Theory]
    [InlineData("YES")]
    [InlineData("NO")]
    public void CountdownStopsAfterAnAnswer(string answer)
    {
        PlayerPrefs.SetInt("TotalCoins", 100);
        // 100 coins covers exactly one continue; after an answer and a second showing, six seconds
        // must pass without GameEnd.
        Do("show GameContinue", "click " + answer, "hide GameEnd", "show GameContinue", "wait 6");
        Assert.False(Active("GameEnd"));
    }

    [Fact]
    public void CountdownShowsElevenTexturesHalfASecondApartThenEndsTheGame()
    {
        Do("show GameContinue");
        for (int i = 0; i < 11; i++)
        {
            Assert.Equal("Count" + i, GameObject.Find("CountDisplay").renderer.material.mainTexture.name);
            // wait 0.5 runs 32 frames of 1/64 second, so the 11 textures take 5.5 seconds, after
            // which GameEnd is expected.
            Do("wait 0.5");
        }
        Assert.True(Active("GameEnd"));
        Assert.False(Active("GameContinue"));
        Do("hide GameEnd", "show GameContinue");
        Assert.True(Active("GameContinue"));
    }

    [Fact]
    public void TravelLaysRandomSectionsAndTexturesTheContainersOfWay1()
    {
        for (int z = 100; z <= 10000; z += 100)
            Assert.EndsWith(" at (0, 0, " + z + ")", Do("move " + z, "wait 0.01").Single());
        GameObject[] containers = GameObject.all.Where(g => g.name == "Container" && g.activeInHierarchy).ToArray();
        // All three container textures must appear among the Way1 copies, and the Way2 copies must
        // have none.
        Assert.Equal(3, containers.Where(c => c.transform.parent.name == "Way1(Clone)").Select(c => c.renderer.material.mainTexture).Distinct().Count());
        Assert.All(containers.Where(c => c.transform.parent.name == "Way2(Clone)"), c => Assert.Null(c.renderer.material.mainTexture));
    }

    [Fact]
    public void ASectionNeedsMoreThan99UnitsFromWhereTheLastWasLaid()
    {
        // Moves to 99 and to 249 must lay nothing, while 150 lays one section and 250 lays one at
        // z 200.
        Assert.Empty(Do("move 99", "wait 0.1"));
        Assert.Single(Do("move 150", "wait 0.1"));
        Assert.Empty(Do("move 249", "wait 0.1"));
        Assert.EndsWith("at (0, 0, 200)", Do("move 250", "wait 0.1").Single());
    }

    [Fact]
    public void SpawnsObstaclesCoinsAndEveryPowerup()
    {
        string[] lines = Do("send GameController ON_GAME_Start", "wait 46");
        // Expected over 46 seconds: ten obstacles 70 units apart starting from z 0, ten coins at
        // (0, 0.8, 160) and two placements at y 1, z 150.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => "placed Obstacle(Clone) at (0, 0, " + i * 70 + ")"), lines.Where(l => l.Contains("Obstacle")));
        Assert.Equal(10, lines.Count(l => l == "placed Coin(Clone) at (0, 0.8, 160)"));
        Assert.Equal(2, lines.Count(l => l.EndsWith(", 1, 150)")));
        lines = Do(Enumerable.Repeat("send GameController PowerupGenerator", 30).ToArray());
        Assert.Contains(lines, l => l.StartsWith("placed Magnet"));
        Assert.Contains(lines, l => l.StartsWith("placed Shield"));
    }

    [Fact]
    public void NothingIsPlacedWhileDeadOrPausedNorOnceTheControllerIsHidden()
    {
        PlayerController.isPlayerDead = true;
        // Nothing may be placed while the dead flag is set or while the game is paused; once both
        // are cleared, an obstacle at z 0 is expected within 5 seconds.
        Assert.Empty(Do("send GameController ON_GAME_Start", "wait 12"));
        PlayerController.isPlayerDead = false;
        GameController.Static.isGamePaused = true;
        Assert.Empty(Do("wait 40"));
        GameController.Static.isGamePaused = false;
        Assert.Contains("placed Obstacle(Clone) at (0, 0, 0)", Do("wait 5"));
        Assert.Equal(new[] { "hidden GameController" }, Do("hide GameController", "wait 40"));
    }

    [Fact]
    public void AnObjectOutOfViewIsDestroyedFourSecondsLater()
    {
        // move 1 puts the camera ahead of the obstacle at z 0, so the obstacle leaves view; it
        // must survive 3.8 more seconds and be destroyed by 4.0.
        Do("send GameController ON_GAME_Start", "wait 0.1", "move 1", "wait 0.1");
        Assert.DoesNotContain("destroyed Obstacle(Clone)", Do("wait 3.8"));
        Assert.Equal(new[] { "destroyed Obstacle(Clone)" }, Do("wait 0.2"));
    }

    const string Bottom = "banner YOUR_BOTTOM_BANNER_AD_UNIT_ID ", Top = "banner YOUR_TOP_BANNER_AD_UNIT_ID ", Interstitial = "interstitial YOUR_INTERSTITIAL_AD_UNIT_ID ";

    [Fact]
    public void AdsLoadHiddenAtStartAndTheBannerButtonShowsBothBanners()
    {
        // Nothing may be printed in 5 seconds; reloading then shows the load-time order, in which
        // each banner loads and hides and then the interstitial loads.
        string[] lines = Do("wait 5");
        Program.LoadScene();
        Assert.Empty(lines);
        Assert.Equal(new[] { Bottom + "loaded", Bottom + "hidden", Top + "loaded", Top + "hidden", Interstitial + "loaded" }, Do());
        Assert.Equal(new[] { Bottom + "shown", Top + "shown" }, Do("click BannerButton"));
    }

    [Fact]
    public void InterstitialShowsWhenLoadedElseLoadsAndBannersHide()
    {
        string[] shown = { Interstitial + "shown", Bottom + "hidden", Top + "hidden" };
        string[] loaded = { Interstitial + "loaded", Bottom + "hidden", Top + "hidden" };
        // Clicks alternate: a loaded interstitial is shown, otherwise it is loaded, and both
        // banners hide each time; ON_GAME_END continues the same cycle.
        Assert.Equal(shown, Do("click InterstitialButton"));
        Assert.Equal(loaded, Do("click InterstitialButton"));
        Assert.Equal(shown, Do("click InterstitialButton"));
        Assert.Equal(loaded, Do("send GameController ON_GAME_END"));
        Assert.Equal(shown, Do("send GameController ON_GAME_END"));
    }

    [Fact]
    public void DestroyBannersAndIntersitialDestroysAllThree()
    {
        Assert.Equal(new[] { Bottom + "destroyed", Top + "destroyed", Interstitial + "destroyed" }, Do("send Main Camera DestroyBannersAndIntersitial"));
    }
}
