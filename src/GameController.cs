using UnityEngine;

/// <summary>
/// On the UiCamera beside the Timer: holds the level's state and time limits, ends the level with
/// its message, and owns the pause button, the restart button and the exit and restart dialogs.
/// </summary>
public class GameController : MonoBehaviour
{
    public static bool isGameover, isPaused;
    /// <summary>
    /// One time limit in seconds per level scene, from scene 2 on: Timer reads entry loadedLevel - 2.
    /// </summary>
    public static int[] timePerLevel = { 120, 150, 180, 210, 240, 270 };
    public GameObject pauseBtn, restartBtn;
    int message;    // 1 when the time is up, 2 when the level is won
    Timer timer;
    ConfirmationExitDialog exitDialog;
    ConfirmationRestartDialog restartDialog;
    Utils utils = new Utils();
    RaycastHit hit;

    void Start()
    {
        isGameover = false;
        isPaused = false;
        Time.timeScale = 1;
        timer = GetComponent<Timer>();
        timer.SetTimeDuration(timePerLevel[Application.loadedLevel - 2]);

        exitDialog = new ConfirmationExitDialog();
        exitDialog.Exit_Button_Yes_OnClick += Application.Quit;
        exitDialog.Exit_Button_No_OnClick += () => { exitDialog.Hide(); Pause(false); };
        restartDialog = new ConfirmationRestartDialog();
        restartDialog.Restart_Button_Yes_OnClick += () => Application.LoadLevel(Application.loadedLevel);
        restartDialog.Restart_Button_No_OnClick += () => { restartDialog.Hide(); Pause(false); };
    }

    void Update()
    {
        if (utils.isBackKeyPressed() && !isPaused)
        {
            Pause(true);
            exitDialog.Show();
        }
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit))
        {
            if (hit.collider.gameObject == pauseBtn && !exitDialog.isShown && !restartDialog.isShown)
                Pause(!isPaused);
            if (hit.collider.gameObject == restartBtn && !isPaused)
            {
                Pause(true);
                restartDialog.Show();
            }
        }
    }

    /// <summary>Pauses or resumes the timer, every vehicle and game time.</summary>
    void Pause(bool val)
    {
        isPaused = val;
        if (val)
            timer.pause();
        else
            timer.resume();
        foreach (CarController car in FindObjectsOfType(typeof(CarController)))
            car.Pause(val);
        Time.timeScale = val ? 0 : 1;
    }

    /// <summary>Ends the level: 1 when the time is up, 2 when the level is won.</summary>
    public void GameOverMessage(int type)
    {
        isGameover = true;
        message = type;
        foreach (CarController car in FindObjectsOfType(typeof(CarController)))
            if (car.carIdle_audio)
                car.stopAllSounds();
    }

    void OnGUI()
    {
        exitDialog.OnGUI();
        restartDialog.OnGUI();
        if (isGameover)
            GUI.Label(new Rect(Utils.getX(300), Utils.getY(200), Utils.getX(200), Utils.getY(80)), message == 1 ? "Time Up" : "Level Complete");
    }
}
