/*
 * Opens the end-of-level and pause panels and shows or hides the controls that fit the current
 * scene and vehicle. Success, failure, game-over and time-up each call ShowAdd, set
 * TimeController.isGamePaused, show their panel over allBG and call DisableVehControls(false).
 * Pausing only toggles the panels and controls, and Btn_Resume reverses it and restores
 * Time.timeScale. DisableVehControls chooses its objects from the scene build index and the static
 * TimeController.isCar and isTruck flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDialogs : MonoBehaviour {
    private int[] timeToCompleteLevels = new int[] {0,0,0, 10, 160, 140, 120, 100, 120, 130, 145, 150, 165 };
    private int cash;
	public GameObject success;
    public GameObject failed;
    public GameObject timesup;
    public GameObject gameover;
    public GameObject paused;
    public GameObject allBG;
    public GameObject carcamera;
    public GameObject carConverButton;
    public GameObject robootConvertButton;
    public GameObject carControls;
    public GameObject joyStick;
    public GameObject truckControlls;
    public GameObject robot;
    public GameObject car;
    public GameObject planeleftControll;
    public GameObject planerightControll;
    public GameObject planebreakControll;
    public GameObject planebagControll;
    public GameObject planehandleControll;
    public GameObject truck;
    public GameObject gearpad;
    public GameObject breakpad;
    public GameObject racepad;
    public GameObject siren;
    public TextMesh timesuccess;
    public TextMesh timefail;
    public TextMesh tmcash;
    public GameObject btn_Paused;
    public static bool ads = false;
	public GameObject joystickcontrols;
    /// <summary>
    /// Static, so it survives a scene load. Btn_Restart sets it and every GameDialogs Update clears
    /// it, so it reads true only until such an Update runs.
    /// </summary>
    public static bool restartcar = false;
	public GameObject loading;
	// Use this for initialization
	void Start () {
		// Time.timeScale is global and persists across scene loads, and other scripts set it to 0
		// on dialogs, so each scene starts at 1.
		Time.timeScale = 1f;
        GoogleMobileAdsDemoScript.RequestInterstitial();
        // This overwrites any inspector value; Find returns null when the path is missing or
        // inactive.
        btn_Paused = GameObject.Find("controllers/pause");
        tmcash.text = PlayerPrefs.GetInt("myCash").ToString();
    }
	
	// Update is called once per frame
	void Update () {
        restartcar = false;
        Debug.Log("buttonEnabling is = " + TimeController.buttonEnabling);
    }

    public void ShowAdd()
    {
        GoogleMobileAdsDemoScript.ShowInterstitial();
        // Unity's boolean test on the object is false when it is null or destroyed, so a missing
        // pause button is skipped.
        if (btn_Paused) { 
            btn_Paused.SetActive(false);
        }
    }
    public void Dia_Success()
    {
        ShowAdd();

        TimeController.isGamePaused = true;
		success.SetActive (true);
		allBG.SetActive (true);
        DisableVehControls(false);
        // Progress is the build index minus one and is only ever raised. In scene 6 with LevelOpen
        // 3 it stores 5; with LevelOpen 7 it keeps 7.
        if (PlayerPrefs.GetInt("LevelOpen") < Application.loadedLevel-1) {
            PlayerPrefs.SetInt("LevelOpen", Application.loadedLevel-1);
        }
    }

    public void Dia_Failed()
    {
        ShowAdd();
        TimeController.isGamePaused = true;
        // Hidden here because DisableVehControls(false) leaves this button untouched when isCar is
        // false.
        robootConvertButton.SetActive(false);
        failed.SetActive(true);
        allBG.SetActive(true);
        DisableVehControls(false);
    }

    /// <summary>
    /// Does not change Time.timeScale or isGamePaused; Btn_Resume handles those when the panel
    /// closes.
    /// </summary>
    public void Dia_Paused(bool show)
    {
        paused.SetActive(show);
        allBG.SetActive(show);
        DisableVehControls(!show);
    }

    public void Dia_GameOver()
    {
        ShowAdd();
        TimeController.isGamePaused = true;
        gameover.SetActive(true);
        allBG.SetActive(true);
        DisableVehControls(false);
    }
    
    public void Dia_TimesUp()
    {
        ShowAdd();
        TimeController.isGamePaused = true;
		timesup.SetActive (true);
		allBG.SetActive (true);
        DisableVehControls(false);
    }

    /// <summary>
    /// true shows and false hides. The scene index picks a group: robot-or-car scenes, plane
    /// scenes, or truck scenes. An unlisted index changes nothing.
    /// </summary>
    public void DisableVehControls(bool enable)
    {
        if (Application.loadedLevel == 3
             || Application.loadedLevel == 6
             || Application.loadedLevel == 7
             || Application.loadedLevel == 10
             || Application.loadedLevel == 11
             || Application.loadedLevel == 14
             || Application.loadedLevel == 15)
        {
            // With isCar false, the robot's radar, joystick and car-convert button switch.
            // Otherwise the car's radar and controls switch, plus the robot-convert button unless
            // a truck is driven.
            if (TimeController.isCar == false)
            {
                carConverButton.SetActive(enable);
                robot.GetComponent<RadarSystem>().enabled = enable;
                joyStick.SetActive(enable);
            }
            else if (TimeController.isCar == true)
            {
                car.GetComponent<RadarSystem>().enabled = enable;
                carControls.SetActive(enable);
                if (TimeController.isTruck == false)
                {
                    robootConvertButton.SetActive(enable);
                }
            }
        }
        else if (Application.loadedLevel == 5
                || Application.loadedLevel == 9
                || Application.loadedLevel == 13
                || Application.loadedLevel == 17)
        {
            planebagControll.GetComponent<Image>().enabled = enable;
            planebreakControll.GetComponent<Image>().enabled = enable;
            planehandleControll.GetComponent<Image>().enabled = enable;
            planeleftControll.GetComponent<Image>().enabled = enable;
            planerightControll.GetComponent<Image>().enabled = enable;
            // Find returns null for a missing or inactive AircraftPropeller, and GetComponent then
            // throws.
            GameObject.Find("AircraftPropeller").GetComponent<RadarSystem>().enabled = enable;
        }
        else if (Application.loadedLevel == 4
                || Application.loadedLevel == 8
                || Application.loadedLevel == 12
                || Application.loadedLevel == 16)
        {
            // isTruck is tested before isCar, so the truck's controls take priority when both
            // flags are true.
            if (TimeController.isTruck == true)
            {
                truck.GetComponent<RadarSystem>().enabled = enable;
                carControls.SetActive(enable);
            }
            else if (TimeController.isCar == false)
            {
                carConverButton.SetActive(enable);
                robot.GetComponent<RadarSystem>().enabled = enable;
                joyStick.SetActive(enable);
            }
            else if (TimeController.isCar == true)
            {
                car.GetComponent<RadarSystem>().enabled = enable;
                carControls.SetActive(enable);
                if (TimeController.isTruck == false)
                {
                    robootConvertButton.SetActive(enable);
                }
            }
        }
    }
   public void Btn_Main()
    {
        Application.LoadLevel(0);
    }

    public void Btn_Restart()
    {
        // loading and joystickcontrols are objects of the current scene, switched right after the
        // load request.
        Application.LoadLevel(Application.loadedLevel);
		loading.SetActive(true);
		joystickcontrols.SetActive(false);
        restartcar = true;
    }

    public void Btn_Next()
    {
        // The next level is simply the next build index.
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    public void Btn_Resume()
    {
        // Closing the pause panel restores the controls; time is restarted at normal speed.
        Dia_Paused(false);
        TimeController.isGamePaused = false;
        Time.timeScale = 1.0f;
    }

}
