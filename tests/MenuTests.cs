/*
 * Drives the main menu scene through the test host. Each test loads "Main", runs one frame so the
 * menu's start-up logic has run, then calls the controller's handlers directly and checks panel
 * visibility, PlayerPrefs keys and the recorded ad calls. Open stores the controller in the shared
 * menu field, so it must run before Level or any assertion that reads menu. Some handlers only
 * queue a scene load or a UI refresh, which takes effect on the next Host.Frame. Static values
 * such as MainMenuController.isBack, set before Open, are what the menu sees when it starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Null until Open runs, so Level and every assertion on menu depend on Open having been called
    /// first.
    /// </summary>
    MainMenuController menu;

    /// <summary>
    /// Registers the scene builders, loads Main and runs one frame before looking the controller
    /// up, so start-up work is already done when the test inspects it.
    /// </summary>
    MainMenuController Open()
    {
        Scenes.Register();
        Host.LoadScene("Main");
        Host.Frame();
        return menu = Object.FindObjectOfType<MainMenuController>();
    }

    /// <summary>
    /// Reads each object's own activeSelf flag and ignores its parents, so an expected array such
    /// as { true, false } lines up position by position with the arguments.
    /// </summary>
    static bool[] Active(params GameObject[] objects) => objects.Select(o => o.activeSelf).ToArray();

    /// <summary>
    /// First throws when no unlocked-level button has this name, so a missing button fails the test
    /// instead of passing null on.
    /// </summary>
    Button Level(string name) => menu.UnLockLevels.Select(g => g.GetComponent<Button>()).First(b => b.name == name);

    [Fact]
    public void MenuOpens()
    {
        // With 70 coins stored and nothing else, the first open is expected to set LevelOpen and
        // the keys "0" and "1" to 1, show only the main panel and the first of six level buttons,
        // and display the coins as "$70".
        PlayerPrefs.SetInt("Coins", 70);
        Open();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelOpen"));
        Assert.Equal(1, PlayerPrefs.GetInt("0"));
        Assert.Equal(1, PlayerPrefs.GetInt("1"));
        Assert.Equal(new[] { true, false, false, false, false }, Active(menu.MainMenuPanal, menu.ModeSelection, menu.ExitPanal, menu.Loading, menu.Vehicle_Panal));
        Assert.Equal(new[] { true, false, false, false, false, false }, Active(menu.UnLockLevels));
        Assert.Equal(new[] { false, true, true, true, true, true }, Active(menu.LockLevels));
        Assert.DoesNotContain(true, Active(menu.Vehicles).Concat(Active(menu.GetComponent<ModeController>().Modes)));
        Assert.All(menu.ModeSprits, m => Assert.False(m.GetComponent<Button>().interactable));
        // The ad calls are compared in exact order: both interstitials are loaded before the
        // top-left banner is created and shown.
        Assert.Equal(new[] { "load interstitial-gameplay-end", "load interstitial-exit", "init banner TOP_LEFT", "show banner" }, MoPubAds.calls);
        Assert.Equal("$70", menu.Cruncey.text);
        // Vehicle 0 counts as owned from the start, so only Select is shown.
        Assert.Equal(new[] { false, false, true }, Active(menu.Locked.gameObject, menu.Buy.gameObject, menu.Select.gameObject));
    }

    [Fact]
    public void LevelOpenAboveSevenIsLoweredToSixAndABackVisitShowsTheEndAd()
    {
        // A stored LevelOpen of 8 is expected to come back as 6, which unlocks all six level
        // buttons. isBack, set before the menu starts, makes it show the gameplay-end
        // interstitial.
        PlayerPrefs.SetInt("LevelOpen", 8);
        MainMenuController.isBack = true;
        Open();
        Assert.Equal(6, PlayerPrefs.GetInt("LevelOpen"));
        Assert.DoesNotContain(false, Active(menu.UnLockLevels));
        Assert.Contains("show interstitial-gameplay-end", MoPubAds.calls);
    }

    [Fact]
    public void PlayAndModes()
    {
        Open();
        var modes = menu.GetComponent<ModeController>();
        // Play moves the game state to level selection and swaps the main panel for mode
        // selection. Choosing mode 1 shows Modes[1] and hides the selection panel, and going back
        // resets mode to -1.
        menu.OnPlayButtonPress();
        Assert.Equal(GlobalGameHandler.GameState.GameOnLevelSelection, GlobalGameHandler.gameState);
        Assert.Equal(new[] { false, true }, Active(menu.MainMenuPanal, menu.ModeSelection));
        modes.SelectModeNo(1);
        Assert.Equal(new[] { false, true, false }, Active(modes.Modes[0], modes.Modes[1], menu.ModeSelection));
        modes.BackToModeSelection();
        Assert.Equal(-1, modes.mode);
        Assert.Equal(new[] { false, false, true }, Active(modes.Modes[0], modes.Modes[1], menu.ModeSelection));
        // Back from mode selection returns to the main panel, and the exit interstitial must be
        // the last ad call.
        menu.OnBackButtonPress();
        Assert.Equal(new[] { true, false }, Active(menu.MainMenuPanal, menu.ModeSelection));
        Assert.Equal("show interstitial-exit", MoPubAds.calls.Last());
    }

    [Fact]
    public void LevelSelectLoadsTheMission()
    {
        Open();
        menu.OnPlayButtonPress();
        // Button "1" gives LevelNo 0, so level numbers are zero-based while button names start at
        // 1.
        menu.LevelSelectButtonPress(Level("1"));
        Assert.Equal(0, GlobalGameHandler.LevelNo);
        Assert.True(menu.Loading.activeSelf && MainMenuController.isBack);
        // The mission load is queued by the handler and happens on the next frame.
        Host.Frame();
        Assert.Equal("Mission", Application.loadedLevelName);
        Assert.NotNull(Object.FindObjectOfType<GamPlayController>());
    }

    [Fact]
    public void ALockedLevelChangesNothing()
    {
        Open();
        menu.OnPlayButtonPress();
        // With LevelOpen at 1, button "3" is locked: it sets no level number, loading panel or
        // isBack flag, and the scene stays Main.
        menu.LevelSelectButtonPress(Level("3"));
        Host.Frame();
        Assert.Equal(0, GlobalGameHandler.LevelNo);
        Assert.False(menu.Loading.activeSelf || MainMenuController.isBack);
        Assert.Equal("Main", Application.loadedLevelName);
        // Raising LevelOpen to 2 afterwards makes the same button work and give LevelNo 2, so the
        // lock is checked against PlayerPrefs when the button is pressed, not when the menu opens.
        PlayerPrefs.SetInt("LevelOpen", 2);
        menu.LevelSelectButtonPress(Level("3"));
        Assert.Equal(2, GlobalGameHandler.LevelNo);
    }

    [Fact]
    public void VehicleShopStepsAndBuys()
    {
        PlayerPrefs.SetInt("Coins", 600);
        Open();
        // PlayerNo(2) stores the player number and opens the vehicle panel. The later PlayerNo(7)
        // leaves it at 2.
        menu.PlayerNo(2);
        Assert.Equal(2, GlobalGameHandler.playerNo);
        Assert.Equal(new[] { false, true }, Active(menu.MainMenuPanal, menu.Vehicle_Panal));
        // Two +1 steps from index 0 reach vehicle 2, priced "$500". The lock and buy buttons only
        // update after a frame.
        menu.VehicleControl(1);
        menu.VehicleControl(1);
        Assert.Equal(2, MainMenuController.Vehicle_Index);
        Assert.Equal(new[] { false, false, true, false }, Active(menu.Vehicles));
        Assert.Equal("$500", menu.price.text);
        Host.Frame();
        Assert.Equal(new[] { true, true, false }, Active(menu.Locked.gameObject, menu.Buy.gameObject, menu.Select.gameObject));
        // Buying with 600 coins leaves 100, and after a frame vehicle 2 shows Select like an owned
        // vehicle.
        menu.PurchaseVehicle();
        Host.Frame();
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(new[] { false, false, true }, Active(menu.Locked.gameObject, menu.Buy.gameObject, menu.Select.gameObject));
        // Stepping -1 from vehicle 2 shows only vehicle 1.
        menu.VehicleControl(-1);
        Assert.Equal(new[] { false, true, false, false }, Active(menu.Vehicles));
        menu.PlayerNo(7);
        Assert.Equal(2, GlobalGameHandler.playerNo);
        menu.onBackPress();
        Assert.Equal(new[] { true, false }, Active(menu.MainMenuPanal, menu.Vehicle_Panal));
    }

    [Fact]
    public void PurchaseWithTooFewCoinsChangesNothing()
    {
        // 400 coins is below vehicle 2's 500 price, so the purchase must leave the coins, the
        // ownership key "2" and the Buy button unchanged.
        PlayerPrefs.SetInt("Coins", 400);
        Open();
        menu.VehicleControl(2);
        menu.PurchaseVehicle();
        Host.Frame();
        Assert.Equal(400, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("2"));
        Assert.True(menu.Buy.gameObject.activeSelf);
    }

    [Fact]
    public void EnvironmentChoiceLoadsSceneOne()
    {
        Open();
        // Environment 1 is stored and the loading panel shows, and the next frame loads build
        // index 1.
        menu.EnviornmentNo(1);
        Assert.Equal(1, GlobalGameHandler.envSelection);
        Assert.True(menu.Loading.activeSelf);
        Host.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Reopening the menu and choosing 5 is expected to store 2.
        menu = Open();
        menu.EnviornmentNo(5);
        Assert.Equal(2, GlobalGameHandler.envSelection);
    }

    [Theory]
    [InlineData(0, "day")]
    [InlineData(1, "night")]
    [InlineData(2, "ruin")]
    public void EnvironmentPutsItsTexturesOnTheMaterials(int selection, string kind)
    {
        GlobalGameHandler.envSelection = selection;
        var env = Make<EnviornmentChange>("Environment");
        // Textures are named by set and slot, such as "night0" and "night1", so the assertion
        // shows both which set each material got and that slot i went to material i.
        Texture[] Set(string n) => new[] { new Texture { name = n + 0 }, new Texture { name = n + 1 } };
        env.materials = new[] { new Material(), new Material() };
        env.day_Texture = Set("day");
        env.night_Texture = Set("night");
        env.destruction_Texture = Set("ruin");
        Host.Frame();
        Assert.Equal(new[] { kind + 0, kind + 1 }, env.materials.Select(m => m.mainTexture.name));
    }

    [Fact]
    public void EscapeAsksToExit()
    {
        Open();
        // Escape is pressed on two separate frames. Afterwards the exit panel must be up and
        // exactly one exit interstitial recorded.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(new[] { true, false }, Active(menu.ExitPanal, menu.MainMenuPanal));
        Assert.Single(MoPubAds.calls, "show interstitial-exit");
        // No closes the exit panel, keeps the main-menu state and does not quit. Only Yes requests
        // a quit.
        menu.OnExitNoButtonPress();
        Assert.Equal(new[] { false, true }, Active(menu.ExitPanal, menu.MainMenuPanal));
        Assert.Equal(GlobalGameHandler.GameState.GameOnMainMenu, GlobalGameHandler.gameState);
        Assert.False(Host.QuitRequested);
        menu.OnExitYesButtonPress();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void LinksAndFeedback()
    {
        Open();
        // Feedback and more-apps must open their store URLs in this order.
        menu.OnFeedbackButtonPress();
        menu.OnMoreAppsButtonPress();
        Assert.Equal(new[] { "market://details?id=" + AdNetworkID_Android.PACKAGE_NAME, "market://search?q=games" }, Host.OpenedUrls);
        // The feedback mail is recorded as one Android call whose arguments are the subject,
        // package, version and address, joined by ", ".
        AdNetworkID_Android.SendFeedbackMail();
        Assert.Equal("com.oas.emailcompose.EmailActivity.sendEmail(" + string.Join(", ", AdNetworkID_Android.EMAIL_SUBJECT,
            AdNetworkID_Android.PACKAGE_NAME, AdNetworkID_Android.EMAIL_VERSION, AdNetworkID_Android.EMAIL_ID) + ")", Host.AndroidCalls.Last());
    }
}
