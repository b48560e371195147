/*
 * Builds a level's objects in code before any frame runs, so the scripts' Start and Find calls see
 * them on the first Host.Step. The constructor sets the scene number first, then makes the
 * UiCamera and its controls. Button places each control through that camera, so uiCamera must
 * exist before any Button call. Vehicle and Two add the truck, its parking target and the Main
 * Camera, and Two links them through the public fields the scripts read.
 */
using UnityEngine;

/// <summary>
/// The host's part: builds a level's scene in code, with the objects, names and inspector links
/// that the scripts find and read.
/// </summary>
public class Level
{
    public Camera uiCamera;
    public GameController game;
    public GameObject truck, mainCamera, pauseBtn;

    /// <summary>UiCamera with GameController and Timer, TimerDisplay and the on-screen controls.</summary>
    public Level(int scene)
    {
        // GameController.Start reads this as timePerLevel[loadedLevel - 2], so scene 2 gets entry
        // 0, 120 seconds; a scene below 2 would index before the array.
        Application.loadedLevel = scene;
        GameObject ui = new GameObject("UiCamera");
        // The camera sits far along x from the truck and parking, which start near the origin, and
        // each control is placed 10 units in front of it.
        ui.transform.position = new Vector3(1000, 0, 0);
        uiCamera = ui.AddComponent<Camera>();
        uiCamera.orthographicSize = 30;
        ui.AddComponent<Timer>();
        game = ui.AddComponent<GameController>();
        new GameObject("TimerDisplay").AddComponent<TextMesh>();
        Button("Gas", 730, 100, 4).AddComponent<MeshRenderer>();
        Button("Break", 620, 100, 7.5f).AddComponent<MeshRenderer>();
        GameObject gear = Button("gear", 720, 300, 4);
        // Only the child Gearlevel, made at the same screen point, keeps an active collider there.
        gear.collider.enabled = false;
        Button("Gearlevel", 720, 300, 4).transform.SetParent(gear.transform);
        // Child 0 is Gearlevel, the first transform parented to gear.
        gear.transform.GetChild(0).gameObject.AddComponent<Animation>();
        new GameObject("Gear_Base").transform.SetParent(gear.transform);
        Button("SteeringWheel", 120, 120, 10);
        // The same object is kept here and handed to GameController, which compares raycast hits
        // against it.
        pauseBtn = game.pauseBtn = Button("PauseButton", 770, 450, 4);
    }

    /// <summary>A box in front of the UiCamera at a screen point, size units wide.</summary>
    public GameObject Button(string name, float x, float y, float size)
    {
        GameObject button = new GameObject(name);
        // x and y are screen pixels and z is the distance in front of the camera, so Gas at (730,
        // 100) lands 10 units ahead of UiCamera at that pixel.
        button.transform.position = uiCamera.ScreenToWorldPoint(new Vector3(x, y, 10));
        button.transform.localScale = Vector3.one * size;
        button.AddComponent<BoxCollider>();
        return button;
    }

    /// <summary>A four-wheeled vehicle with its CarController and a disabled Rotation.</summary>
    public GameObject Vehicle(string name, Vector3 position)
    {
        GameObject body = new GameObject(name);
        body.transform.position = position;
        body.AddComponent<Rigidbody>().mass = 1000;
        body.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
        CarController car = body.AddComponent<CarController>();
        car.hcamera = uiCamera;
        car.enginePower = 1500;
        car.wheels = new Transform[4];
        car.frdisks = new Transform[4];
        car.tyre = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject wheel = new GameObject(name + " wheel " + i);
            wheel.transform.SetParent(body.transform);
            // Even i goes left (x -1) and odd i right (x 1); i 0 and 1 are in front (z 1.5) and 2
            // and 3 behind, so wheel 3 sits at (1, -0.5, -1.5).
            wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -1 : 1, -0.5f, i < 2 ? 1.5f : -1.5f);
            wheel.AddComponent<WheelCollider>();
            // Both arrays hold the same wheel transforms.
            car.wheels[i] = car.frdisks[i] = wheel.transform;
            car.tyre[i] = new GameObject(name + " tyre " + i).transform;
            car.tyre[i].SetParent(wheel.transform);
        }
        // Program presses Gas only after this component has been enabled.
        body.AddComponent<Rotation>().enabled = false;
        return body;
    }

    /// <summary>
    /// Level 2: the truck to drive to destinationParking ahead, and the Main Camera that shakes,
    /// then follows it.
    /// </summary>
    public static Level Two()
    {
        Level level = new Level(2);
        level.pauseBtn.SetActive(false);
        level.truck = level.Vehicle("Truck", new Vector3(0, 1, 0));
        Destination destination = level.truck.AddComponent<Destination>();
        destination.Hcamera = level.uiCamera;
        destination.truck = level.truck;
        GameObject parking = new GameObject("destinationParking");
        parking.transform.position = new Vector3(0, 0, 40);
        parking.AddComponent<BoxCollider>().size = new Vector3(6, 0.2f, 6);

        level.mainCamera = new GameObject("Main Camera");
        level.mainCamera.AddComponent<Camera>();
        level.mainCamera.AddComponent<AudioSource>();
        SmoothFollow follow = level.mainCamera.AddComponent<SmoothFollow>();
        follow.target = level.truck.transform;
        // Starts disabled, so the camera does not follow until something enables this component.
        follow.enabled = false;
        Shake shake = level.mainCamera.AddComponent<Shake>();
        shake.ControllerCam = new GameObject("ControllerCam");
        shake.ControllerCam.SetActive(false);
        // The truck serves as both firstVehicle and loader.
        shake.firstVehicle = shake.loader = level.truck;
        shake.pauseBtn = level.pauseBtn;
        return level;
    }
}
