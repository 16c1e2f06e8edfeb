/*
 * Switches the player between walking and driving, and ends the delivery level, based on the name
 * of the trigger collider the character enters. Entering "Cubecollidecar" turns on the car camera,
 * the driving controls and the seated character, and hides the walking one. Entering
 * "Parkingpizadelivery2" stops walking input, plays idle and starts a timed coroutine that freezes
 * time and shows the success dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class maincharacter : MonoBehaviour {
	public GameObject arrowmen;
  public GameObject pizzalady;
  public GameObject menupizaaheading;
  public GameObject canvas,carcamera,joystick,arrowcar,character,charactersit,gas,brake,handbrake,kkmh,rpm,right,left,carcontrol;
	/// <summary>
	/// Static, so every instance shares one value and it survives scene loads; Start resets it to 0
	/// and the car trigger sets it to 1.
	/// </summary>
	public static int count = 0;

	// Use this for initialization
	void Start () 
	{
		 count = 0; 
	}
	
	// Update is called once per frame
	void Update () 
	{
		 
	}

	 
	void OnTriggerEnter(Collider col)
	{
		if(col.name == "Cubecollidecar")
		{
			count = 1;
				// Turning off the trigger's BoxCollider means entering it again can't rerun this
				// switch.
				col.transform.GetComponent<BoxCollider>().enabled = false;
				canvas.SetActive(true);
				carcamera.SetActive(true);
				joystick.SetActive(false);
				charactersit.SetActive(true);
				arrowcar.SetActive(true);
				// These controls are shown by enabling their Image components, not by activating
				// their objects.
				gas.GetComponent<Image>().enabled = true;
				brake.GetComponent<Image>().enabled = true;
				handbrake.GetComponent<Image>().enabled = true;
				right.GetComponent<Image>().enabled = true;
				left.GetComponent<Image>().enabled = true;
				kkmh.SetActive(true);
				rpm.SetActive(true);
				carcontrol.SetActive(true);
				character.SetActive(false);
			}

	    if(col.name =="Parkingpizadelivery2" )
	    	{
				joystick.SetActive(false);
				arrowmen.SetActive(false);
				GetComponent<Animation>().CrossFade("idle");
				// SendMessageUpwards calls a method named targetrank3 on the camera object's
				// components and on its parents.
				GameObject.FindWithTag("MainCamera").SendMessageUpwards("targetrank3");
        pizzalady.SetActive(true);
        // Started by its name as a string, so Unity finds the method by that name when it runs.
        StartCoroutine("lvlcomplete2");
			}
		}

		IEnumerator lvlcomplete()
		{
			menupizaaheading.SetActive(false);
			yield return new WaitForSeconds(3f);
			Time.timeScale = 0;
			GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
		}
    IEnumerator lvlcomplete2()
    {
		      // Scaled wait before freezing time; Time.timeScale is 0 afterwards, so anything
		      // scaled stops until the dialog changes it.
		      yield return new WaitForSeconds(10.2f);
		      Time.timeScale = 0;
		      GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
    }
}
