/*
 * Flies a rigidbody vehicle. FixedUpdate turns it from the device tilt or from the left/right
 * button value and pushes it along its local z, while Update raises or lowers it from the
 * GUIController flags at a speed set by the slider. Each Update first calls RestCar, which keeps
 * only the yaw and zeroes both velocities, so pitch, roll and built-up speed are cleared every
 * frame. Tilt steers only until waitDestroyForward clears the global TiltControl 1.5 s after
 * Start; after that the buttons steer.
 */
using IndieGameStudio.MissionSystem;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{
    public float turnSpeed = 10.0f;
    public float maxTurnLean = 50;
    public float maxTilt = 50;
    public float sensitivity = 10;
    public float forwardForce = 1.0f;
    private float normalizedSpeed = 15.0f;
    private Vector3 accelerator, euler;
    private Vector3 initAccel = Vector3.zero;
    public GameObject deadObj;
    private ParticleEmitter pEmitter;
    private Transform myTransform;
    private RaycastHit hit;
    private float posY;
    public Slider flyngControl;
    private Rigidbody m_rigidbody;
    public Vector3 value;
    public bool isForwad;
    public bool isReverse;

    void Start()
    {
        myTransform = transform;
        euler = myTransform.eulerAngles;
        // Tilt is measured relative to how the device is held at start.
        initAccel = Input.acceleration;
        flyngControl.value = 5;
        m_rigidbody = transform.GetComponent<Rigidbody>();
       
        StartCoroutine(waitDestroyForward());
        
    }
    private void Update()
    {
        RestCar();
        if (GUIController.forwardButtonFlag)
        {
            Debug.Log("forward");
            // Rising stops once local y reaches 327.24, and lowering below works only while y is
            // 147 or more. With the slider at 5 the speed is 5*3 = 15 units per second along the
            // object's up axis.
            if (transform.localPosition.y >= 327.24f)
            {
                return;
            }
            transform.Translate(Vector3.up * (flyngControl.value * 3) * Time.deltaTime);
        }
        else if (GUIController.backwardButtonFlag)
        {
            Debug.Log("Reverse");
            if (transform.localPosition.y >= 147)
            {
                transform.Translate(Vector3.down * (flyngControl.value * 3) * Time.deltaTime);
            }
        }
    
    }

    public void CarForwardPress()
    {
        GUIController.forwardButtonFlag = true;
    }

    public void CarForwardRelease()
    {
        GUIController.forwardButtonFlag = false;
    }

    public void CarReversePress()
    {
        GUIController.backwardButtonFlag = true;
    }

    public void CarReverseRelease()
    {
        GUIController.backwardButtonFlag = false;
    }

    void FixedUpdate()
    {
        if (GlobalGameHandler.TiltControl == true)
        {
            accelerator = Input.acceleration - initAccel;
        }
        else
        {
            accelerator = value;
        }
        // Yaw accumulates: with x = 1 and turnSpeed 10 the heading grows by 10 degrees every fixed
        // step while the button is held.
        euler += new Vector3(0, accelerator.x * turnSpeed, 0);
        euler = new Vector3(Mathf.Lerp(euler.x, accelerator.y * maxTilt, Time.deltaTime),
         euler.y, euler.z);
        Quaternion rotation = Quaternion.Euler(euler);
        // Quaternion.Lerp clamps t to 1, so a sensitivity of 1 or more snaps straight to the
        // target rotation.
        myTransform.rotation = Quaternion.Lerp(myTransform.rotation, rotation, sensitivity);
        // Inside FixedUpdate deltaTime is the fixed step, so with the default 0.02 s the force is
        // 15*1*0.02 = 0.3 per step.
        GetComponent<Rigidbody>().AddRelativeForce(0, 0,
          normalizedSpeed * forwardForce * Time.deltaTime);
    }
    /// <summary>
    /// Right gives x = 1, which with the yaw sum above turns toward increasing euler.y, as a tilt to
    /// the right does.
    /// </summary>
    public void CarRightPress()
    {
        // isForwad is true only while the right button is held; a left press and both releases
        // clear it.
        isForwad = true;
        value = new Vector3(1, 0, 0);
    }
    public void CarRightRelease()
    {
        isForwad = false;
        value = new Vector3(0, 0, 0);
    }

    public void CarLeftPress()
    {
        isForwad = false;
        value = new Vector3(-1, 0, 0);//left
    }

    public void CarLeftRelease()
    {
        isForwad = false;
        value = new Vector3(0, 0, 0);
    }

    public void OnCollisionEnter(Collision col)
    {
        Debug.Log(col.collider.gameObject.name);

    }

    public void SetSlidderValue()
    {
        flyngControl.value = 5;
    }
    IEnumerator MissionFail()
    {
        yield return new WaitForSeconds(5);
    }

    public void RestCar()
    {
        Vector3 rot = transform.localEulerAngles;
        m_rigidbody.MoveRotation(Quaternion.Euler(0, rot.y, 0));
        m_rigidbody.velocity = Vector3.zero;
        m_rigidbody.angularVelocity = Vector3.zero;
    }
    IEnumerator waitDestroyForward()
    {
        yield return new WaitForSeconds(1.5f);
        GlobalGameHandler.TiltControl = false;
    }
}
