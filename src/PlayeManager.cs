/*
 * Drives a character's jump and camera cycling from keyboard keys or UI callbacks. Pressing J or
 * calling OnJumpPress sets the static isJump, which every instance shares. Update then starts the
 * Jump animation once and sets isUp, and on later frames with both flags set it disables the
 * CharacterController and pushes the object along its local -z. Releasing J or calling
 * OnJumpRelease starts JumpWait, which returns the character to idle and clears both flags. K
 * steps the main camera through three targets.
 */
using IndieGameStudio.MissionSystem;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class PlayeManager : MonoBehaviour
{
    public static bool isJump;
    public Material SecondDog;
    
    public float speed = 6.0F;
    public float gravity = 20.0F;
    public float jumpSpeed = 8.0F;

    private Vector3 MoveDir = Vector3.zero;
    private bool isUp;

    private int CamValue;
    
    // Use this for initialization
    void Start ()
    {
        isJump = false;
        // Level 3 and above swap the child mesh's material for SecondDog.
        if (GlobalGameHandler.LevelNo >= 3)
        {
             transform.Find("polySurface1").GetComponent<SkinnedMeshRenderer>().material = SecondDog;
            
        }
    }
    void Update()
    {
     
        if (Input.GetKeyDown(KeyCode.K))
        {

            Debug.Log("Change Camera");
            ChangeCameraFun();
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            isJump = true;
            Debug.Log("jump");
        }
        if (Input.GetKeyUp(KeyCode.J))
        {
        
            StartCoroutine(JumpWait());
            Debug.Log("jumpFalse");
        }
        // This check runs before the one below sets isUp, so the frame a jump starts moves nothing
        // and the push begins on the next frame. The push is a fixed 1.4 units per frame, not
        // scaled by deltaTime.
        if (isJump&&isUp)
        {
            gameObject.GetComponent<CharacterController>().enabled = false;
            if (Time.timeScale != 0)
            {
                transform.Translate(0, 0, -1.4f);
            }
            else
            {
                transform.Translate(0, 0, 0);
            }
        }
        else
        {
            gameObject.GetComponent<CharacterController>().enabled = true;
        }
        // isUp keeps this from restarting the animation on every frame while the key is held, and
        // it stays set until JumpWait clears it.
        if(isJump && !GlobalGameHandler.LevelPauseFlag&&!isUp)
        {
            isUp = true;
            Debug.Log("Jump");
            transform.GetComponent<Animation>().CrossFade("Jump",0.4f,PlayMode.StopAll);
            transform.GetComponent<Animation>().wrapMode = WrapMode.Once;
        }
    }

    IEnumerator JumpWait()
    {
        // Timing starts at release, so the push goes on for a whole clip length after the key goes
        // up.
        yield return new WaitForSeconds(transform.GetComponent<Animation>()["Jump"].length);
        GetComponent<Animation>().CrossFade("idle");
        isJump = false;
        isUp = false;
        Debug.Log("IsJump false");
    }
    IEnumerator Waiting()
    {
        yield return new WaitForSeconds(0.001f);
        CharacterController controller = GetComponent<CharacterController>();
        

        if (controller.isGrounded)
        {

            MoveDir = Vector3.down;
            MoveDir *= speed;
            // With speed 6 and jumpSpeed 8, down times 6 gives (0,-6,0) and y is then replaced, so
            // the move is (0,8,0) scaled by deltaTime.
            MoveDir.y = jumpSpeed;
            controller.Move(MoveDir * Time.deltaTime);
        }
      
        Debug.Log("Controller Move");
    }
    public void OnJumpPress(bool isJumpArgu)
    {
        isJump = isJumpArgu;
    }

    public void OnJumpRelease()
    {
        StartCoroutine(JumpWait());
    }


    public void ChangeCameraFun()
    {
        CamValue++;
        // CamValue starts at 0, so the first call moves to 1 and sends ChangeTarget1, and the
        // third call wraps back to 0. SendMessageUpwards reaches the camera object and its
        // parents.
        if (CamValue >= 3)
        {
            CamValue = 0;
        }
        if (CamValue == 0)
        {
            GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget0");
        }
        else if (CamValue == 1)
        {
            GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget1");
        }
        else if (CamValue == 2)
        {
            GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget2");
        }
    }
}
