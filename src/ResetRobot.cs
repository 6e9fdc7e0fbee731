/*
 * Drives vertical flight from a slider whose neutral value is 5. Above 5 the object climbs and the
 * nos objects are shown. Below 5 it descends until it reaches a floor height or the ground, then
 * hides them, restores joystick gravity and snaps the slider back to 5. Awake hides the objects,
 * and both Awake and Start set the slider to 5, so play starts neutral. ResetVehicle uprights the
 * rigidbody when called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ResetRobot : MonoBehaviour {
    private Rigidbody m_rigidbody;
    public GameObject[] nos;
    public Slider flyngControl;
    public GameObject RayControl;
    public EasyJoystick joyStick;
    private bool isGround;
    public float speed=5;

    // Use this for initialization
    void Awake() {
        foreach (GameObject no in nos) {
            no.SetActive(false);
        }
        flyngControl.value = 5;
    }
     void Start () {
        flyngControl.value = 5;
        m_rigidbody = transform.GetComponent<Rigidbody>();
    }
	
	// Update is called once per frame
	void Update () {
        CharacterController CC = GetComponent<CharacterController>();
        // At exactly 5 the joystick gravity is zeroed, so the object holds its height.
        if (flyngControl.value == 5) {
            joyStick.xAxisGravity = 0;
            joyStick.yAxisGravity = 0;
        } else if (flyngControl.value > 5) {
            // A local y of 49.99 acts as a ceiling, and the early return leaves joystick and nos
            // untouched.
            if (transform.localPosition.y >= 49.99f) {
                return;
            }
            foreach (GameObject no in nos) {
                no.SetActive(true);
            }
            joyStick.xAxisGravity = 0;
            joyStick.yAxisGravity = 0;
            // Climb rate is value*8 units per second, so a value of 7 rises 56 units per second.
            transform.Translate(Vector3.up * ((flyngControl.value * 8) * Time.deltaTime));
        } else if (flyngControl.value < 5 && !RayControl.GetComponent<PlayerRayController>().isGroundedd) {
            if (transform.localPosition.y >= 13.4f && !CC.isGrounded) {
                // Descent rate is (5 - value)*16, so a value of 2 falls 48 units per second, while
                // above 13.4 and not grounded.
                transform.Translate(-Vector3.up * ((5 - flyngControl.value) * 16) * Time.deltaTime);
            } else {
                foreach (GameObject no in nos) {
                    no.SetActive(false);
                }
                joyStick.xAxisGravity = 100;
                joyStick.yAxisGravity = 100;
                // Setting the value back to 5 makes the next frames take the neutral branch.
                flyngControl.value = 5;
                return;
            }
        }

    }
    public void ResetVehicle() {
        Vector3 rot = transform.localEulerAngles;
        // Only yaw is kept, so pitch and roll go to zero; the lift and cleared velocities stop any
        // leftover tumbling.
        m_rigidbody.MoveRotation(Quaternion.Euler(0, rot.y, 0));
        m_rigidbody.MovePosition(m_rigidbody.position + Vector3.up * 1.6f);
        m_rigidbody.velocity = Vector3.zero;
        m_rigidbody.angularVelocity = Vector3.zero;
    }
    void OnControllerColliderHit(ControllerColliderHit hit)     { }
    void OnCollisionEnter(Collision col) {
        Debug.Log("Collision    " + col.collider.name);
    }
}
