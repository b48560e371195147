/*
 * Runs each stage script in a scene of its own, built from SceneTest's Box and Body, from inactive
 * objects made by Hidden whose later activeSelf shows what a script turned on, and from Road's
 * trigger pieces. Tests then move bodies onto boxes with MoveTo, whose single frame lets
 * Physics.Triggers send the trigger messages. They also tap buttons through the UI camera and run
 * host time, then check scene state, played animations, the camera's follow target and
 * GameController.isGameover.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Each stage script from its start, in a scene built the way it expects.</summary>
public class StageTests : SceneTest
{
    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    /// <summary>Road pieces in a row ahead, shown only once driven over.</summary>
    static Transform[] Road(params string[] names)
    {
        // Each piece is a unit trigger box at (0, 1, 10 * i), so the pieces never overlap and a
        // body moved onto one touches only that piece. Its MeshRenderer starts disabled, so an
        // enabled renderer marks the piece as laid.
        Transform[] road = new Transform[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            road[i] = Box(names[i], new Vector3(0, 1, i * 10), true).transform;
            road[i].gameObject.AddComponent<MeshRenderer>().enabled = false;
        }
        return road;
    }

    [Fact]
    public void TheTruckOverItsParkingHandsOverToTheNextVehicleAndWins()
    {
        new Level(2);
        SmoothFollow follow = new GameObject("Main Camera").AddComponent<SmoothFollow>();
        GameObject truck = Body("Truck", new Vector3(0, 1, 0));
        Detection detection = truck.AddComponent<Detection>();
        // ChooseTheCar's flag picks the truck branch of Detection; the other tests set the
        // excavator, dumper, steam roller or car flag instead.
        detection.ChooseTheCar.IsForTruckTrailer = true;
        GameObject next = new GameObject("Excavator");
        // The next vehicle starts as a child of the truck, with its CarController off and no
        // Rigidbody. The asserts then show the handover detaching it, enabling it and giving it a
        // body of mass 1500.
        next.transform.SetParent(truck.transform);
        next.AddComponent<CarController>().enabled = false;
        next.AddComponent<Detection>();
        GameObject trailer = new GameObject("Trailer");
        trailer.AddComponent<Animation>();
        // TruckParking is a plain box, not a trigger, so it gets no trigger messages. The truck's
        // box reaches down to y 0.5, which is the parking box's top face.
        detection.Truckproperties = new Detection.Truck
        {
            NextControlTobeGiven = next, BackTrailer = trailer, TruckParking = Box("TruckParking", Vector3.zero),
            TruckArrow = new GameObject("Arrow"), ArrowTarget = new GameObject("Target"), IsforShiftControl = true, IsForGameOver = true
        };
        detection.ExcuvatorSettings.ExcuvateButton = Hidden("ExcuvateButton");
        detection.ExcuvatorSettings.ExcuvatorArrow = Hidden("ExcuvatorArrow");
        Host.Step(Frame);

        Assert.Equal(1500, next.rigidbody.mass);
        Assert.True(next.GetComponent<CarController>().enabled);
        Assert.Null(next.transform.parent);
        Assert.Same(next.transform, follow.target);
        Assert.True(next.GetComponent<Detection>().IsdialogeShow);
        Assert.Equal(new[] { "Up" }, trailer.animation.played);
        Assert.True(truck.rigidbody.isKinematic);
        Assert.True(GameController.isGameover);
    }

    [Fact]
    public void TheExcavatorDigsFromTheFrontHeapToTheSideHeapThenWins()
    {
        Level level = new Level(2);
        GameObject excavator = Body("Excavator", new Vector3(0, 1, 0));
        excavator.AddComponent<Animation>();
        Detection detection = excavator.AddComponent<Detection>();
        detection.ChooseTheCar.IsForExcuvator = true;
        detection.Hcamera = level.uiCamera;
        // With totoltime at 2, the loop below waits 2.1 seconds, just past it, between a dig tap
        // and the tap that unloads.
        detection.totoltime = 2;
        GameObject button = level.Button("ExcuvateButton", 400, 240, 4);
        button.SetActive(false);
        GameObject front = new GameObject("FrontHeap"), side = new GameObject("SideHeap");
        detection.ExcuvatorSettings = new Detection.Excuvator
        {
            ExcuvatorParking = Box("ExcuvatorParking", Vector3.zero), ExcuvatorPosition = new GameObject("ExcuvatorPosition"),
            ExcuvateButton = button, FrontHeap = front, SideHeap = side, SandInScoob = Hidden("Sand"), MudParticles = Hidden("Mud"),
            ExcuvatorBody = new GameObject("Body"), ExcuvatorArrow = new GameObject("Arrow"), ExcuvatorArrowTarget = new GameObject("Target"),
            NextControltoBegiven = Body("Dumper", new Vector3(10, 1, 0)), IsforShiftControl = true, IsForGameOver = true
        };
        detection.ExcuvatorSettings.NextControltoBegiven.AddComponent<Detection>();
        detection.ExcuvatorSettings.NextControltoBegiven.rigidbody.isKinematic = true;
        SmoothFollow follow = new GameObject("Main Camera").AddComponent<SmoothFollow>();
        // In the first frame the excavator, standing over its parking, is expected to snap from
        // (0, 1, 0) onto this position and show the dig button.
        detection.ExcuvatorSettings.ExcuvatorPosition.transform.position = new Vector3(0, 1, 0.3f);
        Host.Step(Frame);
        Assert.Equal(new Vector3(0, 1, 0.3f), excavator.transform.position);
        Assert.True(button.activeSelf);

        // Each round digs from the front heap and then unloads onto the side heap, with 4 seconds
        // allowed for the unload. The front heap's height drops by 0.13 per round and the side
        // heap's grows by 0.1, so after round 2 they are 0.74 and 1.2.
        for (int dig = 1; dig <= 2; dig++)
        {
            Assert.False(GameController.isGameover);
            Tap(level.uiCamera, button);
            Host.Run(2.1f);
            Assert.Equal(1 - 0.13f * dig, front.transform.localScale.y, 4);
            Tap(level.uiCamera, button);
            Host.Run(4);
            Assert.Equal(1 + 0.1f * dig, side.transform.localScale.y, 4);
        }
        Assert.Equal(new[] { "DigDown", "Digup", "DigDown", "Digup" }, excavator.animation.played);
        Assert.Same(detection.ExcuvatorSettings.NextControltoBegiven.transform, follow.target);
        Assert.False(detection.ExcuvatorSettings.NextControltoBegiven.rigidbody.isKinematic);
        Assert.True(detection.ExcuvatorSettings.NextControltoBegiven.GetComponent<Detection>().IsdialogeShow);
        Assert.False(button.activeSelf);
        Assert.True(GameController.isGameover);
    }

    [Fact]
    public void TheDumperLaysTheRoadInOrderThenWinsAtItsParking()
    {
        Level level = new Level(2);
        GameObject dumper = Body("Dumper", new Vector3(0, 1, -20));
        dumper.AddComponent<Animation>();
        Detection detection = dumper.AddComponent<Detection>();
        detection.ChooseTheCar.IsForDumper = true;
        detection.Hcamera = level.uiCamera;
        Transform[] road = detection.Targets = Road("0", "1", "2");
        GameObject parking = Box("DumperParking", new Vector3(0, 1, 40), true);
        // The parking is an inactive trigger tagged parking; the dumper is expected to show it
        // only once the last piece is laid.
        parking.tag = "parking";
        parking.SetActive(false);
        detection.dumper = new Detection.Dumper { RoadPatches = road, DumperParking = parking, DustParticles = Hidden("Dust"), Arrow = new GameObject("Arrow"),
            isForGameOver = true, isForShiftControl = true, NextcontrolTobeGiven = Body("SteamRoller", new Vector3(10, 1, 0)), finalRoad = Hidden("FinalRoad") };
        detection.dumper.NextcontrolTobeGiven.AddComponent<Detection>();
        SmoothFollow follow = new GameObject("Main Camera").AddComponent<SmoothFollow>();
        detection.ExcuvatorSettings.SideHeap = new GameObject("SideHeap");
        // The objective dialog starts hidden, with its Close button as first child. IsdialogeShow
        // is expected to show the dialog on the first frame, and tapping that child closes it.
        detection.Dialoge = Hidden("Objective");
        level.Button("Close", 400, 240, 4).transform.SetParent(detection.Dialoge.transform);
        detection.IsdialogeShow = true;
        Host.Step(Frame);
        Assert.True(detection.Dialoge.activeSelf);
        Tap(level.uiCamera, detection.Dialoge.transform.GetChild(0).gameObject);
        Assert.False(detection.Dialoge.activeSelf);

        // Each MoveTo frame brings OnTriggerEnter for the piece reached and OnTriggerExit for the
        // one left. Reaching piece 1 first lays nothing; piece 0, next in order, is laid and
        // raises targetCounter to 1.
        MoveTo(dumper, road[1].gameObject);
        Assert.False(road[1].GetComponent<MeshRenderer>().enabled);
        MoveTo(dumper, road[0].gameObject);
        Assert.True(road[0].GetComponent<MeshRenderer>().enabled);
        Assert.Equal(1, detection.targetCounter);
        MoveTo(dumper, road[1].gameObject);
        Assert.True(detection.dumper.DustParticles.activeSelf);
        // The last piece plays Unload then Load and shows the parking, but only reaching the
        // parking ends the game and hands over to the steam roller.
        MoveTo(dumper, road[2].gameObject);
        Assert.Equal(new[] { "Unload", "Load" }, dumper.animation.played);
        Assert.True(parking.activeSelf);
        Assert.False(GameController.isGameover);
        MoveTo(dumper, parking);
        Assert.True(GameController.isGameover);
        Assert.Same(detection.dumper.NextcontrolTobeGiven.transform, follow.target);
        Assert.True(detection.dumper.finalRoad.activeSelf);
        Assert.True(detection.dumper.NextcontrolTobeGiven.GetComponent<Detection>().IsdialogeShow);
    }

    [Fact]
    public void TheSteamRollerRollsTheFinalRoadAndItsArrowPointsAtItsParking()
    {
        new Level(2);
        GameObject roller = Body("SteamRoller", new Vector3(0, 1, -20));
        Detection detection = roller.AddComponent<Detection>();
        detection.ChooseTheCar.IsForSteamRoller = true;
        detection.Hcamera = GameObject.Find("UiCamera").GetComponent<Camera>();
        Transform[] road = detection.Targets = Road("A", "B");
        GameObject parking = Box("SteamRollerParking", new Vector3(0, 1, 20), true);
        parking.tag = "parking";
        parking.SetActive(false);
        GameObject arrow = new GameObject("Arrow");
        detection.steamRoller = new Detection.SteamRoller { FinalRoad = road, SteamRollerParking = parking, Arrow = arrow };
        Host.Step(Frame);

        MoveTo(roller, road[0].gameObject);
        MoveTo(roller, road[1].gameObject);
        Assert.True(road[1].GetComponent<MeshRenderer>().enabled);
        Assert.True(parking.activeSelf);
        // The arrow stays at the origin, so the direction to the parking at (0, 1, 20) is that
        // position normalized, about (0, 0.05, 0.999). The arrow's forward must match it within
        // 0.001.
        Host.Step(Frame);
        Assert.True(Vector3.Distance(parking.transform.position.normalized, arrow.transform.forward) < 0.001f);
        MoveTo(roller, parking);
        Assert.True(GameController.isGameover);
    }

    [Fact]
    public void TheCarWinsFourSecondsAfterItStopsBeingKinematic()
    {
        new Level(2);
        GameObject car = Body("Car", Vector3.zero);
        car.rigidbody.isKinematic = true;
        car.AddComponent<Detection>().ChooseTheCar.IsForCar = true;
        Host.Run(5);
        Assert.False(GameController.isGameover);
        // The four seconds count only from here: 3.9 seconds later the game is not over, and 4.1
        // seconds later it is.
        car.rigidbody.isKinematic = false;
        Host.Run(3.9f);
        Assert.False(GameController.isGameover);
        Host.Run(0.2f);
        Assert.True(GameController.isGameover);
    }

    [Fact]
    public void TheCraneLiftsTheLoadDropsItAndHandsOverToTheTrailer()
    {
        Level level = new Level(2);
        GameObject crane = Body("Crane", new Vector3(0, 1, 0));
        crane.AddComponent<Animation>();
        CraneController controller = crane.AddComponent<CraneController>();
        // These parking boxes and the pick and drop positions are never assigned to the
        // controller; only their names tie them to it.
        Box("loadParking", Vector3.zero);
        Box("unloadParking", new Vector3(0, 0, 50));
        new GameObject("carnePickPosition").transform.localPosition = new Vector3(0, 1, 0.2f);
        new GameObject("carnedropPosition").transform.localPosition = new Vector3(0, 1, 50);
        controller.Hcamera = level.uiCamera;
        controller.load = new GameObject("Load");
        controller.parentObject = new GameObject("Hook");
        controller.liftButton = level.Button("LiftButton", 400, 240, 4);
        // Both buttons share one spot and start hidden. The asserts check that the lift button
        // shows first and the drop button shows only at the drop position, 50 units ahead.
        controller.DrobButton = level.Button("DropButton", 400, 240, 4);
        controller.liftButton.SetActive(false);
        controller.DrobButton.SetActive(false);
        controller.CraneCam = new GameObject("CraneCam");
        controller.pickParking = new GameObject("pick");
        controller.dropParking = controller.DestinationParking = Hidden("drop");
        // The trailer is a level vehicle with its controller off. After the drop, its
        // CarController and Rotation are expected on and the static CraneController.lookAttruck
        // set.
        controller.trailer = level.Vehicle("Trailer", new Vector3(10, 1, 0));
        controller.trailer.GetComponent<CarController>().enabled = false;
        controller.trailerBack = Body("TrailerBack", new Vector3(20, 1, 0));
        controller.trailerBack.rigidbody.isKinematic = true;
        Host.Step(Frame);
        Assert.True(controller.liftButton.activeSelf);

        Tap(level.uiCamera, controller.liftButton);
        Host.Run(1);
        Assert.Same(controller.parentObject.transform, controller.load.transform.parent);
        MoveTo(crane, GameObject.Find("carnedropPosition"));
        Assert.True(controller.DrobButton.activeSelf);
        Tap(level.uiCamera, controller.DrobButton);
        // 2.2 seconds after the drop tap, the crane has played pick, liftDown and close. The load
        // now hangs free with a Rigidbody of mass 100, which it was built without.
        Host.Run(2.2f);
        Assert.Equal(new[] { "pick", "liftDown", "close" }, crane.animation.played);
        Assert.Null(controller.load.transform.parent);
        Assert.Equal(100, controller.load.rigidbody.mass);
        Assert.True(controller.trailer.GetComponent<CarController>().enabled);
        Assert.True(controller.trailer.GetComponent<Rotation>().enabled);
        Assert.True(CraneController.lookAttruck);
    }

    [Fact]
    public void GarbageHandsTheLoaderOverWinsAndLoadsUp()
    {
        new Level(2);
        SmoothFollow follow = new GameObject("Main Camera").AddComponent<SmoothFollow>();
        GameObject item = Body("Garbage", new Vector3(0, 1, 0));
        Garbage garbage = item.AddComponent<Garbage>();
        garbage.loader = Body("Loader", new Vector3(20, 1, 0));
        garbage.loader.AddComponent<Animation>();
        // The excavator starts inactive and far off, so its activeSelf shows the handover from the
        // loader.
        garbage.excavator = Body("Excavator", new Vector3(30, 1, 0));
        garbage.excavator.SetActive(false);
        garbage.dumper = Hidden("Dumper");
        garbage.liftBtn = Hidden("LiftButton");
        garbage.garbageArea = new GameObject("Area");
        // With loaderForShift set, reaching the garbage parking hands over from the loader to the
        // excavator without ending the game.
        garbage.loaderForShift = true;
        GameObject parking = Box("GarbageParking", new Vector3(0, 1, 10), true);
        parking.tag = "garbageparking";
        GameObject take = Box("LoaderAnim", new Vector3(0, 1, -10), true);
        take.tag = "loaderanim";
        Host.Step(Frame);

        MoveTo(item, parking);
        Assert.False(garbage.loader.activeSelf);
        Assert.True(garbage.excavator.activeSelf);
        Assert.Same(garbage.excavator.transform, follow.target);
        Assert.False(GameController.isGameover);

        // With loaderForShift cleared, the loaderanim trigger makes the loader play take and turn
        // kinematic. 0.6 seconds later the loader is free again and the garbage item is hidden.
        garbage.loaderForShift = false;
        MoveTo(item, take);
        Assert.Equal(new[] { "take" }, garbage.loader.animation.played);
        Assert.True(garbage.loader.rigidbody.isKinematic);
        Host.Run(0.6f);
        Assert.False(garbage.loader.rigidbody.isKinematic);
        Assert.False(item.activeSelf);

        item.SetActive(true);
        MoveTo(item, parking);
        Assert.True(GameController.isGameover);
    }

    [Fact]
    public void TheLoaderOverItsParkingStopsAndShowsItsButtonOnce()
    {
        // The loader starts right over its parking, a plain box. So the first frame hides the
        // parking, makes the loader kinematic, shows the button and turns the lifter's collider
        // off.
        GameObject loader = Body("Loader", new Vector3(0, 1, 0));
        loaderDetection detection = loader.AddComponent<loaderDetection>();
        detection.loaderParking = Box("loaderParking", Vector3.zero);
        detection.animationBtn = Hidden("AnimationButton");
        detection.loadlifter = Box("Lifter", new Vector3(50, 0, 0));
        Host.Step(Frame);
        Assert.False(detection.loaderParking.activeSelf);
        Assert.True(loader.rigidbody.isKinematic);
        Assert.True(detection.animationBtn.activeSelf);
        Assert.False(detection.loadlifter.collider.enabled);

        // With the lifter's collider turned on again by hand, a second frame must leave it on, so
        // the stop is not repeated.
        detection.loadlifter.collider.enabled = true;
        Host.Step(Frame);
        Assert.True(detection.loadlifter.collider.enabled);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(7)]
    public void TheCameraShakesForFourSecondsThenHandsOver(int scene)
    {
        Level level = Level.Two();
        // loadedLevel is set after the level is built. The loader is expected to show only when it
        // is above 6, so in scene 7 but not in scene 2.
        Application.loadedLevel = scene;
        Shake shake = level.mainCamera.GetComponent<Shake>();
        shake.loader = level.Vehicle("Loader", new Vector3(20, 1, 0));
        shake.loader.SetActive(false);
        // At 4.9 seconds the control camera, the follow, the pause button and the truck's Rotation
        // are still off; by 5.2 seconds all of them are on.
        Host.Run(4.9f);
        Assert.False(shake.ControllerCam.activeSelf || level.mainCamera.GetComponent<SmoothFollow>().enabled || level.pauseBtn.activeSelf);
        Assert.False(level.truck.GetComponent<Rotation>().enabled);

        Host.Run(0.3f);
        Assert.True(shake.ControllerCam.activeSelf && level.mainCamera.GetComponent<SmoothFollow>().enabled && level.pauseBtn.activeSelf);
        Assert.True(level.truck.GetComponent<Rotation>().enabled);
        Assert.Equal(scene > 6, shake.loader.activeSelf);
        // Hiding the loader and stopping its Rotation by hand, then running 1.1 seconds more,
        // checks that the handover is not repeated.
        shake.loader.SetActive(false);
        shake.loader.GetComponent<Rotation>().enabled = false;
        Host.Run(1.1f);
        Assert.False(shake.loader.activeSelf || shake.loader.GetComponent<Rotation>().enabled);
    }

    [Fact]
    public void ASnowHeapMovesOnlyNearThePloughWhileItsWheelTurns()
    {
        // The heap has a Rigidbody but no collider, and it stands 10 units ahead of the plough, 2
        // high.
        GameObject plough = Body("Plough", new Vector3(0, 1, 0));
        plough.tag = "ploughtruck";
        WheelCollider wheel = new GameObject("Wheel").AddComponent<WheelCollider>();
        wheel.transform.SetParent(plough.transform);
        GameObject heap = new GameObject("Heap");
        heap.transform.position = new Vector3(0, 0, 10);
        heap.transform.localScale = new Vector3(1, 2, 1);
        heap.AddComponent<Rigidbody>();
        heap.AddComponent<SnowHeap>().Wheelcol = wheel;
        Host.Step(Frame);
        Assert.True(heap.rigidbody.isKinematic);

        // With 100 torque on mass 1, Physics.Step adds 100 / 30, about 3.33, to the plough's speed
        // each frame. It sets the wheel's rpm to speed / (2π · 0.5) · 60, about 64 after one
        // frame, and the plough moves only about 0.33 units over the two frames.
        wheel.motorTorque = 100;
        Host.Run(2 * Frame);
        Assert.False(heap.rigidbody.isKinematic);
        plough.transform.position = new Vector3(0, 1, 100);
        Host.Step(Frame);
        Assert.True(heap.rigidbody.isKinematic);

        // Squashing and moving the heap is expected to bring back the height of 2 it had in the
        // first frame.
        heap.transform.localScale = new Vector3(1, 0.5f, 1);
        heap.transform.position = new Vector3(0, 0, 11);
        Host.Step(Frame);
        Assert.Equal(2, heap.transform.localScale.y);
    }

    [Fact]
    public void TheBarsShowOnlyNearTheHeap()
    {
        GameObject bars = Hidden("Bars");
        GameObject vehicle = new GameObject("Vehicle");
        distanceActivateBar script = vehicle.AddComponent<distanceActivateBar>();
        script.heap = new GameObject("Heap").transform;
        script.Bars = bars;
        // The heap stays at the origin: the bars show at 14 units and hide at 16, so the switch
        // distance lies between the two.
        vehicle.transform.position = new Vector3(0, 0, 14);
        Host.Step(Frame);
        Assert.True(bars.activeSelf);
        vehicle.transform.position = new Vector3(0, 0, 16);
        Host.Step(Frame);
        Assert.False(bars.activeSelf);
    }

    [Fact]
    public void WheelsRaceBrakeAndSteerFromTheirButtons()
    {
        Level level = new Level(2);
        GameObject car = Body("Car", new Vector3(0, 1, 0));
        wheels script = car.AddComponent<wheels>();
        script.hcamera = level.uiCamera;
        script.whels = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            script.whels[i] = new GameObject("Wheel " + i).AddComponent<WheelCollider>().transform;
            script.whels[i].SetParent(car.transform);
        }
        script.tyres = script.whels;
        script.fdisk = new[] { new GameObject("Disk 2").transform, new GameObject("Disk 3").transform };
        Func<int, WheelCollider> wheel = i => script.whels[i].GetComponent<WheelCollider>();

        Tap(level.uiCamera, level.Button("Race", 100, 300, 4));
        Assert.All(new[] { 0, 1, 2, 3 }, i => Assert.Equal(10, wheel(i).motorTorque));
        // Holding rightsteering steers wheels 2 and 3 to 6, and releasing centres them.
        // Leftsteering gives -6, and a frame later disk index 1 turns to -6 about y as well.
        Press(level.uiCamera, level.Button("rightsteering", 300, 300, 4));
        Assert.Equal(6, wheel(2).steerAngle);
        Assert.Equal(6, wheel(3).steerAngle);
        Release();
        Assert.Equal(0, wheel(2).steerAngle);
        Press(level.uiCamera, level.Button("leftsteering", 400, 300, 4));
        Assert.Equal(-6, wheel(3).steerAngle);
        Host.Step(Frame);
        Assert.Equal(Quaternion.Euler(0, -6, 0), script.fdisk[1].localRotation);
        // Letting go off the button centres the wheels and disks.
        Input.mousePosition = new Vector3(400, 400, 0);
        Release();
        Assert.Equal(0, wheel(3).steerAngle);
        Assert.Equal(Quaternion.identity, script.fdisk[1].localRotation);
        Tap(level.uiCamera, level.Button("Brake", 200, 300, 4));
        Assert.All(new[] { 0, 1, 2, 3 }, i => Assert.Equal(50, wheel(i).brakeTorque));
        Assert.Equal(0, wheel(0).motorTorque);
    }

    [Fact]
    public void TheCarSelectionBackgroundCoversTheScreen()
    {
        GameObject background = new GameObject("Background");
        background.tag = "bg1";
        GUITexture texture = background.AddComponent<GUITexture>();
        background.AddComponent<CarSelectionSceneMultiResolution>();
        Host.Step(Frame);
        // The default screen is 800 by 480, so an inset covering it is centred: x is -800 / 2, y
        // is -480 / 2, and the size is the whole screen.
        Assert.Equal(new Rect(-400, -240, 800, 480), texture.pixelInset);
    }

    [Fact]
    public void CarControllersPublicCallsChangeTheControlsGearAndSound()
    {
        Level level = new Level(2);
        CarController car = level.Vehicle("Truck", Vector3.zero).GetComponent<CarController>();
        Host.Step(Frame);
        // Resources.Load names each object it makes after its path, so the texture names show
        // which path ChangeTexture loaded for each control.
        car.CT = CarController.ControlsTexture.Excuvator;
        car.ChangeTexture();
        Assert.Equal("Excuvator", GameObject.Find("Break").renderer.material.mainTexture.name);
        car.CT = CarController.ControlsTexture.Truck;
        car.ChangeTexture();
        Assert.Equal("Truck", GameObject.Find("Gas").renderer.material.mainTexture.name);

        // Default plays only GearUpAnimation and starts the idle sound, which
        // AudioSource.isPlaying reports until SoundStop stops it.
        car.Default();
        Assert.Equal(new[] { "GearUpAnimation" }, GameObject.Find("Gearlevel").animation.played);
        Assert.True(car.carIdle_audio.isPlaying);
        car.SoundStop();
        Assert.False(car.carIdle_audio.isPlaying);
    }

    [Fact]
    public void TestLogsTheNumbersButThree()
    {
        // The console writer is put back before the assert, so a failing assert does not leave
        // later tests writing into the StringWriter.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        new GameObject("Test").AddComponent<TEST>();
        Host.Step(Frame);
        Console.SetOut(console);
        // Debug.Log writes each message as a line. Splitting on newlines and dropping empty
        // entries leaves the logged values, with 3 absent.
        Assert.Equal(new[] { "0", "1", "2", "4", "5" }, log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }
}
