/*
 * Plays level 2 through the test host: each test builds the level or a vehicle in it, feeds
 * presses, GUI clicks and keys through Input, and advances Host.Step frames or Host.Run seconds.
 * It then checks wheel torques, steering, the timer text, what the GUI drew, the sounds and the
 * static GameController flags. Presses aim at objects through level.uiCamera, while dialog buttons
 * are clicked in top-down GUI coordinates.
 */
using UnityEngine;
using Xunit;

/// <summary>The level's jobs: driving, steering, the timer, the end of the level, the camera and the dialogs.</summary>
public class LevelTests : SceneTest
{
    /// <summary>
    /// Indexes the CarController's wheels array. The tests treat wheels 0 and 1 as the pair that
    /// only a fourwheeldrive preference of 1 powers, and wheels 2 and 3 as the pair that always
    /// gets torque.
    /// </summary>
    static WheelCollider Wheel(GameObject vehicle, int index) => vehicle.GetComponent<CarController>().wheels[index].GetComponent<WheelCollider>();

    [Theory]
    [InlineData(RuntimePlatform.WindowsEditor, false, 0)]
    [InlineData(RuntimePlatform.Android, true, 1)]
    public void GasGearAndBreakDriveTheWheels(RuntimePlatform platform, bool touch, int fourWheelDrive)
    {
        Application.platform = platform;
        PlayerPrefs.SetInt("fourwheeldrive", fourWheelDrive);
        Level level = new Level(2);
        GameObject truck = level.Vehicle("Truck", Vector3.zero);
        Host.Step(Frame);

        // In the touch case the mouse stays up and a Began touch lands on the pedal's screen
        // point, so the Android case passes only if the pedal reads touches.
        Press(level.uiCamera, GameObject.Find("Gas"), touch);
        Assert.All(new[] { 0, 1 }, i => Assert.Equal(fourWheelDrive * 0.6f * 1500, Wheel(truck, i).motorTorque));
        Assert.All(new[] { 2, 3 }, i => Assert.Equal(0.6f * 1500, Wheel(truck, i).motorTorque));
        // Letting go off the pedal stops the gas too.
        Input.mousePosition = new Vector3(400, 400, 0);
        Release();
        Host.Step(Frame);
        Assert.Equal(0, Wheel(truck, 2).motorTorque);
        // Shifting down plays GearDownAnimation, after which the same gas press gives wheel 2 the
        // negative of the earlier torque.
        Tap(level.uiCamera, GameObject.Find("Gearlevel"), touch);
        Assert.Contains("GearDownAnimation", GameObject.Find("Gearlevel").animation.played);
        Press(level.uiCamera, GameObject.Find("Gas"), touch);
        Assert.Equal(-0.6f * 1500, Wheel(truck, 2).motorTorque);
        Release();
        Press(level.uiCamera, GameObject.Find("Break"), touch);
        Assert.All(new[] { 0, 1, 2, 3 }, i => Assert.Equal(1000 * 18.5f, Wheel(truck, i).brakeTorque));
        Assert.All(new[] { 0, 1, 2, 3 }, i => Assert.Equal(0, Wheel(truck, i).motorTorque));
    }

