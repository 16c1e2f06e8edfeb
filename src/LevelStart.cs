/*
 * Level intro: Start shows the MD panel, and clicking the LSB collider hides it, shows Loading and
 * starts levelStart. After 0.1 seconds the coroutine shows the timer and cash, enables the pause
 * collider and TimeController, and turns on one RadarSystem picked by scene index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelStart : MonoBehaviour {

	public GameObject MD, LSB;
	public GameObject Loading;
	public GameObject pizzaWalkChar;
	public GameObject checklist;
	public GameObject cartiltcontroll;
	public GameObject timegame,cash, carcanvas;
	public GameObject gas,brake,handbrake ,kkmh,rpm,right,left,carcontrol,joystick;
	public GameObject robot ,truck;
	public GameObject leftC,rightC,breakC,bgC,handleC;
	public Camera cam;
	private RaycastHit hit;
	private Ray ray;
	
	void Start () 
	{	
		MD.SetActive (true);
	}

	void Update () 
	{	
			ray = cam.ScreenPointToRay (Input.mousePosition);
			if (Input.GetMouseButtonDown (0) && Physics.Raycast (ray, out hit) && hit.collider.gameObject == LSB) 
			{	
				MD.SetActive(false);
				Loading.SetActive(true);
				// The coroutine is started by its name string, so renaming levelStart breaks this
				// call without a compile error.
				StartCoroutine("levelStart");
			}
	}
	IEnumerator levelStart()
	{
		yield return new WaitForSeconds (0.1f);
			Loading.SetActive(false);
			timegame.SetActive(true);
			cash.SetActive(true);
			GameObject.FindWithTag ("pause").GetComponent<BoxCollider> ().enabled = true;
			GameObject.FindWithTag ("MainCamera").GetComponent<TimeController> ().enabled = true;

			// Robot scenes are 3, 6, 7, 10, 11, 14 and 15. Truck scenes are 4, 8, 12 and 16.
			// Aircraft scenes are 5, 9, 13 and 17. Any other index gets no radar.
			if (Application.loadedLevel == 3 || Application.loadedLevel == 7 ||Application.loadedLevel == 6 ||
			    Application.loadedLevel == 10 || Application.loadedLevel == 11 || Application.loadedLevel == 14 || Application.loadedLevel == 15) 
			{
				robot.GetComponent<RadarSystem>().enabled = true;
			}
			else if( Application.loadedLevel == 4 || Application.loadedLevel == 8 || Application.loadedLevel == 12 || Application.loadedLevel == 16)
			{
				truck.GetComponent<RadarSystem>().enabled = true;
			}
			else if(Application.loadedLevel == 5 || Application.loadedLevel == 9 || Application.loadedLevel == 13 || Application.loadedLevel == 17)
			{
				// It looks up the propeller object by name at run time, and that object must exist
				// in aircraft scenes. Only these scenes enable the extra aircraft control images.
				GameObject.Find("AircraftPropeller").GetComponent<RadarSystem>().enabled = true;
				bgC.GetComponent<Image>().enabled = true;
				breakC.GetComponent<Image>().enabled = true;
				handleC.GetComponent<Image>().enabled = true;
				leftC.GetComponent<Image>().enabled = true;
				rightC.GetComponent<Image>().enabled = true;
			}
	}
}
