/*
 * Runs the sand-loading cycle of a level. A tap on the joystick sprite flips status, plays the
 * "Take 001" clip, adds one to Counter and blocks further taps. While status is true, Update
 * swings excavatorbody by a turn that grows each frame; after the peak it swings back by a
 * shrinking turn. When the clip ends, SwitchVehicle frees the joystick and either shows
 * dumperArrow, once Counter reaches howManyTimesPick, or asks for another fill.
 */
using UnityEngine;
using System.Collections;

public class excavatormovement : MonoBehaviour {

	public GameObject dumperArrow;

	private bool status;
	private bool isjoystickup;
	private float yamount;

	private RaycastHit hit;
	private RaycastHit hit2;

	public Camera hcamera;
	private Ray ray;
	
	public GameObject excavatorinsand;
	public GameObject sandindumper;
	public GameObject excavatorbody;
	public GameObject joystick;

	public GameObject sandpar;

	public Sprite joyForward;
	public Sprite joyReverse;

	public GameObject fillAgainTextMesh;
	private Vector3 fillAgainTextMeshPos;

	public int howManyTimesPick;//How many sand we should drop in excavator
	/// <summary>
	/// Indexed by scene index: scenes 0 to 2 give 0 and scenes 3 to 17 give 1, so the scene index
	/// must be below 18.
	/// </summary>
	private int []pictimeCal=new int[]{0,0,0,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1};
	private int Counter;//for counting how many times we take sand

	private bool dumped;

	private bool isJoyStickPressed;

	void Start () {


		if(sandpar)
		{
			sandpar.SetActive(false);
		}

		//Calculating how many sand we should drop in excavator
		howManyTimesPick=pictimeCal[Application.loadedLevel];

		// Kept so each tap can put the fill-again text back at its starting place.
		fillAgainTextMeshPos = fillAgainTextMesh.transform.localPosition;
		yamount = 0.0f;
		isjoystickup = true;
		dumped = false;
	}
	
	void Update () 
	{
		
		//Condition for moving excavator in reverse direction
		if(status && yamount <= 0.7f)
		{
			// yamount grows by 0.005 per frame, so from 0 it passes 0.69 after about 139 frames;
			// the turn per frame grows with it.
			excavatorinsand.SetActive(true);
			yamount += 0.005f;
			if(yamount > 0.69)
			{

				// From the second tap on, the pile in the dumper grows by 0.5 in y once per swing;
				// dumped blocks repeats.
				if(Counter>1 && !dumped)
				{
					sandindumper.transform.localScale=new Vector3(sandindumper.transform.localScale.x,sandindumper.transform.localScale.y+0.5f,sandindumper.transform.localScale.z);
					dumped = true;
				}
						Debug.Log(yamount);
						status = false;
						excavatorinsand.SetActive(false);
						sandindumper.SetActive(true);
			}
			excavatorbody.transform.Rotate(0.0f, yamount , 0.0f);
		}
		
		
		//Condition for moving excavator in forward direction
		if(!status && yamount >= 0)
		{
			// The return swing turns by minus the shrinking yamount until it drops below 0.
			yamount -= 0.005f;
			excavatorbody.transform.Rotate(0.0f, -yamount , 0.0f);
			
		}
		
		//This condition is for make arrow show after disponsing sand
		ray = hcamera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit))
		{
			
			if(Input.GetMouseButtonDown(0))
			{
				// isJoyStickPressed blocks new taps until SwitchVehicle runs after the clip.
				if(hit.collider.gameObject==joystick && !isJoyStickPressed)
				{
					fillAgainTextMesh.transform.localPosition = fillAgainTextMeshPos;
					fillAgainTextMesh.SetActive(false);
					Debug.Log ("new " + hit.collider.gameObject.name);
					// The swing sets status back to false at its peak, so a tap normally sets it
					// true.
					status=!status;
					hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=joyReverse;
					isjoystickup=!isjoystickup;
					isJoyStickPressed = true;
					GetComponent<Animation>().Play("Take 001");

					Counter++;
					// The wait equals the clip's length, so the joystick comes back as the
					// animation ends.
					StartCoroutine("SwitchVehicle",GetComponent<Animation>()["Take 001"].length);
				}
			}
		}
		
		
		
	}

	IEnumerator SwitchVehicle(float t)
	{
		yield return new WaitForSeconds(t);

		isJoyStickPressed = false;
		joystick.GetComponent<SpriteRenderer>().sprite = joyForward;
		// With howManyTimesPick 1, the first tap ends the loading.
		if(Counter == howManyTimesPick)
		{
			dumperArrow.SetActive(true);
			joystick.SetActive(false);
			Debug.Log ("Car Change");
			dumped=true;
		}
			else
		{	
			fillAgainTextMesh.SetActive(true);
			dumped=false;
		}
	}
}