    [Fact]
    public void DraggingTheSteeringWheelSteersAndLettingGoCentresIt()
    {
        Level level = new Level(2);
        CarController car = level.Vehicle("Truck", Vector3.zero).GetComponent<CarController>();
        // maxSteer is cut to 10 so that turning past the lock shows as steer stopping at 10.
        car.GetComponent<Rotation>().enabled = true;
        car.maxSteer = 10;
        Host.Step(Frame);

        // From the top of the wheel a quarter turn clockwise, then on round past the lock.
        Input.mouseHeld = true;
        // The points lie 30 pixels from (120, 120): first above it, then to its right, which is a
        // quarter turn clockwise with y growing upward. The next four points go on round, and the
        // count is expected to stop at 270 with steer held at maxSteer.
        foreach ((float x, float y) in new[] { (120f, 150f), (150f, 120f) })
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Host.Step(Frame);
        }
        Assert.Equal(90f / car.divider, car.steer, 3);
        foreach ((float x, float y) in new[] { (120f, 90f), (90f, 120f), (120f, 150f), (150f, 120f) })
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Host.Step(Frame);
        }
        Assert.Equal(270f, car.totalRotation, 3);
        Assert.Equal(10f, car.steer);

        Input.mouseHeld = false;
        Host.Run(1);
        Assert.Equal(0f, car.steer);
        Assert.Equal(0f, Wheel(car.gameObject, 0).steerAngle);
    }

    [Fact]
    public void TheTimerCountsDownAndEndsTheLevelAtItsLimit()
    {
        new Level(2);
        TextMesh display = GameObject.Find("TimerDisplay").GetComponent<TextMesh>();
        Host.Step(Frame);
        Assert.Equal("120", display.text);
        GameObject.Find("UiCamera").GetComponent<Timer>().Decrement(10);
        Host.Step(Frame);
        Assert.Equal("110", display.text);
        // After Decrement takes ten seconds off and 109.8 more pass, under a second remains, yet
        // the display reads 1 and Time Up has not been drawn; 0.3 seconds more passes the limit.
        Host.Run(109.8f);
        Assert.Equal("1", display.text);
        Assert.DoesNotContain("Time Up", Host.drawn);
        Host.Run(0.3f);
        Assert.Contains("Time Up", Host.drawn);
        Assert.True(GameController.isGameover);
    }

    [Fact]
    public void TheTruckOverDestinationParkingCompletesTheLevel()
    {
        Level level = Level.Two();
        Host.Step(Frame);
        Assert.False(GameController.isGameover);
        level.truck.transform.position = new Vector3(0, 1, 40);
        Host.Step(Frame);
        Assert.True(level.truck.rigidbody.isKinematic);
        Assert.Contains("Level Complete", Host.drawn);
    }

    [Fact]
    public void SmoothFollowComesToRestBehindAndAboveItsNewTarget()
    {
        GameObject camera = new GameObject("Main Camera");
        SmoothFollow follow = camera.AddComponent<SmoothFollow>();
        follow.target = new GameObject("Old").transform;
        GameObject target = new GameObject("New");
        target.transform.position = new Vector3(10, 0, 0);
        // A 90 degree turn about y points the target's forward along +x, so (0, 5, 0) is 10 units
        // behind the target at (10, 0, 0) and 5 above; the camera must come to rest there, looking
        // at the target.
        target.transform.rotation = Quaternion.Euler(0, 90, 0);

        follow.SetTarget(target.transform);
        Host.Run(5);
        Assert.True(Vector3.Distance(new Vector3(0, 5, 0), camera.transform.position) < 0.01f);
        Assert.True(Vector3.Distance((target.transform.position - camera.transform.position).normalized, camera.transform.forward) < 0.01f);
    }

    [Fact]
    public void ThePauseButtonFreezesTheRemainingTimeAndResumesIt()
    {
        Level level = new Level(2);
        level.Vehicle("Truck", Vector3.zero);
        TextMesh display = GameObject.Find("TimerDisplay").GetComponent<TextMesh>();
        Host.Run(3.1f);
        Assert.Equal("117", display.text);

        // After 3.1 seconds, 116.9 seconds remain and show as 117. Pausing sets Time.timeScale to
        // 0, so five seconds of host time change nothing, and two seconds after resuming the
        // display reaches 115.
        Tap(level.uiCamera, level.pauseBtn);
        Assert.True(GameController.isPaused);
        Assert.Equal(0, Time.timeScale);
        Host.Run(5);
        Assert.Equal("117", display.text);

        Tap(level.uiCamera, level.pauseBtn);
        Assert.False(GameController.isPaused);
        Host.Run(2);
        Assert.Equal("115", display.text);
    }

    [Fact]
    public void TheBackKeyAsksBeforeQuitting()
    {
        new Level(2);
        Host.Step(Frame);
        // Input.EndFrame empties keysDown after each frame, so every press of the back key needs
        // its own Add.
        Input.keysDown.Add(KeyCode.Escape);
        Host.Step(Frame);
        Assert.Contains("Dialogs/Dialog_Exit", Host.drawn);
        Assert.True(GameController.isPaused);

        // With the default 480-pixel screen height, (480, 295) puts the mouse at y 185, which
        // GUI.Button turns back into 295 from the top. This button dismisses the dialog without
        // quitting, while the one at (290, 295) quits.
        ClickGui(480, 295);
        Assert.DoesNotContain("Dialogs/Dialog_Exit", Host.drawn);
        Assert.False(GameController.isPaused);
        Assert.False(Application.quit);

        Input.keysDown.Add(KeyCode.Escape);
        Host.Step(Frame);
        ClickGui(290, 295);
        Assert.True(Application.quit);
    }

    [Fact]
    public void TheRestartButtonAsksThenLoadsTheSameLevel()
    {
        Level level = new Level(2);
        level.game.restartBtn = level.Button("RestartButton", 700, 450, 4);
        Host.Step(Frame);
        Tap(level.uiCamera, level.game.restartBtn);
        Assert.Contains("Dialogs/Dialog_Restart", Host.drawn);

        // Application.LoadLevel(2) records 2 in Application.loads and empties the scene, so
        // UiCamera can no longer be found.
        ClickGui(295, 295);
        Assert.Equal(new[] { 2 }, Application.loads);
        Assert.Null(GameObject.Find("UiCamera"));
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsEditor, false)]
    [InlineData(RuntimePlatform.IPhonePlayer, true)]
    public void TheHornSoundsOnlyAfterIgnition(RuntimePlatform platform, bool touch)
    {
        Application.platform = platform;
        Level level = new Level(2);
        CarController car = level.Vehicle("Truck", Vector3.zero).GetComponent<CarController>();
        car.StartTheCarText = level.Button("Ignition btn", 100, 400, 4);
        car.hornButton = level.Button("Horn", 200, 400, 4);
        car.Carignition = new AudioClip();
        car.hornSound = new AudioClip();
        Host.Step(Frame);

        // Host.sounds is searched by reference for the new AudioClip objects; the horn must stay
        // silent until the ignition tap.
        Tap(level.uiCamera, car.hornButton, touch);
        Assert.DoesNotContain(car.hornSound, Host.sounds);
        Tap(level.uiCamera, car.StartTheCarText, touch);
        Assert.Contains(car.Carignition, Host.sounds);
        Assert.False(car.StartTheCarText.activeSelf);
        Tap(level.uiCamera, car.hornButton, touch);
        Assert.Contains(car.hornSound, Host.sounds);
    }

    [Fact]
    public void TheCameraSwitchTogglesTheEnabledCarsInsideCamera()
    {
        Level level = new Level(2);
        Camera[] inside = new Camera[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject car = level.Vehicle("Car " + i, new Vector3(10 * i, 1, 0));
            car.GetComponent<CarController>().enabled = i == 1;
            inside[i] = new GameObject("Inside " + i).AddComponent<Camera>();
            inside[i].transform.SetParent(car.transform);
        }
        GameObject button = level.Button("CameraSwitch", 400, 400, 4);
        button.AddComponent<CameraSwitch>().hcamera = level.uiCamera;
        Host.Step(Frame);

        // Only car 1's controller is enabled. Each tap is expected to swap which inside camera is
        // on, and once car 1's controller is off too, a tap leaves its camera on.
        Tap(level.uiCamera, button);
        Assert.False(inside[1].enabled);
        Assert.True(inside[0].enabled);
        Tap(level.uiCamera, button);
        Assert.True(inside[1].enabled);
        inside[1].transform.parent.GetComponent<CarController>().enabled = false;
        Tap(level.uiCamera, button);
        Assert.True(inside[1].enabled);
    }
}
