using UnityEngine;

/// <summary>
/// Drives a four-wheel vehicle from on-screen gas, brake and gear controls; wheels must hold at
/// least 4 transforms, each with a WheelCollider, with index 0 and 1 being the steered front pair.
/// </summary>
public class CarController : MonoBehaviour
{
    public Transform[] wheels;      //array hold the 4 wheel
    public Transform[] frdisks;
    public Transform[] tyre;
    public Transform[] trailerTyres;
    GameObject car;

    public Vector3 Center_of_Mass;

    public Vector3 Center_of_Mass_Break;

    private string gearstring = "Forward"; //for deault GearButton 

    public float maxSteer = 30f;
    public float divider = 30f;
    public float enginePower;
    public float power;  //power of car torque
    public float brake;  // brake power
    public float steer;  //Steering value of the wheel collider    
    public bool isForwardGear; // flag to decide whether to move forward or backward

    int keypressed;

    public bool isTrailer;
    public enum ControlsTexture { Truck, Excuvator }
    public enum SetCarStyle { Simple, Chain };
    ///for platform mobile 
    public GameObject gas, breakpad, gear, gear_base;

    public Camera hcamera;
    bool front, back, apply_gas, apply_brakes;
    bool isPaused; //to decide pause 
    CarController carscript;

    bool animat;
    //Script for Touch mobile 
    Vector3 v3StartRot;
    Vector2 v2Axis;
    float fStartAngle;
    bool flag;

    Vector2 lastMousePosition;
    public float totalRotation;
    bool reachedMaxRotation;
    bool isMouseUp;


    RuntimePlatform platform;

    RaycastHit hitt;

    public int i;

    RaycastHit hit,hit2;
    Ray ray;

    bool isGameOver;
    WheelHit whit; //for suspension length
    public bool isFourWheelDrive;

    public bool isGameStart;

    public AudioClip sound_carIdle;         // The CarEngine sound
    public AudioSource carIdle_audio;

    public AudioClip crashsound;            //The crash sound 
    float timeToCollide;

    Texture2D handleTexture;

    private string previousCollider = string.Empty;
    RaycastHit hitinside;
    bool StartTheCar;

    public AudioClip Carignition;
    //Ignition btn
    public GameObject StartTheCarText;
    //for horn 
    public GameObject hornButton;
    public AudioClip hornSound;
    public float Brake;
    public bool isDumper;
    private bool isCollisionEnable = true;
    public Texture TruckContorls;
    public Texture ExcuvatorControls;
    public SetCarStyle SetStyleofvehicle;
    /// <summary>
    /// For resource setting
    /// </summary>
    public ControlsTexture CT;
    bool EngineStart = true;

    public bool soundPlay = true, soundStopFlag = true;

    // Use this for initialization
    void Start()
    {

        TruckContorls = (Texture)Resources.Load("Truck", typeof(Texture));
        ExcuvatorControls = (Texture)Resources.Load("Excuvator", typeof(Texture));
        timeToCollide = Time.timeSinceLevelLoad;
        isCollisionEnable = true;
        //assigning the assigned value of the center of mass to the actual rigid body 
        rigidbody.centerOfMass = Center_of_Mass;
        isForwardGear = true;
        apply_gas = false;
        apply_brakes = false;
        platform = Application.platform;  //checking the platform value
        carscript = transform.GetComponent("CarController") as CarController;
        flag = false;
        gas = GameObject.Find("Gas");
        breakpad = GameObject.Find("Break");
        gear = GameObject.Find("Gearlevel");
        gear_base = GameObject.Find("Gear_Base");

        // These Find calls need objects named Gas, Break, Gearlevel, Gear_Base and gear in the
        // scene, or the scale and position lines below throw.
        breakpad.transform.localScale = new Vector3(7.5f, 7.5f, 7.0f);
        gas.transform.localScale = new Vector3(4, 4, 4);
        Vector3 screenPos = hcamera.WorldToScreenPoint(gas.transform.position);
        // Only x is changed, keeping the screen depth, so the converted world point stays on the
        // button plane, pinned a fixed offset from the right edge.
        screenPos.x = Screen.width - Utils.getX(70);
        Vector3 WorldPos = hcamera.ScreenToWorldPoint(screenPos);
        gas.transform.position = WorldPos;

        screenPos = hcamera.WorldToScreenPoint(breakpad.transform.position);
        screenPos.x = Screen.width - Utils.getX(180);
        WorldPos = hcamera.ScreenToWorldPoint(screenPos);
        breakpad.transform.position = WorldPos;

        screenPos = hcamera.WorldToScreenPoint(GameObject.Find("gear").transform.position);
        screenPos.x = Screen.width - Utils.getX(80);
        
        WorldPos = hcamera.ScreenToWorldPoint(screenPos);
        GameObject.Find("gear").transform.position = WorldPos;
        
        // A stored steer of 15 gives 270 / 15 = 18; a stored 0 would give infinity.
        divider = 270f / PlayerPrefs.GetInt("steer",15);
        isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1;


        sound_carIdle = (AudioClip)Resources.Load("Sounds/Car Idle", typeof(AudioClip));
        handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
        // Setup the carIdle audio source play it back round.
        carIdle_audio = gameObject.AddComponent<AudioSource>();
        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.playOnAwake = false;
        carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
        carIdle_audio.volume = 0.2f;
        carIdle_audio.loop = true;
        // The idle loop starts after a 2-second delay; its pitch is then driven by the throttle in
        // Update.
        carIdle_audio.PlayDelayed(2);
    }
    public void ChangeTexture()
    {

        switch (CT)
        {
            case ControlsTexture.Truck:
                gas.renderer.material.mainTexture = TruckContorls;
                breakpad.renderer.material.mainTexture = TruckContorls;
                break;
            case ControlsTexture.Excuvator:
                gas.renderer.material.mainTexture = ExcuvatorControls;
                breakpad.renderer.material.mainTexture = ExcuvatorControls;
                break;
        }
       
    }
    /// <summary>
    /// These flags are only set here and in SoundStop; this class never reads them.
    /// </summary>
    public void SoundPlayOneTime()
    {
        soundPlay = false;
        soundStopFlag = true;
    }
    public void SoundStop()
    {
        carIdle_audio.Stop();
        soundStopFlag = false;
        soundPlay = true;
    }

