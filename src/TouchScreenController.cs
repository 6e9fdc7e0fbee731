/*
 * Turns touch drags into camera look. Each frame it reads the drag from touchAim and passes it
 * through Aim, then adds it with sensitivities and optional noise into target yaw and pitch. The
 * actual angles ease toward those targets and are clamped. A decaying stun offset is added, and
 * the result is applied to PlayerCamera relative to the rotation captured in Start. Holdbreath
 * scales the noise through a smoothed factor, and Stun kicks the pitch. The per-frame rotation and
 * position differences are left public for other code.
 */
using System;
using UnityEngine;

public class TouchScreenController : MonoBehaviour
{
    public TouchScreenVal touchAim;
    public float minimumX = -360F;
    public float maximumX = 360F;
    public float minimumY = -60F;
    public float maximumY = 60F;
    public float delayMouse = 3;
    public float noiseX = 0.1f;
    public float noiseY = 0.1f;
    private float breathHolderValtarget = 1;
    private float breathHolderVal = 1;
    public float sensitivityXMult = 1;
    public float sensitivityYMult = 1;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;
    public float TouchSensMult = 0.05f;
    private float rotationX = 0f;
    private float rotationY = 0f;
    private float rotationXtemp = 0f;
    private float rotationYtemp = 0f;
    private float noisedeltaX = 0f;
    private float noisedeltaY = 0f;
    private Vector2 mouseDirection;
    public GameObject PlayerCamera;
    private float stunY = 0f;
    public bool Noise = false;
    private Quaternion originalRotation;
    [HideInInspector]
    public Vector3 direction;
    [HideInInspector]
    public Vector3 rotationDif;
    [HideInInspector]
    public Vector3 positionDif;
    private Vector3 lastRotation;
    private Vector3 lastPosition;
	private Vector3 localCameraPositionTemp;
	private Quaternion localCameraRotationTemp;
	private Vector3 localCameraRotationOffset;

    void Start()
    {
        originalRotation = transform.localRotation;

    }

    private void FixedUpdate()
    {
    }

    void Update()
    {
        Vector2 t = touchAim.OnDragDirection(true);
        // y is negated and the vector scaled by TouchSensMult, 0.05 by default.
        Aim(new Vector2(t.x, -t.y) * TouchSensMult);

        // The stun offset loses a twentieth of itself each frame, so 10 becomes 9.5, then 9.025.
        stunY += (0f - stunY) / 20;
        if (Noise)
        {
            // Noise drifts a hundredth of the way toward a random value weighted by cosine or sine
            // of time; multiplying by timeScale freezes it while paused.
            noisedeltaX += (((Mathf.Cos(Time.time) * UnityEngine.Random.Range(-10, 10)) / 5 * noiseX) - noisedeltaX) / 100 * Time.timeScale;
            noisedeltaY += (((Mathf.Sin(Time.time) * UnityEngine.Random.Range(-10, 10)) / 5 * noiseY) - noisedeltaY) / 100 * Time.timeScale;
        }
        else
        {
            noisedeltaX = 0;
            noisedeltaY = 0;
        }

        rotationXtemp += mouseDirection.x * sensitivityX * sensitivityXMult + noisedeltaX * (breathHolderVal);
        rotationYtemp += mouseDirection.y * sensitivityY * sensitivityYMult + noisedeltaY * (breathHolderVal);
		// With delayMouse 3, a 30-degree gap closes by 10 degrees on the first frame; timeScale 0
		// halts the easing.
		rotationX += ((rotationXtemp - rotationX) / delayMouse) * Time.timeScale;
		rotationY += ((rotationYtemp - rotationY) / delayMouse) * Time.timeScale;

		// 360 and 0 are the same yaw, so resetting both values keeps the view and bounds the
		// numbers.
		if (rotationX >= 360)
        {
            rotationX = 0;
            rotationXtemp = 0;
        }
        if (rotationX <= -360)
        {
            rotationX = 0;
            rotationXtemp = 0;
        }

        rotationX = ClampAngle(rotationX, minimumX, maximumX);
        rotationY = ClampAngle(rotationY, minimumY, maximumY);
        // Clamping the target pitch as well stops it piling up beyond the limits, so reversing the
        // drag responds at once.
        rotationYtemp = ClampAngle(rotationYtemp, minimumY, maximumY);


        Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
        Quaternion yQuaternion = Quaternion.AngleAxis(rotationY + stunY, Vector3.left);
        // Yaw about up is applied before pitch about left, both after the starting rotation.
        PlayerCamera.transform.localRotation = originalRotation * xQuaternion * yQuaternion;


        // The breath factor moves a tenth of the way toward its target each frame.
        breathHolderVal += (breathHolderValtarget - breathHolderVal) / 10;

		// These run after this frame's rotation is applied, so they compare it with the previous
		// frame's values.
		this.rotationDif = PlayerCamera.transform.rotation.eulerAngles - this.lastRotation;
		this.positionDif = PlayerCamera.transform.localPosition - this.lastPosition;
		this.lastRotation = PlayerCamera.transform.rotation.eulerAngles;
		this.lastPosition = PlayerCamera.transform.localPosition;
    }

    public void Holdbreath(float val)
    {
        breathHolderValtarget = val;
    }

    public void Stun(float val)
    {
        stunY = val;
    }
    
    private static float ClampAngle(float angle, float min, float max)
    {
        // Removes at most one full turn, then clamps, so -400 becomes -40, which lies inside -60
        // to 60.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    void OnGUI()
    {
        touchAim.Draw();
    }

    public void Aim(Vector2 direction)
    {
        mouseDirection = direction;
    }
}
