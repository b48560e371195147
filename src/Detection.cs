/*
 * Drives one vehicle's part of a staged level, with the ChooseTheCar flags picking which branches
 * of Update and OnTriggerEnter run. A truck or excavator finds its parking spot by a downward
 * raycast, the dumper and steam roller reveal road patches in order as their triggers touch them,
 * and a car ends the game four seconds after it starts moving. A finished stage either calls
 * GameOverMessage(2) on the UiCamera's GameController, or frees the next vehicle's physics,
 * retargets the main camera's SmoothFollow and sets that vehicle's IsdialogeShow, and then
 * destroys this component. The excavator's dig is a chain of timed coroutines started by clicks on
 * ExcuvateButton.
 */
using UnityEngine;
using System.Collections;

public class Detection : MonoBehaviour {

	// Use this for initialization
	void Start () {
 		// Resets the dig cycle state. scaler takes the front heap's current height so each dig
 		// shrinks it from there; with no FrontHeap assigned it keeps its default of zero.
 		IsreadyToMove=false;
		Isexcuvator=true;
		if(ExcuvatorSettings.FrontHeap)
		scaler=ExcuvatorSettings.FrontHeap.transform.localScale.y;
		isdig=false;
		isFallen=false;
		MoveBack=false;
		manytimes=0;
		IsReady=false;
}

[System.Serializable]
public struct Settings
	{
	public bool  IsForTruckTrailer;
	public bool  IsForExcuvator;
	public bool  IsForCar;
	public bool  IsForDumper;
	public bool  IsForSteamRoller;
	}
[System.Serializable]
public struct Truck
	{
	public GameObject NextControlTobeGiven;
	public GameObject  BackTrailer;
	public GameObject  TruckParking;
	public GameObject TruckArrow;
	public GameObject ArrowTarget;
	public bool IsForGameOver;
	public bool IsforShiftControl;

	}

[System.Serializable]
public struct Excuvator
	{
	public GameObject NextControltoBegiven;
	public GameObject dumperArrow;
	public GameObject ExcuvatorArrowTarget;
	public GameObject ExcuvatorArrow;
	public bool IsForGameOver;
	public bool IsforShiftControl;
	public GameObject ExcuvatorParking;
	public GameObject SandHeap;
	public GameObject SideHeap;
	public GameObject ExcuvatorPosition;
	public bool Isleft;
	public bool Isright;
	public bool IsForward;
	public GameObject ExcuvatorBody;
	public GameObject ExcuvateButton;
	public GameObject MudParticles;
	public GameObject SandInScoob;
	public GameObject FrontHeap;
	}
[System.Serializable]
public struct Car
	{
	public GameObject Parking;
	}
[System.Serializable]
public struct Dumper
	{
	public Transform []RoadPatches;
	public GameObject DumperParking;	
	public GameObject DustParticles;
	public GameObject finalRoad;
	public bool  isForShiftControl;
	public bool  isForGameOver;
	public GameObject  NextcontrolTobeGiven;
	public GameObject  Arrow;
	public Sprite DumperObjective;
	}
[System.Serializable]
public struct SteamRoller
	{
public Transform []FinalRoad;
public GameObject SteamRollerParking;
public GameObject  Arrow;
	public Sprite SteamerObjective;
	}

RaycastHit hit;
bool  IsreadyToMove;
bool  Isexcuvator;
public Camera  Hcamera;
float scaler;
bool isdig;
bool isFallen;
bool MoveBack;
Quaternion temprotation;
/// <summary>
/// Counts completed dig cycles and is raised in Reset; the excavator stage ends when it equals
/// totoltime.
/// </summary>
int manytimes;
public int totoltime;
bool IsReady;
float StartTime;
/// <summary>
/// Index of the next road patch the dumper or steam roller must enter; patches entered out of this
/// order are ignored.
/// </summary>
public int BeginerRoadcounter;
public Transform[] Targets;
/// <summary>
/// Index into Targets for the guidance arrow; once it equals Targets.Length the arrow points at the
/// parking spot instead.
/// </summary>
public int targetCounter;
public Settings ChooseTheCar;
public bool IsdialogeShow;
public GameObject  Dialoge;
/// <summary>
/// Static, so one value is shared by every Detection instance; it is true from when a dialog is
/// shown until its first child is clicked.
/// </summary>
public static bool DialogeAppeared;
public Truck Truckproperties;
public Excuvator ExcuvatorSettings;
public Car Carsettings;
public Dumper dumper;
public SteamRoller steamRoller;