    public void isGameStarted(bool started)
    {
        isGameStart = started;
    }
    
    public void Default()
    {
        gear.animation.Play("GearUpAnimation");
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameController.isGameover)
        {                       
            ray = hcamera.ScreenPointToRay(Input.mousePosition);	//Take the current mouse position and store it as a Ray object
            if (Input.touchCount > 0)
            {
                ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
            }
            // The centre of mass is reset every frame because braking moves it to
            // Center_of_Mass_Break.
            rigidbody.centerOfMass = Center_of_Mass; //assigning the  cordinates of the centor of mass the actual rigidbody       

            //making  the bottons to down and up when touch 
            gas.transform.localRotation = Quaternion.Euler(90, 180, 0);
            breakpad.transform.localRotation = Quaternion.Euler(90, 180, 0);
            // Power and brake start at zero each frame and are rebuilt from the apply flags below,
            // so releasing a control needs no extra reset.
            power = 0.0f;   //assinging 0.0f to moving power 
            brake = 0.0f;   //assigning 0.0f to break power 
            int inp = 0, count = Input.touchCount;
            if (count == 0)   //checking for the touch count zero
            {
                // With no touches on a phone, both pedals are released.
                if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer) //if platform is iphone or android
                {
                    power = 0.0f;
                    brake = 0.0f;
                    apply_brakes = false;
                    apply_gas = false;
                }
            }
            touchDown = false;            
            // The mouse path is taken in the OSX or Windows editor; any other platform uses touch
            // input.
            if (platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor)
            {
                ray = hcamera.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray, out hit))
                {
                    if (Input.GetMouseButton(0))
                    {
                        // The ignition tap clears EngineStart, which the mouse path's horn checks.
                        if (hit.collider.gameObject == hornButton && !EngineStart)
                        {
                            audio.PlayOneShot(hornSound);
                        }
                        if (hit.collider.gameObject.name == "Gas")
                        {
                            apply_gas = true;
                            apply_brakes = false;
                            touchDown = true;
                        }
                    }
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (hit.collider.gameObject == StartTheCarText)
                        {
                            StartEngine();
                        }
                        if (hit.collider.gameObject.name == "Break") //applying brakes when brake rotator touch down
                        {
                            apply_brakes = true;
                            apply_gas = false;
                        }
                        if (hit.collider.gameObject.name == "Gearlevel")//if forward gear is true we can move  forward else backward
                        {
                            if (isForwardGear)
                            {                            
                                hit.collider.gameObject.animation.Play("GearDownAnimation");
                                
                            }
                            else
                            {
                                hit.collider.gameObject.animation.Play("GearUpAnimation");
                               
                                    
                            }                            
                            // The gear flips once per press, so the animation played has to match
                            // the state before the flip.
                            isForwardGear = !isForwardGear; //change the gear state as walt
						}
                    }
                }
				//assign neutral value when gas or brake button touch up
                if (Input.GetMouseButtonUp(0))//if mouse button or touch pad touch up 
                {
					// A release anywhere lets go of both pedals, even off the pedal it began on.
					power = 0.0f;
					brake = 0.0f;
                    apply_brakes = false;
                    apply_gas = false;
                }                  
                if(touchDown){
                    // Pitch rises 0.01 per frame up to about 1.41 while the gas is held, and falls
                    // 0.02 per frame toward 1 when released.
                    if (carIdle_audio.pitch <= 1.4f)
                    {
                        carIdle_audio.pitch += 0.01f;
                    }
                }else if(!touchDown){
                    if (carIdle_audio.pitch > 1f)
                    {
                        carIdle_audio.pitch -= 0.02f;
                    }
                    else if (carIdle_audio.pitch < 0f)
                        carIdle_audio.pitch = 0.0f;
                }
            }

            else
            {
                bool found = false;
                for (; inp < count && !isGameOver; inp++)  //checking for the multi touch using for loop
                {
                    Touch t = Input.GetTouch(inp);
                    ray = hcamera.ScreenPointToRay(t.position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (t.phase == TouchPhase.Began)
                        {
                            if (hit.collider.gameObject == StartTheCarText)
                            {
                                StartEngine();
                            }
                            if (hit.collider.gameObject == hornButton && StartTheCar)
                            {
                                audio.PlayOneShot(hornSound);
                            }
                            if (hit.collider.gameObject.name == "Gas")
                            {
                                apply_gas = true;
                                apply_brakes = false;
                                touchDown = true;
                            }

                            if (hit.collider.gameObject.name == "Break") //applying brakes when brake rotator touch down
                            {
                                apply_brakes = true;
                                apply_gas = false;

                            }
                            if (hit.collider.gameObject.name == "Gearlevel")//if forward gear is true we can move  forward else backward
                            {
                                if (isForwardGear)
                                {
                                    hit.collider.gameObject.animation.Play("GearDownAnimation");
                                }
                                else
                                {
                                    hit.collider.gameObject.animation.Play("GearUpAnimation");


                                }

                                isForwardGear = !isForwardGear; //change the gear state as walt


                            }
                        }
                        //assign neutral value when gas or brake button touch up
                        if (t.phase == TouchPhase.Ended)//if touch pad touch up 
                        {

                            if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break")
                            {
                                power = 0.0f;
                                brake = 0.0f;
                                apply_brakes = false;
                                apply_gas = false;
                            }

                        }
                        


                    }

                }
                // This second pass looks for any touch still on Gas, so the gas stays on while
                // held even after its Began frame.
                touchDown = false;
                       for (int w = 0; w < count && !isGameOver; w++)  //checking for the multi touch using for loop
                    {
                        Touch t = Input.GetTouch(w);
                        ray = hcamera.ScreenPointToRay(t.position);
                        if (Physics.Raycast(ray, out hit))
                        {
                            if (hit.collider.gameObject.name == "Gas")
                            {
                                
                                touchDown = true;
                                break;

                            }
                        }
                    }
                    // The throttle is reasserted only while pitch is at or below 1.4, so at the
                    // pitch ceiling gas is left to the earlier flags.
                    if (carIdle_audio.isPlaying && touchDown)
                    {
                        if (carIdle_audio.pitch <= 1.4f)
                        {
                            carIdle_audio.pitch += 0.01f;
                            apply_gas = true;
                            apply_brakes = false;
                        }
                    }
                    else if (carIdle_audio.isPlaying && !touchDown)
                    {
                        if (carIdle_audio.pitch >= 1f)
                        {
                            carIdle_audio.pitch -= 0.02f;
                            power = 0;
                            brake = 0;
                            apply_gas = false;
                        }
                        
                    }
                }
          
            // Gas wins over brake; braking only applies when gas is off.
            if (apply_gas)  //if we touch down the gas button, we will move either forward or backward
            {
                gas.transform.localRotation = Quaternion.Euler(65, 180, 0);
                if (isForwardGear)
                {
                    power = 0.6f;
                }
                else
                {
                    power = -0.6f;
                }
           }
            else if (apply_brakes) //if we touch down the brake button the car will hold
            {
                breakpad.transform.localRotation = Quaternion.Euler(65, 180, 0);
                rigidbody.centerOfMass = Center_of_Mass_Break;
                // Brake torque scales with mass, for example mass 1000 gives 18500.
                brake = rigidbody.mass * 18.5f;
            }
            // The sign of power carries the gear: plus or minus 0.6 times enginePower.
            power = power * enginePower;
            GetCollider(0).steerAngle = steer;
            GetCollider(1).steerAngle = steer;
            if (brake > 0.0f)
            {

                GetCollider(0).brakeTorque = brake;
                GetCollider(1).brakeTorque = brake;
                GetCollider(2).brakeTorque = brake;
                GetCollider(3).brakeTorque = brake;
                GetCollider(0).motorTorque = 0.0f;
                GetCollider(1).motorTorque = 0.0f;
                GetCollider(2).motorTorque = 0.0f;
                GetCollider(3).motorTorque = 0.0f;
            }
            else //if we are moving the brake torque set as zero
            {
                GetCollider(0).brakeTorque = 0.0f;
                GetCollider(1).brakeTorque = 0.0f;
                GetCollider(2).brakeTorque = 0.0f;
                GetCollider(3).brakeTorque = 0.0f;
                GetCollider(0).motorTorque = 0.0f;
                GetCollider(1).motorTorque = 0.0f;
                GetCollider(2).motorTorque = power;//to move forward or backward we adding motorTorque
                GetCollider(3).motorTorque = power;

                // The rear pair drives; four-wheel drive powers the front pair too.
                if (isFourWheelDrive)
                {
                    GetCollider(0).motorTorque = power;
                    GetCollider(1).motorTorque = power;
                }

            }

            switch (SetStyleofvehicle)
            {
                case SetCarStyle.Simple:
                    MoveTheTyres();
                    break;
                case SetCarStyle.Chain:
                    transform.animation["chainAnimation"].wrapMode = WrapMode.Loop;
                    transform.animation["chainAnimation"].layer = 0;
                    transform.animation.Play("chainAnimation");
                    // Animation speed follows wheel rpm times 6, which is degrees per second,
                    // scaled by the frame time.
                    transform.animation["chainAnimation"].speed = GetCollider(0).rpm * 6f * Time.deltaTime;
                    break;
            }

             if (Time.timeSinceLevelLoad - timeToCollide > 0.5f && !isCollisionEnable)
                {
                    isCollisionEnable = true;

                }
        }
    }


    /// <summary>
    /// The ignition: sounds Carignition, sets the flags that the horn checks on both input paths and
    /// hides the ignition button.
    /// </summary>
    void StartEngine()
    {
        audio.PlayOneShot(Carignition);
        StartTheCar = true;
        EngineStart = false;
        StartTheCarText.SetActive(false);
    }

    public void stopAllSounds()
    {
        carIdle_audio.Stop();
    }

    //Generic Function to rotate the wheels of the car
    public void MoveTheTyres()
    {
        frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0);
        frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);
        // Multiplying rpm by 6 gives degrees per second (360 / 60), and Time.deltaTime turns that
        // into degrees per frame.
        tyre[0].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
        tyre[1].Rotate(GetCollider(1).rpm * 6 * Time.deltaTime, 0, 0);
        tyre[2].Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0, 0);
        tyre[3].Rotate(GetCollider(3).rpm * 6 * Time.deltaTime, 0, 0);
        // A dumper needs tyre to hold 6 entries; its extra rear tyres copy the rpm of wheels 2 and
        // 3.
        if (isDumper){        
            tyre[4].Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0, 0);
            tyre[5].Rotate(GetCollider(3).rpm * 6 * Time.deltaTime, 0, 0);
        }
    }

    /// <summary>
    /// GetComponent runs on every call, several times per frame.
    /// </summary>
    WheelCollider GetCollider(int n)
    {
        return wheels[n].gameObject.GetComponent<WheelCollider>();
    }


    /// <summary>
    /// Pausing holds every wheel with a brake torque of 0.9 times the mass; isPaused itself is not
    /// read in this class.
    /// </summary>
    public void Pause(bool val)
    {
        isPaused = val;
        power = 0.0f;
        brake = 0.0f;
        apply_brakes = false;
        apply_gas = false;
        GetCollider(0).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(1).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(2).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(3).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(2).motorTorque = 0.0f;
        GetCollider(3).motorTorque = 0.0f;
    }//end of pause function


    //gameoverfrom crash
    void SetGameOverWithCrash(bool val)
    {
        isGameOver = val;

    }
    void OnCollisionEnter(Collision collision)
    {

    }
   

    void OnCollisionStay(Collision collision)
    {

    }
    

    /// <summary>
    /// These helpers look only at the first touch.
    /// </summary>
    bool isTouchDown()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                return true;
            }

        }
        return false;
    }

    bool isTouchMoved()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                return true;
            }

        }
        return false;
    }

    bool isTouchEnded()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                return true;
            }

        }
        return false;
    }
    bool touchDown;   
}
