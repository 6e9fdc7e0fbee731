/*
 * Moves and turns the Robot object from four button-held flags, each set and cleared by a UI
 * callback. Every Update applies each flag that is set, so forward and reverse together cancel out
 * and turns combine with either. Any active flag switches the Player animator on. Releasing a
 * button switches the animator off even if another flag is still set, and the next Update turns it
 * back on.
 */
using System.Collections;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public Animator Player;
    public GameObject Robot;
    public float speed;
    public float turnSpeed;
    public float tyreSpeed;
    public bool Forward;
    public bool LeftRotate;
    public bool RightRotate;
    public bool Reverse;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Forward == true)
        {
            Player.GetComponent<Animator>().enabled = true;        
            // speed is in units per second along Robot's local forward, and turnSpeed below is in
            // degrees per second.
            Robot.transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }
        if (Reverse == true)
        {
            Player.GetComponent<Animator>().enabled = true;
            Robot.transform.Translate(Vector3.forward * -speed * Time.deltaTime);
        }
        if (LeftRotate == true)
        {
            Player.GetComponent<Animator>().enabled = true;
            Robot.transform.Rotate(0, -turnSpeed * Time.deltaTime, 0);
        }
        if (RightRotate == true)
        {
            Player.GetComponent<Animator>().enabled = true;
            Robot.transform.Rotate(0, turnSpeed * Time.deltaTime, 0);
        }
    }
    public void OnBtnForwardUp(bool Fwd)
    {
        Forward = Fwd;
        if(Forward == false)
        {
            Player.GetComponent<Animator>().enabled = false;
        }
    }

    public void OnBtnReverseDown(bool Rev)
    {
        if(Rev == true)
        {
            Reverse = true;
        }
        if(Rev == false)
        {
            Reverse = false;
            Player.GetComponent<Animator>().enabled = false;
        }
    }

    public void OnBtnRightDown(bool Right)
    {
        if(Right == true)
        {
            RightRotate = true;
        }
        if(Right == false)
        {
            RightRotate = false;
            Player.GetComponent<Animator>().enabled = false;
            // Right and left releases also switch off root motion, which forward and reverse
            // releases leave as it was.
            Player.GetComponent<Animator>().applyRootMotion = false;
        }
    }

    public void OnBtnLeftDown(bool Left)
    {
        if (Left == true)
        {
            LeftRotate = true;
        }
        if(Left == false)
        {
            LeftRotate = false;
            Player.GetComponent<Animator>().enabled = false;
            Player.GetComponent<Animator>().applyRootMotion = false;
        }
    }

    IEnumerator ForwardWait()
    {
        yield return new WaitForSeconds(0.3f);
        Player.GetComponent<Animator>().Play("ForwardRelease");
        Forward = false;
    }
}