	IEnumerator RotateCamera()
	{
		yield return new WaitForSeconds(2);
	}

	/// <summary>
	/// Runs once DigDown's clip has finished: puts sand in the scoop and lowers the front heap's
	/// height by 0.13. A starting height of 0.5 goes to 0.37, 0.24, 0.11 and then -0.02, so the
	/// fourth dig empties the heap, freezes this body, hides the button and hands the camera and
	/// driving to NextControltoBegiven. Waitandfall is started in either case.
	/// </summary>
	IEnumerator DigAnimationComplete(){
		yield return new WaitForSeconds(this.animation["DigDown"].clip.length);
		IsreadyToMove=true;
		ExcuvatorSettings.SandInScoob.SetActive(true);
		scaler-=0.13F;
		if(scaler>=0)
		ExcuvatorSettings.FrontHeap.transform.localScale=new Vector3(ExcuvatorSettings.FrontHeap.transform.localScale.x,scaler,ExcuvatorSettings.FrontHeap.transform.localScale.z);
		else
		{
		ExcuvatorSettings.FrontHeap.transform.localScale=new Vector3(0,0,0);
		rigidbody.isKinematic=true;
		ExcuvatorSettings.SandInScoob.SetActive(false);
		ExcuvatorSettings.ExcuvateButton.SetActive(false);
		ExcuvatorSettings.dumperArrow.SetActive(true);
		GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget(ExcuvatorSettings.NextControltoBegiven.transform);
		ExcuvatorSettings.NextControltoBegiven.transform.rigidbody.isKinematic=false;
		ExcuvatorSettings.NextControltoBegiven.gameObject.GetComponent<CarController>().enabled=true;
		ExcuvatorSettings.NextControltoBegiven.gameObject.GetComponent<Rotation>().enabled=true;
		GameObject.Find("Main Camera").GetComponent<SmoothFollow>().height=8.5F;
		Destroy(this);
		}
		StartCoroutine("Waitandfall");
	}

	/// <summary>
	/// A second after the dig, this sets isdig so the next click on the button runs the Digup
	/// branch, and it re-enables the collider that the click disabled.
	/// </summary>
	IEnumerator Waitandfall()
	{
		yield return new WaitForSeconds (1);
		isdig=true;
		ExcuvatorSettings.ExcuvateButton.GetComponent<BoxCollider>().enabled=true;
	}

	/// <summary>
	/// Waits a quarter of Digup's clip, then swaps the sand in the scoop for mud particles and
	/// clears IsreadyToMove to stop the swing. HideDirt, MoveToBackState and Reset then follow
	/// after delays of 1, 1 and 1.5 seconds.
	/// </summary>
	IEnumerator DirtandFall(){
		yield return new WaitForSeconds (this.animation["Digup"].clip.length/4);
		IsreadyToMove=false;
		ExcuvatorSettings.SandInScoob.SetActive(false);
		ExcuvatorSettings.MudParticles.SetActive(true);
		StartCoroutine("HideDirt");
	}

	IEnumerator HideDirt(){
		yield return new WaitForSeconds (1);
		ExcuvatorSettings.SideHeap.transform.localScale=new Vector3(ExcuvatorSettings.SideHeap.transform.localScale.x+0.0081F	,ExcuvatorSettings.SideHeap.transform.localScale.y+0.1F,ExcuvatorSettings.SideHeap.transform.localScale.z+0.0081F);
		ExcuvatorSettings.MudParticles.SetActive(false);
		ExcuvatorSettings.SideHeap.SetActive(true);
		StartCoroutine("MoveToBackState");
	}

	IEnumerator MoveToBackState(){
		yield return new WaitForSeconds (1);
		MoveBack=true;
		StartCoroutine("Reset");
	}

	/// <summary>
	/// Ends a cycle: isdig goes false so the next click starts DigDown again, and manytimes counts
	/// the finished cycle.
	/// </summary>
	IEnumerator Reset(){
		yield return new WaitForSeconds (1.5F);
		isdig=false;
		ExcuvatorSettings.ExcuvateButton.GetComponent<BoxCollider>().enabled=true;
		manytimes=manytimes+1;
	}

