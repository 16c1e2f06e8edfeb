/*
 * When this vehicle touches the trigger named "truckDesCube", control moves from the vehicle to
 * robots and a yellow police car. OnTriggerEnter hides the driving controls, freezes the vehicle
 * and turns on robots chosen by scene index. It then points the car camera at yellowPoliceCar and
 * gives the bumblebee robot and police car to the main camera's TimeController, JoystickEvent and
 * GameDialogs. It also clears the static TimeController.isCar and isTruck flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Level2 : MonoBehaviour {

	public GameObject gas, brake, right,left,rpm,handbrake,des,truckCam,mainCam,
	bumbleBeeRobot,policeRobot,blueRobot,whiteRobot,truck,joyStcik,carBtn,carCam, yellowPoliceCar;
	public bool pauseSetting = false;
	
	void Start () {
			
	}

	void Update () {
		
	}

	void OnTriggerEnter(Collider col){
		if (col.name == "truckDesCube") {

			col.gameObject.SetActive(false);
			// Making the body kinematic stops physics from moving the vehicle after it reaches the
			// destination.
			transform.GetComponent<Rigidbody>().isKinematic = true;
			gas.GetComponent<Image>().enabled = false;
			brake.GetComponent<Image>().enabled = false;
			handbrake.GetComponent<Image>().enabled = false;
			right.GetComponent<Image>().enabled = false;
			left.GetComponent<Image>().enabled = false;

			rpm.SetActive(false);
			des.SetActive(false);
			
			// Both static flags are cleared, so TimeController sees neither car nor truck mode
			// after this hand-off.
			TimeController.isCar=false;

			TimeController.isTruck=false;
			truck.SetActive(true);
			// Scene 8 turns on all four robots, while scene 4 turns on only the blue and white
			// ones; in other scenes none are enabled here.
			if(Application.loadedLevel==8)
			{
				bumbleBeeRobot.SetActive (true);
				policeRobot.SetActive(true);
				blueRobot.SetActive(true);
				whiteRobot.SetActive(true);
			}
			
			if(Application.loadedLevel == 4)
			{
				blueRobot.SetActive (true);
				whiteRobot.SetActive(true);
			}
			joyStcik.SetActive(true);
			carBtn.SetActive(true);
			
			// The child indices 0 and 3 depend on the vehicle's hierarchy order, so reordering its
			// children changes which objects get hidden.
			GameObject frontGas = transform.GetChild(0).gameObject;
			GameObject back = transform.GetChild(3).gameObject;
			frontGas.SetActive(false);
			back.SetActive(false);

			carCam.SetActive(false);

			// The radar moves from this vehicle to the bumblebee robot.
			bumbleBeeRobot.GetComponent<RadarSystem>().enabled = true;
			GetComponent<RadarSystem>().enabled = false;
			mainCam.GetComponent<Camera>().enabled = true;
			// The car camera is retargeted to yellowPoliceCar at distance 7 and height 2.5, even
			// though the camera object was just deactivated.
			carCam.GetComponent<RCCCarCamera>().distance=7;
			carCam.GetComponent<RCCCarCamera>().height = 2.5f;   

			carCam.GetComponent<RCCCarCamera>().playerCar = yellowPoliceCar.transform;
			carCam.GetComponent<RCCCarCamera>().playerRigid = yellowPoliceCar.GetComponent<Rigidbody>();


            // The same robot, car and joystick references go to three components, so a later swap
            // of player objects needs all of them updated together.
            mainCam.GetComponent<TimeController>().Roboot = bumbleBeeRobot;
            mainCam.GetComponent<TimeController>().Car = yellowPoliceCar;
		    mainCam.GetComponent<TimeController>().joyStick = joyStcik;
		    mainCam.GetComponent<JoystickEvent>().roboot = bumbleBeeRobot;
		    mainCam.GetComponent<GameDialogs>().robot = bumbleBeeRobot;
		    mainCam.GetComponent<GameDialogs>().car = yellowPoliceCar;
		    mainCam.GetComponent<GameDialogs>().joyStick = joyStcik;
            }

	}


	IEnumerator showSuccessDailog()
	{
		yield return new WaitForSeconds (2.0f);
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs> ().Dia_Success();
	}
}
