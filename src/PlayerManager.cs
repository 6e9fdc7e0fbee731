/*
 * Sets up a level's player. Awake picks the vehicle from GamPlayController.Players by the menu's
 * Vehicle_Index, publishes it in the static Target and resets per-level globals, so other scripts
 * can read Target in their own Start. Start enables the vehicle's touch controls and hides then
 * shows RobotControl. Update copies the saved coin count into the UI text every frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using IndieGameStudio.MissionSystem;
using UnityEngine;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    public GameObject CarControl;
    public GameObject RobotControl;
    public GameObject PlayerCam;
    public Text coinCountText;
    public Texture joystick;
    public Texture touchJoystick;
    public static bool IsJump;
    public static GameObject Target;
    bool isup;
    bool isdown;
    bool isFly;
    bool isRobotActive;

    bool IsCar;
    Animator targetAnimator;
    Vector3 moveDirection;
    Vector3 TargetPosition;
    Quaternion TargetRotation;
    bool isOver;

    private bool touchScreen = true;

    // Use this for initialization

    void Awake ()
    {
        GlobalGameHandler.gameState = GlobalGameHandler.GameState.GameStart;
        Target = GetComponent<GamPlayController>().Players[MainMenuController.Vehicle_Index]; 
        IsCar = true;
        GlobalGameHandler.PizzaNo = 0;
        GlobalGameHandler.LevelPauseFlag = false;
    }

    private void ControlsSelection()
    {
        if (touchScreen)
        {
            // A vehicle without a TouchScreenController has nothing to switch back on.
            if (Target.GetComponent<TouchScreenController>() != null)
                Target.GetComponent<TouchScreenController>().enabled = true;
        }
        else
        {
            Target.GetComponent<TouchScreenController>().enabled = false;
        }
    }

    public void ControlsChange()
    {
        // Each call flips between touch and non-touch control and applies the change at once.
        touchScreen = !touchScreen;
        ControlsSelection();
    }

    IEnumerator UIonOff()
    {
        yield return new WaitForSeconds(1);
        RobotControl.SetActive(false);
        yield return new WaitForSeconds(1);
        RobotControl.SetActive(true);
    }

    void Start ()
    {
        RobotControl.SetActive(false);
        // touchScreen is already true from its initializer, so this call enables the touch
        // controller, and the assignment below keeps it true.
        ControlsSelection();
        IsJump = false;
        touchScreen = true;
      
        targetAnimator = Target.GetComponent<Animator>();
       
        RobotControl.SetActive(true);
        
       
    }

    void Update ()
    {
        // PlayerPrefs.GetInt returns 0 when "Coins" has never been saved.
        coinCountText.text = PlayerPrefs.GetInt("Coins").ToString();
    }
    IEnumerator CheckLevel()
{
   yield return new WaitForSeconds(3);
    GlobalGameHandler.LevelOverFlag = true;
}
IEnumerator waitforLevel()
{
    yield return new WaitForSeconds(3);
    // After 3 s the flag is set once, and only if the target count has reached zero or below.
    if(GlobalGameHandler.LevelTargetCount<=0 && !GlobalGameHandler.LevelSuccessFlag)
    {
       GlobalGameHandler.LevelSuccessFlag = true;
    }
}
    
}
