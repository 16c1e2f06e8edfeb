/*
 * Runs the level's countdown, HUD and in-level controls. Start reads the scene index to reset the
 * static flags, pick the time limit, and choose a truck or robot layout. Update shows a fixed cash
 * figure for that scene, turns screen taps into button actions by raycasting from cam, and counts
 * the timer down until it fires the times-up dialog. robootConvertion and carConvertion swap the
 * player between robot and car: one body is placed at the other's pose and the cameras, radar and
 * driving UI are toggled. The public static flags carry the pause, time-over, control-mode and
 * vehicle state for other scripts, and they survive scene loads, which is why Start clears them.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
public class TimeController : MonoBehaviour {


	
	public TextMesh timeTM; //Time Text Mesh.
	public float timeToCompleteLevel;  //Time to complete a level
	public static bool isTimeOver;       //Time over or not
	
	/// <summary>
	/// Set only by the pause-button tap and cleared only in Start; while true the countdown stops.
	/// </summary>
	public static bool isGamePaused;     //Game Paused or not
	
	
	/// <summary>
	/// Control-mode flags: each is set true by tapping its chooser button and none is cleared again
	/// until the next Start, so picking a second mode leaves both true.
	/// </summary>
	public static bool controlltilt;
	public static bool isCar;
	public static bool isTruck;
	public static bool controllbutton;
	public static bool controllsteer;
	
	
	
	public GameObject buttonPaused;      //Button Paused
	
	public GameObject camera;
	
	public GameObject carbutton;
	
	public GameObject cartilt;
	
	public GameObject carsteer;

	public GameObject controls;

	public GameObject settings;

	public Camera cam;

	private RaycastHit hit;

	private Ray ray;

	private static bool digCount;
	public static bool digCount2;
	
	public static bool levelCompl;

	public GameObject gamecontrol;
	
	private bool checkIt;

	public TextMesh cash;
	
	
	public GameObject Roboot;
	public GameObject Car;
	public GameObject carBtn;
	public GameObject robootBtn;
	public GameObject joyStick;

	public GameObject whiteRoboot;
	public GameObject yellowRoboot;
	public GameObject carCam;
	
	public GameObject gas;
	public GameObject brake;
	public GameObject handbrake;
	public GameObject right;
	public GameObject left;
	public GameObject kkmh;
	public GameObject rpm;
	public GameObject carcontrol;



	public GameObject loadedTruck;
	
	/// <summary>
	/// 1 after robootConvertion and 2 after carConvertion; Start does not reset it.
	/// </summary>
	public static int buttonEnabling=1;
	
	
	
	public static int  counter=1;
	public static int conversionCounter=1;//donot change till animation finnished

	/// <summary>
	/// Indexed by Application.loadedLevel in Start and in every Update, so with 23 entries the
	/// scene index must lie between 0 and 22.
	/// </summary>
	private int []timeToCompleteLevels=new int[]{180,180,180,200,200,200,200,200,200,200,200,200,200,200,200,200,200,200,200,200,200,200,220};
	
	
	// Initializing things
	void Start () 
	{
		// Preloads the interstitial that the pause tap shows.
		Chartboost.cacheInterstitial(CBLocation.Default);
		controlltilt = false;
		controllbutton = false;
		controllsteer = false;
		digCount = false;
		digCount2 = false;
		
		levelCompl = false;
		
		// For example, scene 3 gets 200 seconds and scene 22 gets 220.
		timeToCompleteLevel = timeToCompleteLevels[Application.loadedLevel];
		checkIt = false;

		counter=1;
		isTimeOver = false;                             // Settin all flags to false
		isGamePaused = false;


		
		// Truck scenes 4, 8, 12 and 16 set both isCar and isTruck, show the driving buttons, and
		// aim the car camera at loadedTruck at distance 16.93 and height 8.
		if(Application.loadedLevel==4 || Application.loadedLevel==8 || Application.loadedLevel==12 || Application.loadedLevel==16)
		{
			isCar=true;
			isTruck=true;
			
			gas.GetComponent<UnityEngine.UI.Image>().enabled=true;
			brake.GetComponent<UnityEngine.UI.Image>().enabled=true;
			handbrake.GetComponent<UnityEngine.UI.Image>().enabled=true;
			right.GetComponent<UnityEngine.UI.Image>().enabled=true;
			left.GetComponent<UnityEngine.UI.Image>().enabled=true;
			
			rpm.SetActive(true);
			carcontrol.SetActive(true);
			

			carCam.GetComponent<RCCCarCamera>().playerCar=loadedTruck.transform;
			carCam.GetComponent<RCCCarCamera>().playerRigid=loadedTruck.GetComponent<Rigidbody>();
			
			carCam.GetComponent<RCCCarCamera>().distance=16.93f;
			carCam.GetComponent<RCCCarCamera>().height=8.0f;
		}

		
	
		// Robot scenes start on foot with the joystick and car button shown, while the car camera
		// is already aimed at Car; in scenes in neither list, isCar and isTruck keep their values
		// from the previous scene.
		if(Application.loadedLevel==3 || Application.loadedLevel==7 || Application.loadedLevel==6 || 
			Application.loadedLevel==10 || Application.loadedLevel==11 || Application.loadedLevel==14 || Application.loadedLevel==15)
		{
			isCar=false;
			
			isTruck=false;
		
			carCam.GetComponent<RCCCarCamera>().playerCar=Car.transform;
			carCam.GetComponent<RCCCarCamera>().playerRigid=Car.GetComponent<Rigidbody>();
			joyStick.SetActive(true);
			carBtn.SetActive(true);
		}
			
		    
		
	}
	
	// UPdating situations and work
	void Update () 
	{


		print ("hello...");

		// Written every frame from the scene index; scenes outside 3 to 17 leave cash with its own
		// text.
		if (Application.loadedLevel == 3) {

			cash.text="100$";
		
		}

		if (Application.loadedLevel == 4) {
			
			cash.text="500$";
			
		}

		if (Application.loadedLevel == 5) {
			
			cash.text="800$";
			
		}

		if (Application.loadedLevel == 6) {
			
			cash.text="1200$";
			
		}

		if (Application.loadedLevel == 7) {
			
			cash.text="1600$";
			
		}

		if (Application.loadedLevel == 8) {
			
			cash.text="1800$";
			
		}

		if (Application.loadedLevel == 9) {
			
			cash.text="2000$";
			
		}
		
		if (Application.loadedLevel == 10) {
			
			cash.text="2200$";
			
		}

		if (Application.loadedLevel == 11) {
			
			cash.text="2600$";
			
		}

		if (Application.loadedLevel == 12) {
			
			cash.text="2800$";
			
		}

		if (Application.loadedLevel == 13) {
			
			cash.text="3000$";
			
		}
		
		if (Application.loadedLevel == 14) {
			
			cash.text="3100$";
			
		}

		if (Application.loadedLevel == 15) {
			
			cash.text="3200$";
			
		}

		if (Application.loadedLevel == 16) {
			
			cash.text="3300$";
			
		}

		if (Application.loadedLevel == 17) {
			
			cash.text="3400$";
			
		}

		if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{
			// The Android back key always returns to scene 2.
			Application.LoadLevel(2);
		}

			// The ray is rebuilt every frame but cast only on the frame the button goes down, and
			// only the first collider hit is tested below.
			ray = cam.ScreenPointToRay(Input.mousePosition);
		 if(Input.GetMouseButtonDown(0))
		{
		   if (Physics.Raycast(ray,out hit))   
			{
					//Check if the game is paused
					if(hit.collider.gameObject == buttonPaused)
					{
						//Call Pause Dialog/Show Pause Dialog
						GetComponent<GameDialogs>().Dia_Paused(true);
						
						//Game paused... set gameIsPaused to true
						isGamePaused = true;

						// The ad is shown as the game pauses.
						Chartboost.showInterstitial(CBLocation.Default);
						
						//Set Time.timeScale to zero to pause the game
						Time.timeScale = 0;
					}

			if (hit.collider.gameObject == settings)
			{
				// Shows the three control choosers 0.1 seconds apart through buttons().
				StartCoroutine("buttons");

					
			}

			if(hit.collider.gameObject == camera)
			{
				RCCCarChange.camerachange=false;


			}

			// Each chooser sets its own mode flag and hides all three choosers, so settings must
			// be tapped again to pick another mode.
			if (hit.collider.gameObject == carbutton)
			{
				controllbutton = true;
				print ("carbutton");
				cartilt.SetActive(false);
				carsteer.SetActive(false);
				carbutton.SetActive(false);



			
			}

			if (hit.collider.gameObject == cartilt)
			{
				controlltilt = true;
				print("tilt");
				cartilt.SetActive(false);
				carsteer.SetActive(false);
				carbutton.SetActive(false);



							
			}

			if (hit.collider.gameObject == carsteer)
			{
				controllsteer=true;
				print("steering");
				cartilt.SetActive(false);
				carsteer.SetActive(false);
				carbutton.SetActive(false);

			}
			

			
			
			}
			
		}
		
		//Update Time / Timer
		if (timeToCompleteLevel >= 0 && !isGamePaused) 
		{
			// Time.deltaTime is zero once timeScale is 0, so a pause also stops this through
			// timeScale.
			timeToCompleteLevel -= Time.deltaTime;
			
		}
		// isTimeOver makes this fire once: with a 180-second limit it triggers on the first frame
		// below 0 and freezes time.
		if(timeToCompleteLevel < 0 &&   !isTimeOver)
		{
			GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
			
			isTimeOver = true;
			Time.timeScale = 0;
		}
			// For example, 179.6 seconds left in scene 0 shows "179 / 180"; the int cast truncates
			// toward zero, so -0.3 shows "0".
			timeTM.text = ((int)timeToCompleteLevel) + " / " + timeToCompleteLevels[Application.loadedLevel];
		
	}

	/// <summary>
	/// Uses WaitForSeconds, which runs on scaled time, so the reveal stalls while timeScale is 0.
	/// </summary>
	IEnumerator buttons()
	{

		yield return new WaitForSeconds(0.1f);
		cartilt.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		carsteer.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		carbutton.SetActive(true);
			

	}

	/// <summary>
	/// Hides the car, puts the robot at the car's position and rotation, moves radar and view to
	/// the robot's main camera, and hides the driving buttons and gauges.
	/// </summary>
	public void  robootConvertion()
	{
		isCar = false;
		
		joyStick.SetActive(true);
		buttonEnabling=1;
		carBtn.SetActive(true);
		robootBtn.SetActive(false);

		
	    Car.SetActive(false);
		Roboot.SetActive(true);
		
		GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled=true;
		
		Roboot.GetComponent<RadarSystem>().enabled=true;
		Car.GetComponent<RadarSystem>().enabled=false;
		
		carCam.SetActive(false);
		
		Roboot.transform.position=Car.transform.position;
		Roboot.transform.rotation=Car.transform.rotation;
		
		gas.GetComponent<UnityEngine.UI.Image>().enabled=false;
		brake.GetComponent<UnityEngine.UI.Image>().enabled=false;
		handbrake.GetComponent<UnityEngine.UI.Image>().enabled=false;
		right.GetComponent<UnityEngine.UI.Image>().enabled=false;
		left.GetComponent<UnityEngine.UI.Image>().enabled=false;
		
		kkmh.SetActive(false);
		rpm.SetActive(false);

	}
	
	/// <summary>
	/// Reverses robootConvertion: the car is placed 1 unit above the robot's position with its
	/// rotation, and gets the radar, the car camera and the driving UI.
	/// </summary>
	public void carConvertion()
	{
		
		isCar = true;
		carBtn.SetActive(false);
		buttonEnabling = 2;
		robootBtn.SetActive(true);
		
		Car.GetComponent<RadarSystem>().enabled=true;
		Roboot.GetComponent<RadarSystem>().enabled=false;
		
		
		Roboot.SetActive(false);
		GameObject.FindWithTag("MainCamera").GetComponent<Camera>().enabled=false;
		carCam.SetActive(true);
		Car.SetActive(true);
		
		Car.transform.position=new Vector3(Roboot.transform.position.x,Roboot.transform.position.y+1f,Roboot.transform.position.z);
		Car.transform.rotation=Roboot.transform.rotation;
		
		
		joyStick.SetActive(false);

		gas.GetComponent<UnityEngine.UI.Image>().enabled=true;
		brake.GetComponent<UnityEngine.UI.Image>().enabled=true;
		handbrake.GetComponent<UnityEngine.UI.Image>().enabled=true;
		right.GetComponent<UnityEngine.UI.Image>().enabled=true;
		left.GetComponent<UnityEngine.UI.Image>().enabled=true;
		
		kkmh.SetActive(true);
		rpm.SetActive(true);



	}
}
