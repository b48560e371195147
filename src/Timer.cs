/*
 * Measures level time as seconds since level load, minus a start offset and the total paused time.
 * It shows the time left for the current scene on the TimerDisplay text mesh. Toggle returns true
 * once per timeDelay interval, and Update then saves the elapsed seconds and asks GameController
 * for game-over message 1. pause and resume bracket a pause so that span is left out. Increment
 * and Decrement move the start offset.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	
	double start=-1;
	double startTime=-1;
	double seconds=-1;
	double start_paused_seconds=-1;
	double paused_seconds=-1;
	bool isStarted=false;
	bool isPaused;
	float timeDelay;
	GameObject TimeForDisplay;
	TextMesh TM;
	
	public void reset(){
		isStarted=false;
		start_paused_seconds=0;
		paused_seconds=0;
		isPaused=false;
		start=Time.timeSinceLevelLoad;
		startTime=0;
		
	}
	void Update(){
		// Toggle runs first on every frame, even after game over, and it refreshes seconds, which
		// the display below then reads.
		if (Toggle() && !GameController.isGameover) {
			PlayerPrefs.SetInt("time",(int)seconds);
			GameObject.Find("UiCamera").GetComponent<GameController>().GameOverMessage(1);
		}
		if (!isPaused && !GameController.isGameover) {
			// Entries are indexed by scene index minus 2: in scene 3 with 90 seconds allowed and
			// 30 elapsed, the display shows 60.
			int remainingTime = GameController.timePerLevel[Application.loadedLevel - 2] - (int)seconds;
			TM.text = remainingTime.ToString();
			PlayerPrefs.SetInt("time",(int)seconds);
		}

	}
	public void Start(){
		TimeForDisplay = GameObject.Find("TimerDisplay");
		TM = TimeForDisplay.GetComponent<TextMesh>();
		TM.color = Color.white;
		// reset clears the pause totals, and the lines after it mark the timer as started from
		// this moment.
		reset();
		
		startTime=0;
		start=Time.timeSinceLevelLoad;
		isStarted=true;
		isPaused=false;
	
	}
	
	
	public void pause(){

		start_paused_seconds=Time.timeSinceLevelLoad;
		isPaused=true;
	}
	
	public void resume(){

		isPaused=false;
		Debug.Log("Resume Called");
		// Pausing at 10 and resuming at 15 adds 5, so elapsed time continues from where it
		// stopped.
		paused_seconds+=(Time.timeSinceLevelLoad-start_paused_seconds);
	}
	
	public void SetTimeDuration(float t){
		timeDelay=t;
	}

	/// <summary>
	/// Adding t to start takes t off the elapsed time: start 5 at time 20 gives 15, and
	/// Increment(3) gives 12.
	/// </summary>
	public void Increment(float t){
		start+=t;
		if(start>Time.timeSinceLevelLoad){
			reset();
		}
	}
	public void Decrement(float t){
		// Like Increment, this resets only when elapsed time would go negative.
		start-=t;
		if(start>Time.timeSinceLevelLoad){
			reset();
		}
	}

	public int GetElapsedTime(){
		// While paused, the last computed value is returned, so the count stays frozen.
		if(!isPaused){
			seconds=Time.timeSinceLevelLoad-start-paused_seconds;
			return	(int)seconds;
		}
		else{
			return (int)seconds;
		}
	}


	public float GetElapsedSeconds(){
		if(!isPaused){
			seconds=Time.timeSinceLevelLoad-start-paused_seconds;
			return (float)seconds;
		}
		else{
			return (float)seconds;
		}
	}
	
	
	
	public bool Toggle(){
		if(!isPaused){
			seconds=Time.timeSinceLevelLoad-start-paused_seconds;
			// startTime records the last firing, so with a delay of 60 this fires at 60, then at
			// 120.
			if(seconds-startTime>= timeDelay){
				startTime=seconds;
				return (true);
			}
			else{
				return (false);
			}
		}else{
			return false;
		}
	}

}
