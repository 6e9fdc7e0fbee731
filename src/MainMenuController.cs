/*
 * Runs the main menu. It toggles the menu, mode selection, vehicle and exit panels, and locks or
 * unlocks level buttons from the LevelOpen preference. It handles vehicle browsing and buying
 * against the Coins preference, and shows MoPub ads. Awake sanitises saved progress and loads ads
 * before Start builds the panels. Choosing a level stores it in GlobalGameHandler.LevelNo and
 * loads the Mission scene, setting static flags that the next Start reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    /// <summary>
    /// Static so it survives the scene load; SelectLevel sets it, and Start then shows the
    /// end-of-game interstitial when the menu scene loads again.
    /// </summary>
    public static bool isBack=false;
    public GameObject MainMenuPanal;
    public GameObject ModeSelection;
    public GameObject ExitPanal;
    public GameObject Loading;
    public GameObject Next;
    public GameObject Prev;
    public GameObject Vehicle_Panal;
    public GameObject[] UnLockLevels;
    public GameObject[] LockLevels;
    public GameObject[] ModeSprits;
    public GameObject[] Vehicles;
    public static bool isExit;
    private int SelectLevelNo;
    private bool exitAds;

    //Vehicles Section
    public static int Vehicle_Index;
    public Button[] unlockPlayers;
    public GameObject[] Trackes;
    public int[] VehiclePrice;
    public Text Cruncey;
    public Text CarName;
    public Image Locked;
    public Button Buy;
    public Button Select;
    public Text price;

    //rotate
    private Vector3 InitalRotation;

    void Start()
    {
        Debug.Log(PlayerPrefs.GetInt("UnlockPlayer"));
        exitAds = false;
        Loading.SetActive(false);
        MainMenuPanal.SetActive(true);
        Vehicle_Panal.SetActive(false);
        ModeSelection.SetActive(false);
        ExitPanal.SetActive(false);



        GlobalGameHandler.gameState = GlobalGameHandler.GameState.GameOnMainMenu;

        LevelControl();



        foreach (GameObject o in Vehicles)
        {
            o.SetActive(false);
        }

        if (isBack)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }

        MoPubAds.showBanner();
    }

    IEnumerator priceCorutine()
    {
        Debug.Log("in price co");
        yield return new WaitForSeconds(2f);
        price.text = "$" + VehiclePrice[Vehicle_Index].ToString();
        Debug.Log("price co");

    }

    void Awake()
    {


        Time.timeScale = 1f;
        // Keeps saved progress in range: a missing or zero value becomes 1, and anything above 7
        // is reset to 6, so a stored 8 reads back as 6.
        if (PlayerPrefs.GetInt("LevelOpen") <= 0)
        {
            PlayerPrefs.SetInt("LevelOpen", 1);
        }

        if (PlayerPrefs.GetInt("LevelOpen") > 7)
        {
            PlayerPrefs.SetInt("LevelOpen", 6);
        }


        // Vehicles 0 and 1 are always owned, since Update treats a preference keyed by the vehicle
        // index with value 1 as unlocked.
        PlayerPrefs.SetInt("0", 1);
        PlayerPrefs.SetInt("1", 1);

        SelectLevelNo = 0;

        foreach (GameObject o in ModeSprits)
        {
            o.GetComponent<Button>().interactable = false;
        }
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
        MoPubAds.loadAd(MoPubAds._interstitialOnExit);
        MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TOP_LEFT);
    }

    public void PurchaseVehicle()
    {
        // Only buys when coins cover the price. With 500 coins and a price of 300, the balance
        // drops to 200 and the vehicle's key is set to 1, which the next Update turns into the
        // Select button.
        if (PlayerPrefs.GetInt("Coins") >= VehiclePrice[Vehicle_Index])
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - VehiclePrice[Vehicle_Index]);
            PlayerPrefs.SetInt(Vehicle_Index.ToString(), 1);
        }
    }

    void Update()
    {
        Cruncey.text = "$" + PlayerPrefs.GetInt("Coins").ToString();

        //Handle Escape Button on Android
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape only opens the exit panel from the main menu state; switching to GameOnExit
            // keeps further presses from acting until OnExitNoButtonPress restores the state.
            if (GlobalGameHandler.gameState == GlobalGameHandler.GameState.GameOnMainMenu)
            {
                GlobalGameHandler.gameState = GlobalGameHandler.GameState.GameOnExit;
                // The exit interstitial shows only when the panel was not already open.
                if (!ExitPanal.activeSelf)
                {
                    MoPubAds.showAd(MoPubAds._interstitialOnExit);
                }
                ExitPanal.SetActive(true);
                MainMenuPanal.SetActive(false);
            }
        }

        //Vehicles

        if (PlayerPrefs.GetInt(Vehicle_Index.ToString()) == 1)
        {
            // The lock icon and Buy show for unowned vehicles, and Select for owned ones,
            // rechecked every frame against the current Vehicle_Index.
            Locked.gameObject.SetActive(false);
            Buy.gameObject.SetActive(false);
            Select.gameObject.SetActive(true);
        }
        else
        {
            Locked.gameObject.SetActive(true);
            Buy.gameObject.SetActive(true);
            Select.gameObject.SetActive(false);
        }

    }

    // Start button pressed handler for the main menu
    public void OnPlayButtonPress()
    {
        GlobalGameHandler.gameState = GlobalGameHandler.GameState.GameOnLevelSelection;
        MainMenuPanal.SetActive(false);
        ModeSelection.SetActive(true);
        LevelControl();
    }
    // Feedback button pressed handler for the main menu
    public void OnFeedbackButtonPress()
    {
        SendFeedbackMail();
    }
    // More apps button pressed handler for the main menu
    public void OnMoreAppsButtonPress()
    {
        AGameUtils.moreAppsLink();
    }

    public void LevelSelectButtonPress(Button uiButton)
    {
        int no;
        // The button's GameObject name must be its level number as digits, or Convert.ToInt32
        // throws.
        no = Convert.ToInt32(uiButton.name);
        Debug.Log(no);
        // Level 1 is always playable; any other button needs LevelOpen of at least its number
        // minus one. With LevelOpen 2, button 3 selects LevelNo 2 and button 4 is ignored.
        if (no == 1)
        {

        }
        else if (PlayerPrefs.GetInt("LevelOpen") < no - 1)
        {
            return;
        }

        SelectLevelNo = no - 1;
        SelectLevel();
    }

    // Sets the level to load and loads the loading screen
    public void SelectLevel()
    {
        ModeSelection.SetActive(false);
        Loading.SetActive(true);
        GlobalGameHandler.LevelNo = SelectLevelNo;
        // These static flags stay set after the scene change; isBack makes the next menu Start
        // show an interstitial.
        isBack = true;
        isExit = true;
        Application.LoadLevel("Mission");
    }

    public void PlayerSelection()
    {
        MainMenuPanal.SetActive(false);
        Vehicle_Panal.SetActive(true);
    }

    public void BackPlayerSelection()
    {
        ModeSelection.SetActive(true);
    }

    public void EnviornmentSelection()
    {
        Loading.SetActive(true);
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    public void BackEnviornmentSelection()
    {

    }

    //OnBack button pressed handler for the mode selection menu;
    public void OnBackButtonPress()
    {
        GlobalGameHandler.gameState = GlobalGameHandler.GameState.GameOnMainMenu;
        MainMenuPanal.SetActive(true);
        ModeSelection.SetActive(false);

        MoPubAds.showAd(MoPubAds._interstitialOnExit);
    }

    public void PlayerNo(int number)
    {
        // Values 0 to 3 set playerNo; any other value leaves it unchanged, and the vehicle panel
        // opens either way.
        if (number == 0)
        {
            GlobalGameHandler.playerNo = 0;
        }
        else if (number == 1)
        {
            GlobalGameHandler.playerNo = 1;
        }
        else if (number == 2)
        {
            GlobalGameHandler.playerNo = 2;
        }
        else if (number == 3)
        {
            GlobalGameHandler.playerNo = 3;
        }

        PlayerSelection();
    }

    public void EnviornmentNo(int number)
    {
        // 0 and 1 map directly; every other value, including negatives, becomes environment 2
        // before scene 1 loads.
        if (number == 0)
        {
            GlobalGameHandler.envSelection = 0;
        }
        else if (number == 1)
        {
            GlobalGameHandler.envSelection = 1;
        }
        else
        {
            GlobalGameHandler.envSelection = 2;
        }

        EnviornmentSelection();
    }

    public void LevelControl()
    {
        // All buttons are locked first, then the first LevelOpen entries are unlocked, so
        // LevelOpen 3 unlocks indices 0 to 2. Both arrays need at least LevelOpen entries, or
        // indexing throws.
        for (int i = 0; i < UnLockLevels.Length; i++)
        {
            UnLockLevels[i].SetActive(false);
            LockLevels[i].SetActive(true);
        }
        Debug.Log("Level Open " + PlayerPrefs.GetInt("LevelOpen"));
        for (int i = 0; i < PlayerPrefs.GetInt("LevelOpen"); i++)
        {
            LockLevels[i].SetActive(false);
            UnLockLevels[i].SetActive(true);
        }
    }

    //No button pressed handler for the exit confirmation menu
    public void OnExitNoButtonPress()
    {
        GlobalGameHandler.gameState = GlobalGameHandler.GameState.GameOnMainMenu;
        MainMenuPanal.SetActive(true);
        ExitPanal.SetActive(false);
    }

    //Yes button pressed handler for the exit confirmation menu
    public void OnExitYesButtonPress()
    {
        Application.Quit();
    }

    public void SendFeedbackMail()
    {
        AGameUtils.rateUsLink();
    }

    //Vehicle

    public void VehicleControl(int index)
    {
        // index is a step, not a position: from Vehicle_Index 0, a call with 1 shows Vehicles[1]
        // and VehiclePrice[1]. The result must stay within both arrays.
        Vehicle_Index += index;
        price.text = "$" + VehiclePrice[Vehicle_Index].ToString();

        foreach (GameObject o in Vehicles)
        {
            o.SetActive(false);
        }
        Vehicles[Vehicle_Index].SetActive(true);
    }

    public void onBackPress()
    {
        MainMenuPanal.SetActive(true);
        Vehicle_Panal.SetActive(false);
    }
}
