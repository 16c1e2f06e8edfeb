/*
 * Runs a staged hand-off between cars and robots as the player's vehicle passes trigger boxes.
 * OnTriggerEnter checks the collider's tag for the two camera-height cubes, then its name for the
 * four destination cubes. Each destination stage swaps the active slope, destination marker,
 * joystick and radar, points the main camera's JoystickEvent, GameDialogs and TimeController at
 * the next robot and car, and retargets the RCCCarCamera. State is shared through static fields of
 * this class, TimeController, JoystickEvent and robotLoading. Final stages freeze the vehicle and
 * start showSuccessDailog, which opens the success dialog on the main camera after one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarLoading : MonoBehaviour {
	/// <summary>
	/// Static, so its value outlives this instance and the scene; Start puts it back to 1, and only
	/// the des1Cube stage raises it to 2.
	/// </summary>
	public static int carCamCounter=1;
	public static int truckPauseCounter=1;
	/// <summary>
	/// slope1 to slope3 are shown one at a time as the stages advance; for example, des1Cube turns
	/// slope1 off and slope2 on.
	/// </summary>
	public GameObject slope1;
	public GameObject gas;
	public GameObject brake;
	public GameObject handbrake;
	public GameObject rpm;
	public GameObject left;
	public GameObject right;
	public GameObject truckDes;

	public GameObject slope2;
	public GameObject slope3;
	
	/// <summary>
	/// Destination markers: reaching one hides it and shows the next, and des4 is the last.
	/// </summary>
	public GameObject des1;
	public GameObject des2;
	public GameObject des3;
	public GameObject des4;
	
	public GameObject carControles;
	public GameObject truckControles;
	
	/// <summary>
	/// One joystick per robot stage. Each is handed to GameDialogs and TimeController together with
	/// the robot it steers.
	/// </summary>
	public GameObject joyStic1;
	public GameObject joyStic2;
	public GameObject joyStic3;
	public GameObject joyStic4;
	
	public GameObject carbtn;
	public GameObject robootbtn;
	
	public GameObject blackPoliceCar;
	public GameObject tempWhiteLimo;
	
	public GameObject policeRobotBike;
	public GameObject whitePoliceCar;
	public GameObject yellowPoliceCar;
	public GameObject tempYellow;
	
	public GameObject bluePoliceRobot;
	public GameObject policeRobot;
	public GameObject bumbleBeeRobot;
	
	public GameObject robot;
	public GameObject loadedtruck;
	public GameObject truck2;
	
	/// <summary>
	/// Two height cubes that re-enable each other as the car passes them (see OnTriggerEnter).
	/// </summary>
	public GameObject heightcube2;
	public GameObject heightcube1;
	
	/// <summary>
	/// carCam follows the current car through its RCCCarCamera. Every hand-off to a robot switches
	/// it off and enables mainCam's Camera.
	/// </summary>
	public GameObject carCam;
	public GameObject mainCam;
	public GameObject loadedTruckCam;
	
	// Use this for initialization
	void Start () {
		// Static fields keep their values from the previous scene, so the counter is reset on
		// every scene start.
		CarLoading.carCamCounter = 1;
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Tag and name are checked in two separate chains, so one collider can cause both a height
	/// change and a destination stage. Stages match on the GameObject name, so renaming a cube in
	/// the scene silently disables its stage.
	/// </summary>
	void OnTriggerEnter(Collider col) {

		if (col.tag == "heightCube") 
		{
			// Hiding the touched cube and showing heightcube2 lets a later pass switch the camera
			// height back. This branch lowers the height to 1, and the heightCube2 branch raises
			// it to 2.
			col.gameObject.SetActive (false);
			heightcube2.SetActive(true);
			carCam.GetComponent<RCCCarCamera>().height=1f;
		}
		else if(col.tag == "heightCube2")
		{
			col.gameObject.SetActive (false);
			heightcube1.SetActive(true);
			carCam.GetComponent<RCCCarCamera>().height=2f;
		}

		if(col.name == "des1Cube" )
		{
			col.gameObject.SetActive (false);
			
			Debug.Log ("Car Collided with the box!");
			
			// Both classes' static conversionCounter are set to 2 only here; the later stages
			// leave them unchanged.
			TimeController.conversionCounter = 2;
			JoystickEvent.conversionCounter = 2;
			
			// The black car's radar is turned off here and the blue robot's is turned on further
			// down, so the radar moves to the newly controlled unit.
			RadarSystem blackPoliceCarRadarScript = blackPoliceCar.GetComponent<RadarSystem>();
			blackPoliceCarRadarScript.enabled = false;

			// The main-camera scripts are repointed at the blue robot, the robot bike and
			// joyStic2, which together make up the next stage.
			mainCam.GetComponent<JoystickEvent>().roboot = bluePoliceRobot;
			mainCam.GetComponent<GameDialogs>().robot = bluePoliceRobot;
			mainCam.GetComponent<GameDialogs>().car = policeRobotBike;
			mainCam.GetComponent<GameDialogs>().joyStick = joyStic2;

			// isCar false tells GameDialogs.DisableVehControls to act on the robot's joystick and
			// convert button instead of the car controls.
			CarLoading.carCamCounter = 2;
			TimeController.isCar = false;
			robotLoading.robotCamCounter = 2;
			
			carbtn.SetActive(true);
			robootbtn.SetActive(false);
			
			slope1.SetActive(false);
			slope2.SetActive(true);
			
			des1.SetActive(false);
			des2.SetActive(true);
			
			joyStic1.SetActive(false);
			joyStic2.SetActive(true);
			
			// Only the Image components are disabled, so the car buttons stay active in the
			// hierarchy but are not drawn. rpm is hidden as a whole object.
			gas.GetComponent<Image>().enabled = false;
			brake.GetComponent<Image>().enabled = false;
			handbrake.GetComponent<Image>().enabled = false;
			right.GetComponent<Image>().enabled = false;
			left.GetComponent<Image>().enabled = false;

			rpm.SetActive(false);

			bluePoliceRobot.SetActive(true);
			// Making the left-behind car kinematic keeps it where it stopped, unaffected by
			// physics.
			blackPoliceCar.GetComponent<Rigidbody>().isKinematic = true;
			
			robot.SetActive(true);
			
			// Both playerCar and playerRigid are set, so the camera gets the transform and the
			// Rigidbody of the same vehicle, even though the camera is switched off below.
			carCam.GetComponent<RCCCarCamera>().playerCar = policeRobotBike.transform;
			carCam.GetComponent<RCCCarCamera>().playerRigid = policeRobotBike.GetComponent<Rigidbody>();
			
			mainCam.GetComponent<TimeController>().Roboot = bluePoliceRobot;
			mainCam.GetComponent<TimeController>().Car = policeRobotBike;
			
			RadarSystem robootRadarScript = bluePoliceRobot.GetComponent<RadarSystem>();
			robootRadarScript.enabled = true;
			
			mainCam.GetComponent<TimeController>().joyStick = joyStic2;
			
			carCam.SetActive(false);
			mainCam.GetComponent<Camera>().enabled = true;
			
			Debug.Log("car loading buttonEnabling is = " + TimeController.buttonEnabling);
			// SendMessageUpwards calls SetTar on the main camera object and its parents, and logs
			// an error if no receiver exists. The later hand-offs send SetTar2 and SetTar3.
			GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar");
			// Deactivating this car stops its further trigger callbacks; play continues on the
			// robot objects enabled above.
			transform.gameObject.SetActive(false);
		}
		else if(col.name == "des2Cube")
		{
			col.gameObject.SetActive (false);
			
			Debug.Log ("Car2 Collided with the box!");
			
			// Stage two depends on the scene build index. Scenes 3, 4, 6, 10, 11, 12 and 14 finish
			// here, scenes 7, 8, 15 and 16 hand off to a third stage, and any other index only
			// hides the cube.
			if (Application.loadedLevel == 3 
			    || Application.loadedLevel == 4 
			    || Application.loadedLevel == 6 
			    || Application.loadedLevel == 10 
			    || Application.loadedLevel == 11 
			    || Application.loadedLevel == 12 
			    || Application.loadedLevel == 14) 
			{
				
				RadarSystem policeRobotBikeRadarScript = policeRobotBike.GetComponent<RadarSystem>();
				policeRobotBikeRadarScript.enabled = false;
				
				carbtn.SetActive(false);
				robootbtn.SetActive(false);
				
				slope1.SetActive(false);
				slope2.SetActive(false);
				
				des2.SetActive(false);
				
				joyStic1.SetActive(false);
				joyStic2.SetActive(false);
				
				gas.GetComponent<Image>().enabled = false;
				brake.GetComponent<Image>().enabled = false;
				handbrake.GetComponent<Image>().enabled = false;
				right.GetComponent<Image>().enabled = false;
				left.GetComponent<Image>().enabled = false;
				
				rpm.SetActive(false);
				// This object stays active here, unlike in the hand-off branches, because a
				// coroutine stops when its GameObject is deactivated. Making it kinematic freezes
				// it in place instead.
				transform.GetComponent<Rigidbody>().isKinematic = true;
				
				// Children 0 and 3 are fixed positions in the bike's hierarchy; GetChild throws if
				// the bike has fewer than four children.
				GameObject _bike = policeRobotBike.transform.GetChild(0).gameObject;
				GameObject _rider = policeRobotBike.transform.GetChild(3).gameObject;
				
				_bike.SetActive(false);
				_rider.SetActive(false);
				
				robot.SetActive(true);
				
				// The coroutine is started by its string name, so renaming showSuccessDailog
				// breaks this call without a compile error.
				StartCoroutine("showSuccessDailog");
			}
			else if (Application.loadedLevel == 7 
			         || Application.loadedLevel == 8
			         || Application.loadedLevel == 15
			         || Application.loadedLevel == 16) 
			{
				col.gameObject.SetActive (false);
				
				RadarSystem policeRobotBikeRadarScript = policeRobotBike.GetComponent<RadarSystem>();
				policeRobotBikeRadarScript.enabled = false;
				
				mainCam.GetComponent<JoystickEvent>().roboot = policeRobot;
				mainCam.GetComponent<GameDialogs>().robot = policeRobot;
				mainCam.GetComponent<GameDialogs>().car = whitePoliceCar;
				mainCam.GetComponent<GameDialogs>().joyStick = joyStic3;

				// This hand-off leaves carCamCounter and the conversion counters at their current
				// values.
				TimeController.isCar = false;
				robotLoading.robotCamCounter = 2;
				
				carbtn.SetActive(true);
				robootbtn.SetActive(false);
				
				slope2.SetActive(false);
				slope3.SetActive(true);
				
				des2.SetActive(false);
				des3.SetActive(true);
				
				joyStic2.SetActive(false);
				joyStic3.SetActive(true);
				
				gas.GetComponent<Image>().enabled = false;
				brake.GetComponent<Image>().enabled = false;
				handbrake.GetComponent<Image>().enabled = false;
				right.GetComponent<Image>().enabled = false;
				left.GetComponent<Image>().enabled = false;
				
				rpm.SetActive(false);
				
				policeRobot.SetActive(true);
				policeRobotBike.GetComponent<Rigidbody>().isKinematic = true;
				
				robot.SetActive(true);
				
				// The follow camera now targets the white car, which is the vehicle of the third
				// stage.
				carCam.GetComponent<RCCCarCamera>().playerCar = whitePoliceCar.transform;
				carCam.GetComponent<RCCCarCamera>().playerRigid = whitePoliceCar.GetComponent<Rigidbody>();
				
				mainCam.GetComponent<TimeController>().Roboot = policeRobot;
				mainCam.GetComponent<TimeController>().Car = whitePoliceCar;
				
				mainCam.GetComponent<TimeController>().joyStick = joyStic3;
				
				carCam.SetActive(false);
				
				mainCam.GetComponent<Camera>().enabled = true;
				
				Debug.Log("car loading buttonEnabling is = " + TimeController.buttonEnabling);
				GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");
				transform.gameObject.SetActive(false);
			}
		}
		else if(col.name == "des3Cube")
		{
			col.gameObject.SetActive (false);
			
			RadarSystem whitePoliceCarRadarScript = whitePoliceCar.GetComponent<RadarSystem>();
			whitePoliceCarRadarScript.enabled = false;
			
			mainCam.GetComponent<JoystickEvent>().roboot = bumbleBeeRobot;
			mainCam.GetComponent<GameDialogs>().robot = bumbleBeeRobot;
			mainCam.GetComponent<GameDialogs>().car = yellowPoliceCar;
			mainCam.GetComponent<GameDialogs>().joyStick = joyStic4;

			TimeController.isCar = false;
			
			// On these four scene indices, slope1 replaces slope2 for the last stage; in other
			// scenes the current slopes stay as they are.
			if (Application.loadedLevel == 4 
			    || Application.loadedLevel == 8 
			    || Application.loadedLevel == 12 
			    || Application.loadedLevel == 16) 
			{
				slope2.SetActive(false);
				slope1.SetActive(true);
			}
			
			robotLoading.robotCamCounter = 2;
			
			carbtn.SetActive(true);
			robootbtn.SetActive(false);
			
			des3.SetActive(false);
			des4.SetActive(true);
			
			joyStic3.SetActive(false);
			joyStic4.SetActive(true);
			
			gas.GetComponent<Image>().enabled = false;
			brake.GetComponent<Image>().enabled = false;
			handbrake.GetComponent<Image>().enabled = false;
			right.GetComponent<Image>().enabled = false;
			left.GetComponent<Image>().enabled = false;
			
			rpm.SetActive(false);
			
			bumbleBeeRobot.SetActive(true);
			whitePoliceCar.GetComponent<Rigidbody>().isKinematic = true;
			
			robot.SetActive(true);
			
			// The follow camera now targets the yellow car, and the main-camera scripts are set to
			// the fourth robot, car and joystick.
			carCam.GetComponent<RCCCarCamera>().playerCar = yellowPoliceCar.transform;
			carCam.GetComponent<RCCCarCamera>().playerRigid = yellowPoliceCar.GetComponent<Rigidbody>();
			
			mainCam.GetComponent<TimeController>().Roboot = bumbleBeeRobot;
			mainCam.GetComponent<TimeController>().Car = yellowPoliceCar;
			
			mainCam.GetComponent<TimeController>().joyStick = joyStic4;
			
			carCam.SetActive(false);
			
			mainCam.GetComponent<Camera>().enabled = true;
			
			Debug.Log("car loading buttonEnabling is = " + TimeController.buttonEnabling);
			GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar3");
			transform.gameObject.SetActive(false);
		}
		else if(col.name == "des4Cube")
		{
			// Final stage: everything an earlier stage may have enabled, including all four
			// joysticks, is hidden, because which of them are active depends on the path taken.
			col.gameObject.SetActive (false);
			
			RadarSystem yellowPoliceCarRadarScript = yellowPoliceCar.GetComponent<RadarSystem>();
			yellowPoliceCarRadarScript.enabled = false;
			
			carbtn.SetActive(false);
			robootbtn.SetActive(false);
			
			des4.SetActive(false);
			
			joyStic1.SetActive(false);
			joyStic2.SetActive(false);

			slope3.SetActive(false);
			joyStic3.SetActive(false);
			joyStic4.SetActive(false);			
			
			gas.GetComponent<Image>().enabled = false;
			brake.GetComponent<Image>().enabled = false;
			handbrake.GetComponent<Image>().enabled = false;
			right.GetComponent<Image>().enabled = false;
			left.GetComponent<Image>().enabled = false;
			
			rpm.SetActive(false);
			// Frozen and left active for the same reason as the des2Cube finish, so that
			// showSuccessDailog can run.
			transform.GetComponent<Rigidbody>().isKinematic = true;
			
			robot.SetActive(true);
			
			StartCoroutine("showSuccessDailog");
		}
	}
	
	/// <summary>
	/// Waits one second of scaled time, so while Time.timeScale is 0 the dialog never appears. It
	/// then calls Dia_Success on the GameDialogs of the object tagged MainCamera.
	/// </summary>
	IEnumerator showSuccessDailog()
	{
		yield return new WaitForSeconds(1.0f);
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
	}
}
