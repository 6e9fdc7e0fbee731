/*
 * Drives flight, tilt steering, the pause GUI, slider flight for the robot, button movement, drag
 * aiming and crosshair and arrow helpers by calling their public handlers or setting host input,
 * then checks transforms, flags and Time.timeScale after timed runs. Flyer builds the plane most
 * tests share. Because the base constructor restores statics, flags such as TiltControl and the
 * GUIController button flags start from their launch values in each test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlyingAndAimingTests : GameTest
{
    /// <summary>
    /// Builds a Rigidbody player at the given height, with PlayerControl and a FlySlider assigned.
    /// </summary>
    static PlayerControl Flyer(float height)
    {
        var control = Make<Rigidbody>("Player", new Vector3(0, height, 0)).gameObject.AddComponent<PlayerControl>();
        control.flyngControl = Make<Slider>("FlySlider");
        return control;
    }

    [Fact]
    public void FlyingClimbsDescendsAndTurnsWithinItsHeights()
    {
        var plane = Flyer(200);
        plane.CarForwardPress();
        Host.Run(1);
        // Holding forward for 1 s from 200 gives 215, a climb of 15 per second; from 327 the plane
        // reaches only 327.3 in 0.5 s, so the climb is capped near the top height.
        Assert.Equal(215, plane.transform.position.y, 1);
        plane.transform.position = new Vector3(0, 327, 0);
        Host.Run(0.5f);
        Assert.Equal(327.3f, plane.transform.position.y, 2);
        plane.CarForwardRelease();
        plane.CarReversePress();
        plane.transform.position = new Vector3(0, 147.1f, 0);
        Host.Run(0.5f);
        // Reversing from 147.1 reaches only 146.8 in 0.5 s, so the descent is capped near the
        // bottom height.
        Assert.Equal(146.8f, plane.transform.position.y, 2);
        plane.CarReverseRelease();
        plane.CarLeftPress();
        Host.Frames(3);
        // Three frames of left give yaw 330, a 30-degree turn; with right pressed as well, three
        // more frames bring it back to 0.
        Assert.Equal(330, plane.transform.eulerAngles.y, 2);
        plane.CarRightPress();
        Host.Frames(3);
        Assert.Equal(0, plane.transform.eulerAngles.y % 360, 2);
    }

    [Fact]
    public void TiltSteersUntilItIsSwitchedOff()
    {
        GlobalGameHandler.TiltControl = true;
        // Acceleration 0.2 on the first frame, then 0.7 for two frames, gives yaw 10; after 1.5 s
        // more, TiltControl has been switched off.
        Host.SetAcceleration(new Vector3(0.2f, 0, 0));
        var plane = Flyer(200);
        Host.Frame();
        Host.SetAcceleration(new Vector3(0.7f, 0, 0));
        Host.Frames(2);
        Assert.Equal(10, plane.transform.eulerAngles.y, 2);
        Host.Run(1.5f);
        Assert.False(GlobalGameHandler.TiltControl);
    }

    [Fact]
    public void GuiButtonsPauseAndResume()
    {
        var player = Flyer(200).gameObject;
        player.AddComponent<Indicator>().Crosshair = new Texture();
        player.AddComponent<RadarSystem>();
        var audio = player.AddComponent<AudioSource>();
        audio.Play();
        // The pause panel sits under UI Root and Camera and starts off screen at y 1000.
        var pause = Make("Pause", Make("Camera", Make("UI Root").transform).transform).AddComponent<SpringPanel>();
        pause.transform.localPosition = new Vector3(0, 1000, 0);
        var gui = Make<GUIController>("GUI");
        gui.gamePlayPanel = Make("GamePlay");
        gui.ForwardButtonPress();
        gui.BackwardButtonPress();
        // Both button flags are static, so pressing forward and backward together sets both.
        Assert.True(GUIController.forwardButtonFlag && GUIController.backwardButtonFlag);
        gui.ForwardButtonReleased();
        gui.BackwardButtonReleased();
        Host.Frame();
        gui.PauseButtonPress();
        // Pausing sets timeScale to 0, hides the gameplay panel, disables Indicator and
        // RadarSystem and stops the audio.
        Assert.Equal(0, Time.timeScale);
        Assert.False(gui.gamePlayPanel.activeSelf || player.GetComponent<Indicator>().enabled || player.GetComponent<RadarSystem>().enabled || audio.isPlaying);
        Host.Run(1);
        // Within a second the SpringPanel has moved to zero and disabled itself; Escape then
        // resumes play and returns it to y 1000, and a second Escape pauses again.
        Assert.Equal(Vector3.zero, pause.transform.localPosition);
        Assert.False(pause.enabled);
        Host.Press(KeyCode.Escape);
        Host.Run(1);
        Assert.Equal(1, Time.timeScale);
        Assert.True(gui.gamePlayPanel.activeSelf && audio.isPlaying && player.GetComponent<Indicator>().enabled);
        Assert.Equal(new Vector3(0, 1000, 0), pause.transform.localPosition);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void RobotFliesWithTheSliderAndResets()
    {
        var robot = Make<CharacterController>("Robot", new Vector3(0, 20, 0)).gameObject;
        robot.AddComponent<Rigidbody>().velocity = Vector3.one;
        var reset = robot.AddComponent<ResetRobot>();
        reset.nos = new[] { Make("Flame") };
        reset.flyngControl = Make<Slider>("FlySlider");
        reset.joyStick = Make<EasyJoystick>("Joystick");
        reset.RayControl = Make("Ray");
        // The ray controller is marked as a robot and uses its own object as Player.
        reset.RayControl.AddComponent<PlayerRayController>().IsRobot = true;
        reset.RayControl.GetComponent<PlayerRayController>().Player = reset.RayControl;
        Host.Frame();
        Assert.False(reset.nos[0].activeSelf);
        reset.flyngControl.value = 7;
        Host.Run(0.5f);
        // With slider value 7, y goes from 20 to 48 in 0.5 s and the nos flame comes on, but the
        // next 0.5 s adds only 2.24.
        Assert.Equal(48, robot.transform.position.y, 1);
        Assert.True(reset.nos[0].activeSelf);
        Host.Run(0.5f);
        Assert.Equal(50.24f, robot.transform.position.y, 1);
        reset.flyngControl.value = 3;
        Host.Run(0.5f);
        // Value 3 brings y down to 34.24 in 0.5 s; 1.5 s later the slider is back at 5, y is
        // between 12.7 and 13.4, and the flame is off.
        Assert.Equal(34.24f, robot.transform.position.y, 1);
        Host.Run(1.5f);
        Assert.Equal(5, reset.flyngControl.value);
        Assert.InRange(robot.transform.position.y, 12.7f, 13.4f);
        Assert.False(reset.nos[0].activeSelf);
        float low = robot.transform.position.y;
        robot.transform.eulerAngles = new Vector3(20, 50, 10);
        // ResetVehicle raises the robot by 1.6, keeps only the yaw of 50 and zeroes its velocity.
        reset.ResetVehicle();
        Near(new Vector3(0, low + 1.6f, 0), robot.transform.position);
        Near(new Vector3(0, 50, 0), robot.transform.eulerAngles);
        Assert.Equal(Vector3.zero, robot.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void RobotButtonsMoveAndTurnIt()
    {
        var move = Make<PlayerMovement>("Buttons");
        move.Player = Make<Animator>("Rig");
        move.Robot = Make("Robot");
        move.speed = 10;
        move.turnSpeed = 90;
        // At speed 10 for 1 s the robot moves 10 along z; the Animator is enabled while forward is
        // held and disabled on release.
        move.OnBtnForwardUp(true);
        Host.Run(1);
        Near(new Vector3(0, 0, 10), move.Robot.transform.position);
        Assert.True(move.Player.enabled);
        move.OnBtnForwardUp(false);
        Assert.False(move.Player.enabled);
        move.OnBtnRightDown(true);
        Host.Run(1);
        move.OnBtnRightDown(false);
        // At turnSpeed 90, holding right for 1 s gives yaw 90.
        Assert.Equal(90, move.Robot.transform.eulerAngles.y, 1);
        move.OnBtnLeftDown(true);
        move.OnBtnReverseDown(true);
        Host.Run(0.5f);
        // Left plus reverse for 0.5 s turns the yaw back to 45 and moves the robot backward,
        // taking x below -3.
        Assert.Equal(45, move.Robot.transform.eulerAngles.y, 1);
        Assert.True(move.Robot.transform.position.x < -3);
    }

    [Fact]
    public void DraggingTurnsTheCameraWithinItsLimits()
    {
        var aim = Make<TouchScreenController>("Aim");
        aim.touchAim = new TouchScreenVal();
        aim.PlayerCamera = Make("Camera", aim.transform);
        // Mouse0 is held and the pointer is moved 100 to the right, which turns the camera to yaw
        // 75 in 1 s.
        Host.Press(KeyCode.Mouse0);
        Host.Frame();
        Host.SetPointer(new Vector3(100, 0, 0));
        Host.Run(1);
        Assert.Equal(75, aim.PlayerCamera.transform.localEulerAngles.y, 1);
        // A pointer far below leaves the pitch at 300, that is -60, the limit the drag can reach.
        Host.SetPointer(new Vector3(100, -1000, 0));
        Host.Run(1);
        Assert.Equal(300, aim.PlayerCamera.transform.localEulerAngles.x, 1);
    }

    [Fact]
    public void CrosshairFollowAndArrow()
    {
        var indicator = Make<Indicator>("Player");
        indicator.Crosshair = new Texture { width = 64, height = 64 };
        var point = Make<ShootingPointFollow>("ShootingPoint", new Vector3(0, 0, 5));
        point.playerHoldingGun = Make("Gun").transform;
        point.playerHoldingGun.position = new Vector3(0, 0, 3);
        GamPlayController.ArrowTarget = Make("Target");
        GamPlayController.ArrowTarget.transform.position = new Vector3(10, 0, 0);
        var arrow = Make<LookAt>("Arrow");
        Host.Frame();
        // The focus is (384,288) for a 64 × 64 crosshair.
        Assert.Equal(new Vector2(384, 288), indicator.focus);
        // The shooting point stays 2 units ahead of the gun: z 5 with the gun at 3 and z 6 with
        // the gun at 4.
        Assert.Equal(5, point.transform.position.z);
        // The arrow turns toward the target at x 10, which gives yaw 90.
        Near(new Vector3(0, 90, 0), arrow.transform.eulerAngles);
        point.playerHoldingGun.position = new Vector3(0, 0, 4);
        Host.Frame();
        Assert.Equal(6, point.transform.position.z);
    }
}