	// Update is called once per frame
	void Update () {
		if(ChooseTheCar.IsForTruckTrailer)
		{
		// Looks at most 30 units straight down; the stage completes only when the collider under
		// the truck is the TruckParking object.
		if(Physics.Raycast(transform.position,-Vector3.up,out hit,30)){
				if(hit.collider.gameObject==Truckproperties.TruckParking)
				{
				if(Truckproperties.IsforShiftControl)
					{
					ExcuvatorSettings.ExcuvateButton.SetActive(true);
					this.transform.rigidbody.isKinematic=true;
					GameObject nextVehicle = Truckproperties.NextControlTobeGiven;
					// The next vehicle gets its Rigidbody only at this point, with mass 1500 and
					// drag 0.3, before its CarController is enabled.
					Rigidbody nextRigidbody = nextVehicle.AddComponent<Rigidbody>();
					nextRigidbody.mass=1500;
					nextRigidbody.drag=0.3F;
					nextVehicle.GetComponent<CarController>().enabled=true;
					GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget(nextVehicle.transform);
					nextVehicle.GetComponent<Detection>().IsdialogeShow=true;
					GameObject.Find("Main Camera").GetComponent<SmoothFollow>().distance=8.3F;
					GameObject.Find("Main Camera").GetComponent<SmoothFollow>().height=5F;
					Truckproperties.BackTrailer.animation.Play("Up");
					nextVehicle.transform.parent=null;
				    Truckproperties.TruckArrow.SetActive(false);
					ExcuvatorSettings.ExcuvatorArrow.SetActive(true);
					Destroy(this.GetComponent<CarController>());
					Destroy(this);
				}
					if(Truckproperties.IsForGameOver)
					{
					GameObject.Find("UiCamera").GetComponent<GameController>().GameOverMessage(2);
					Destroy(this);
					}
				}
			
		}
		Truckproperties.TruckArrow.transform.LookAt(Truckproperties.ArrowTarget.transform);
		}
		if(ChooseTheCar.IsForExcuvator)
		{
		// Isexcuvator stays true only until the parking spot is found, so the snap to
		// ExcuvatorPosition happens once.
		if(Isexcuvator)
		if(Physics.Raycast(transform.position,-Vector3.up,out hit,30000))
			{
		Debug.DrawLine(transform.position,hit.point,Color.red);
			if(hit.collider.gameObject==ExcuvatorSettings.ExcuvatorParking)
			{
				this.transform.rigidbody.isKinematic=true;
				transform.position=ExcuvatorSettings.ExcuvatorPosition.transform.position;
				transform.rotation = ExcuvatorSettings.ExcuvatorPosition.transform.rotation;
				ExcuvatorSettings.ExcuvateButton.SetActive(true);
				Destroy(transform.GetComponent<CarController>());
				StartCoroutine("RotateCamera");
				Isexcuvator=false;
			}
		}
		// Clicks are read through Hcamera; nothing happens unless the mouse ray hits some collider
		// on the frame the left button goes down.
		Ray ray = Hcamera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit))
		{
		if(Input.GetMouseButtonDown(0))
			{
				// isdig changes only inside coroutines, so a single click can never satisfy both
				// this branch and the Digup branch below.
				if(hit.collider.gameObject==ExcuvatorSettings.ExcuvateButton && !isdig && !isFallen)	
				{
					this.animation["DigDown"].layer=1;
					this.animation["DigDown"].wrapMode=WrapMode.Once;
					this.animation.Play("DigDown");
					ExcuvatorSettings.ExcuvateButton.GetComponent<BoxCollider>().enabled=false;
					MoveBack=false;
					StartCoroutine("DigAnimationComplete");
				}
			if(hit.collider.gameObject==ExcuvatorSettings.ExcuvateButton && isdig)
				{
					this.animation["Digup"].layer=1;
					this.animation["Digup"].wrapMode=WrapMode.Once;
					this.animation.Play("Digup");
					ExcuvatorSettings.ExcuvateButton.GetComponent<BoxCollider>().enabled=false;
					StartCoroutine(DirtandFall());
					Debug.Log("Clicked");
				}
			}
	}
		// This is checked every frame, not just on clicks; with totoltime at zero it fires at
		// once, before any dig.
		if(ExcuvatorSettings.IsforShiftControl && manytimes==totoltime)
			{
			GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget(ExcuvatorSettings.NextControltoBegiven.transform);
			ExcuvatorSettings.NextControltoBegiven.GetComponent<Detection>().IsdialogeShow=true;
			ExcuvatorSettings.NextControltoBegiven.rigidbody.isKinematic=false;
			ExcuvatorSettings.ExcuvateButton.SetActive(false);
			Destroy(this);
			}
			if(ExcuvatorSettings.IsForGameOver  && manytimes==totoltime)
			{
			GameObject.Find("UiCamera").GetComponent<GameController>().GameOverMessage(2);
			Destroy(this);
			}
		ExcuvatorSettings.ExcuvatorArrow.transform.LookAt(ExcuvatorSettings.ExcuvatorArrowTarget.transform);
		}

		if(ChooseTheCar.IsForCar)
		{
		// While the car is kinematic, StartTime tracks the current time; once physics frees it,
		// StartTime stops updating. A car released at 10 seconds ends the game on the first frame
		// after 14.
		if(transform.rigidbody.isKinematic)
		StartTime=Time.time;
		else if(StartTime +4<Time.time)
		{
		GameObject.Find("UiCamera").GetComponent<GameController>().GameOverMessage(2);
		Destroy(this);
		}
		}
		// During the lift the excavator body eases toward a yaw of -90 or 90 degrees, covering a
		// fraction Time.deltaTime*2 of the remaining angle each frame; MoveBack then eases it back
		// to 0.
		if(IsreadyToMove)
		{

		if(ExcuvatorSettings.Isleft)
		{		
		ExcuvatorSettings.ExcuvatorBody.transform.localRotation=Quaternion.Slerp(ExcuvatorSettings.ExcuvatorBody.transform.localRotation,Quaternion.Euler(0,-90,0),Time.deltaTime*2.0F);
		}
		if(ExcuvatorSettings.Isright)
		{
		ExcuvatorSettings.ExcuvatorBody.transform.localRotation=Quaternion.Slerp(ExcuvatorSettings.ExcuvatorBody.transform.localRotation,Quaternion.Euler(0,90,0),Time.deltaTime*2.0F);
		}
		}
		if(MoveBack)
		ExcuvatorSettings.ExcuvatorBody.transform.localRotation=Quaternion.Slerp(ExcuvatorSettings.ExcuvatorBody.transform.localRotation,Quaternion.Euler(0,0,0),Time.deltaTime*2.0F);

		if(ChooseTheCar.IsForDumper)
		{
		Ray ray = Hcamera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit))
		{
			if(Input.GetMouseButtonDown(0))
			{
				// Clicking the dialog's first child closes it, clears DialogeAppeared and sets
				// Time.timeScale back to 1.
				if(hit.collider.gameObject==Dialoge.transform.GetChild(0).gameObject)
				{
					DialogeAppeared=false;
					Time.timeScale=1;
					Dialoge.SetActive(false);
				}
			}
		}
			// The previous vehicle sets IsdialogeShow at hand-off and this block clears it, so the
			// dialog opens once.
			if(IsdialogeShow)
				{
				Dialoge.SetActive(true);
				IsdialogeShow=false;
				DialogeAppeared=true;
				}
			// targetCounter rises with each patch, so the arrow follows Targets in order and turns
			// to DumperParking once all have been passed.
			if(targetCounter==Targets.Length)
			{
			dumper.Arrow.transform.LookAt(dumper.DumperParking.transform);
			}
			else
			{
			dumper.Arrow.transform.LookAt(Targets[targetCounter].gameObject.transform);
			}
		}
		if(ChooseTheCar.IsForSteamRoller)
		{
		if(IsdialogeShow)
				{
				Dialoge.SetActive(true);
				IsdialogeShow=false;
				DialogeAppeared=true;
				}
			Ray ray = Hcamera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit))
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(hit.collider.gameObject==Dialoge.transform.GetChild(0).gameObject)
				{
					DialogeAppeared=false;
					Time.timeScale=1;
					Dialoge.SetActive(false);
				}
			}
		}
			if(targetCounter==Targets.Length)
			{
			steamRoller.Arrow.transform.LookAt(steamRoller.SteamRollerParking.transform);
			}
			else
			{
			steamRoller.Arrow.transform.LookAt(Targets[targetCounter].gameObject.transform);
			}
		}
	}
	/// <summary>
	/// Set after the dumper enters a non-final patch, so OnTriggerStay in a Check-tagged area turns
	/// the dust on; OnTriggerExit clears it.
	/// </summary>
	bool isEnter;
	void OnTriggerEnter(Collider collider)
	{

	if(ChooseTheCar.IsForDumper)
	{
		// Only the patch at BeginerRoadcounter counts. Its mesh is revealed and its collider
		// disabled so it cannot trigger twice.
		if(collider.gameObject==dumper.RoadPatches[BeginerRoadcounter].gameObject)
		{
		collider.GetComponent<MeshRenderer>().enabled=true;
		// With three patches, indices 0 and 1 take the else branch, and index 2 plays Load and
		// shows the parking spot without advancing BeginerRoadcounter.
		if(BeginerRoadcounter==dumper.RoadPatches.Length-1)
		{
		this.animation.Play("Load");
		dumper.DumperParking.SetActive(true);
		dumper.RoadPatches[BeginerRoadcounter].gameObject.GetComponent<BoxCollider>().enabled=false;
		targetCounter++;
		}
		else
		{
			// The patch's object name must parse as an integer, since Convert.ToInt32 throws
			// otherwise. The patch named 1 starts the dust and the Unload animation.
			if(System.Convert.ToInt32(dumper.RoadPatches[BeginerRoadcounter].gameObject.name)==1)
			{
			dumper.DustParticles.SetActive(true);
			this.animation.Play("Unload");
			}
			isEnter=true;
			ExcuvatorSettings.SideHeap.transform.localScale=new Vector3(ExcuvatorSettings.SideHeap.transform.localScale.x	,ExcuvatorSettings.SideHeap.transform.localScale.y-40,ExcuvatorSettings.SideHeap.transform.localScale.z);
			dumper.RoadPatches[BeginerRoadcounter].gameObject.GetComponent<BoxCollider>().enabled=false;
			BeginerRoadcounter=BeginerRoadcounter+1;
			targetCounter++;
		}
		}
		// Any trigger tagged parking ends the dumper stage, with game over or a hand-off to
		// NextcontrolTobeGiven depending on the flags.
		if(collider.gameObject.tag == "parking")
			{
			if(dumper.isForGameOver)
			{
			transform.rigidbody.isKinematic=true;
			GameObject.Find("UiCamera").GetComponent<GameController>().GameOverMessage(2);
			Destroy(this);
			}
			if(dumper.isForShiftControl){
				transform.rigidbody.isKinematic=true;
				GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget(dumper.NextcontrolTobeGiven.transform);
				dumper.NextcontrolTobeGiven.transform.rigidbody.isKinematic=false;
				dumper.finalRoad.SetActive(true);
				GameObject.Find("Main Camera").GetComponent<SmoothFollow>().height=6.5F;
				dumper.NextcontrolTobeGiven.GetComponent<Detection>().IsdialogeShow=true;
				Destroy(this);
				}
			}
	}
	if(ChooseTheCar.IsForSteamRoller)
	{
		// The steam roller follows the same in-order patch rule over FinalRoad but plays no
		// animations, and any parking-tagged trigger ends the game.
		if(collider.gameObject==steamRoller.FinalRoad[BeginerRoadcounter].gameObject)
		{
		collider.GetComponent<MeshRenderer>().enabled=true;
		if(BeginerRoadcounter==steamRoller.FinalRoad.Length-1)
		{
		steamRoller.FinalRoad[BeginerRoadcounter].gameObject.GetComponent<BoxCollider>().enabled=false;
		steamRoller.SteamRollerParking.SetActive(true);
		targetCounter++;
		}
		else
		{
			steamRoller.FinalRoad[BeginerRoadcounter].gameObject.GetComponent<BoxCollider>().enabled=false;
			BeginerRoadcounter=BeginerRoadcounter+1;
			targetCounter++;
		}
		
		}
		if(collider.gameObject.tag == "parking")
			{
			GameObject.Find("UiCamera").GetComponent<GameController>().GameOverMessage(2);
			Destroy(this);
			}
	}
				
}

	void OnTriggerStay(Collider collider)
	{
	// The dust stays on only while the dumper is inside a Check area after a patch entry has set
	// isEnter.
	if((collider.gameObject.tag == "Check") && isEnter && ChooseTheCar.IsForDumper)
		{
				dumper.DustParticles.SetActive(true);
		}
	}

			void OnTriggerExit(Collider collider)
	{
	if(collider.gameObject.tag == "Check" && ChooseTheCar.IsForDumper){
			dumper.DustParticles.SetActive(false);
			isEnter=false;}

	}
	
}
