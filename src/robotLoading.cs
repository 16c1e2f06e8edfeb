/*
 * Handles the handover between vehicle and robot in a staged mission. When the character
 * controller on this object touches a trigger cube matched by name, the code hides that cube. It
 * then either switches the player to a robot or ends the run with a delayed success dialog. A
 * switch wires the next robot, vehicle and joystick into the main camera's JoystickEvent,
 * GameDialogs and TimeController components and shows the next slope and destination. Static
 * counters shared with TimeController and JoystickEvent go back to 1 in Start and are set to 2 on
 * each switch. For des2Cube and des3Cube, the loaded scene index decides what happens.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class robotLoading: MonoBehaviour
{
    /// <summary>
    /// Slope and destination objects are shown and hidden stage by stage, so at most one of each
    /// set is meant to be active after a handover.
    /// </summary>
    public GameObject slope1;
  public GameObject gas;
   public  GameObject brake;

    public GameObject handbrake;


    public GameObject rpm;


    public GameObject left;
   public  GameObject right;
    public GameObject truckDes;
    public GameObject slope2;
    public  GameObject slope3;


    public GameObject des1;


    public GameObject des2;


    public GameObject des3;
   public  GameObject des4;


    public GameObject carControles;
    public  GameObject truckControles;
    public GameObject joyStic1;
    public GameObject joyStic2;
   public GameObject joyStic3;
    public GameObject joyStic4;
   public GameObject carbtn;
    public   GameObject robootbtn;

    public GameObject blackPoliceCar;
    public  GameObject tempWhiteLimo;

    public GameObject policeRobotBike;
    public  GameObject whitePoliceCar;
    public  GameObject yellowPoliceCar;
    public  GameObject tempYellow;

    public GameObject bluePoliceRobot;
    public  GameObject policeRobot;
    public GameObject bumbleBeeRobot;
    public  GameObject robot;
    public GameObject loadedtruck;
    public GameObject truck2;

    public GameObject heightcube2;
    public GameObject heightcube1;
    /// <summary>
    /// Static, so the value outlives this instance and survives scene loads; Start resets it to 1
    /// and each robot handover sets it to 2.
    /// </summary>
    public  static int robotCamCounter = 1;

    public GameObject carCam;
    public  GameObject mainCam;
    public  GameObject loadedTruckCam;

    // Use this for initialization
    void Start() {

        // Statics keep their values across scene reloads, so without these resets a replayed level
        // would start in the post-handover state 2.
        robotCamCounter = 1;
        TimeController.conversionCounter = 1;
        JoystickEvent.conversionCounter = 1;

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Unity calls this when the CharacterController on this object hits a collider while moving;
    /// the else-if chain runs at most one stage per hit, chosen purely by the collider's name
    /// string.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.collider.name == "des1Cube")
        {

            // Hiding the cube removes it from further collisions, so this stage cannot trigger
            // twice.
            hit.collider.gameObject.SetActive(false);

            Debug.Log("Car Collided with the box!");

            TimeController.conversionCounter = 2;
            JoystickEvent.conversionCounter = 2;

            TimeController.isCar = false;

            // Radar is switched off on this object here and switched on for the robot further
            // down.
            GetComponent<RadarSystem>().enabled = false;

            mainCam.GetComponent<JoystickEvent>().roboot = bluePoliceRobot;
            mainCam.GetComponent<GameDialogs>().robot = bluePoliceRobot;
            mainCam.GetComponent<GameDialogs>().car = policeRobotBike;
            mainCam.GetComponent<GameDialogs>().joyStick = joyStic2;

            robotCamCounter = 2;

            carbtn.SetActive(true);
            robootbtn.SetActive(false);

            slope1.SetActive(false);
            slope2.SetActive(true);
            des1.SetActive(false);
            des2.SetActive(true);

            joyStic1.SetActive(false);
            joyStic2.SetActive(true);

            // Only the Image components are disabled, so the driving buttons disappear while their
            // GameObjects stay active.
            gas.GetComponent<Image>().enabled = false;
            brake.GetComponent<Image>().enabled = false;
            handbrake.GetComponent<Image>().enabled = false;
            right.GetComponent<Image>().enabled = false;
            left.GetComponent<Image>().enabled = false;
            rpm.SetActive(false);

            bluePoliceRobot.SetActive(true);
            // Deactivating this object does not stop the current call; the rest of the branch
            // still runs, but no further hits will reach this script.
            transform.gameObject.SetActive(false);

            robot.SetActive(true);

            // The car camera is retargeted to the bike before being switched off, so it already
            // follows the right vehicle when it is enabled again.
            carCam.GetComponent<RCCCarCamera>().playerCar = policeRobotBike.transform;

            carCam.GetComponent<RCCCarCamera>().playerRigid = policeRobotBike.GetComponent<Rigidbody>();

            mainCam.GetComponent<TimeController>().Roboot=bluePoliceRobot;
            mainCam.GetComponent<TimeController>().Car = policeRobotBike;
            mainCam.GetComponent<TimeController>().joyStick = joyStic2;

            bluePoliceRobot.GetComponent<RadarSystem>().enabled = true;
            carCam.SetActive(false);
            mainCam.GetComponent<Camera>().enabled = true;
            Debug.Log("car loading buttonEnabling is = " + TimeController.buttonEnabling);
            // SendMessageUpwards calls SetTar on every component of the main camera object and its
            // parents; the stage 2 and stage 3 branches send SetTar2 and SetTar3 instead.
            GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar");
        }


        else if (hit.collider.name == "des2Cube")
        {

            hit.collider.gameObject.SetActive(false);

            Debug.Log("Car2 Collided with the box!");

            // In these scene indices des2Cube is the final goal, so the run ends here; in scenes
            // absent from both lists a des2Cube hit only hides the cube and logs.
            if (Application.loadedLevel == 3 || Application.loadedLevel == 4 || Application.loadedLevel == 6 || Application.loadedLevel == 10 || Application.loadedLevel == 11 || Application.loadedLevel == 12 || Application.loadedLevel == 14)
            {

                GetComponent<RadarSystem>().enabled = false;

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

                // This object is not deactivated in the success branches, which matters because a
                // coroutine stops when its GameObject becomes inactive.
                StartCoroutine("showSuccessDailog");

            }

            else if (Application.loadedLevel == 7 || Application.loadedLevel == 8 || Application.loadedLevel == 15 || Application.loadedLevel == 16)
            {



                TimeController.conversionCounter = 2;
                JoystickEvent.conversionCounter = 2;

                TimeController.isCar = false;

                GetComponent<RadarSystem>().enabled = false;

                mainCam.GetComponent<JoystickEvent>().roboot = policeRobot;
                mainCam.GetComponent<GameDialogs>().robot = policeRobot;
                mainCam.GetComponent<GameDialogs>().car = whitePoliceCar;
                mainCam.GetComponent<GameDialogs>().joyStick = joyStic3;


                robotCamCounter = 2;

                carbtn.SetActive(true);
                robootbtn.SetActive(false);

                // slope1 and des1 are not touched here because the des1Cube handover has already
                // hidden them.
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

                transform.gameObject.SetActive(false);

                robot.SetActive(true);

                carCam.GetComponent<RCCCarCamera>().playerCar = whitePoliceCar.transform;

                carCam.GetComponent<RCCCarCamera>().playerRigid = whitePoliceCar.GetComponent<Rigidbody>();

                mainCam.GetComponent<TimeController>().Roboot = policeRobot;
                mainCam.GetComponent<TimeController>().Car = whitePoliceCar;
                mainCam.GetComponent<TimeController>().joyStick = joyStic3;

                policeRobot.GetComponent<RadarSystem>().enabled = true;

                carCam.SetActive(false);
                mainCam.GetComponent<Camera>().enabled = true;
                Debug.Log("car loading buttonEnabling is = " + TimeController.buttonEnabling);
                GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");

            }
        }

        else if (hit.collider.name == "des3Cube")
        {

            hit.collider.gameObject.SetActive(false);

            TimeController.conversionCounter = 2;
            JoystickEvent.conversionCounter = 2;

            TimeController.isCar = false;

            GetComponent<RadarSystem>().enabled = false;

            mainCam.GetComponent<JoystickEvent>().roboot = bumbleBeeRobot;
            mainCam.GetComponent<GameDialogs>().robot = bumbleBeeRobot;
            mainCam.GetComponent<GameDialogs>().car = yellowPoliceCar;
            mainCam.GetComponent<GameDialogs>().joyStick = joyStic4;

            robotCamCounter = 2;

            // These four scene indices bring slope1 back for the last leg, replacing slope2; in
            // other scenes the slopes are left as they were.
            if (Application.loadedLevel == 4 || Application.loadedLevel == 8 || Application.loadedLevel == 12 || Application.loadedLevel == 16)
            {
                slope2.SetActive(false);
                slope1.SetActive(true);
            }

            carbtn.SetActive(true);
            robootbtn.SetActive(false);


            // des4 becomes the final target, and reaching des4Cube shows the success dialog.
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

            transform.gameObject.SetActive(false);

            robot.SetActive(true);

            carCam.GetComponent<RCCCarCamera>().playerCar = yellowPoliceCar.transform;

            carCam.GetComponent<RCCCarCamera>().playerRigid = yellowPoliceCar.GetComponent<Rigidbody>();

            mainCam.GetComponent<TimeController>().Roboot = bumbleBeeRobot;
            mainCam.GetComponent<TimeController>().Car = yellowPoliceCar;
            mainCam.GetComponent<TimeController>().joyStick = joyStic4;

            carCam.SetActive(false);
            mainCam.GetComponent<Camera>().enabled = true;
            Debug.Log("car loading buttonEnabling is = " + TimeController.buttonEnabling);
            GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar3");
        }

        else if (hit.collider.name == "des4Cube")
        {

            // Final stage: nothing new is activated and the success dialog follows.
            hit.collider.gameObject.SetActive(false);

            GetComponent<RadarSystem>().enabled = false;

            carbtn.SetActive(false);
            robootbtn.SetActive(false);

            slope3.SetActive(false);
            des4.SetActive(false);

            // All four joysticks are hidden because which one is active depends on the route taken
            // to reach this cube.
            joyStic1.SetActive(false);
            joyStic2.SetActive(false);
            joyStic3.SetActive(false);
            joyStic4.SetActive(false);

            gas.GetComponent<Image>().enabled = false;
            brake.GetComponent<Image>().enabled = false;
            handbrake.GetComponent<Image>().enabled = false;
            right.GetComponent<Image>().enabled = false;
            left.GetComponent<Image>().enabled = false;
            rpm.SetActive(false);

            StartCoroutine("showSuccessDailog");
        }



    }

    /// <summary>
    /// Runs only as a coroutine started by name from the success branches of
    /// OnControllerColliderHit.
    /// </summary>
    IEnumerator showSuccessDailog()
    {
        // WaitForSeconds uses scaled time, so the dialog appears one game second later and waits
        // indefinitely while Time.timeScale is 0.
        yield return new WaitForSeconds(1.0f);
        // The main camera is looked up by tag here, not through the mainCam field, so the object
        // tagged MainCamera must carry GameDialogs.
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();

    }
}
