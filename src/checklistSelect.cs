/*
 * Counts pizza picks and sets up the saved cash. Start zeroes the three static counters, resets
 * the "expns" preference, and once per app run seeds "myCash" and "levelbonus" and shows the
 * balance. Update raycasts each tap and matches the hit collider's tag: each pizza tag adds one to
 * its counter, and "gotocashcounter" shows the sedan, its camera and the canvas, then starts
 * iskin.
 */
using UnityEngine;
using System.Collections;

public class checklistSelect : MonoBehaviour {
	public Camera cam;
	private RaycastHit hit;
	
	public GameObject check1;
	public GameObject check2;
	public GameObject check3;
	public GameObject car;
	
	public GameObject gamecontroll;
	public GameObject txtwrongitem;

	public GameObject carsedan;
	public GameObject cameracar;
	public GameObject canvas;
	
	/// <summary>
	/// Public and static, so the counts are readable without an instance; Start zeroes them on
	/// every load.
	/// </summary>
	public static int countsmallpiza;
	public static int countMediumpiza;
	public static int countlargepiza;
	/// <summary>
	/// Static, so the starting values are written only once per app run and not on each scene load.
	/// The starting cash is written only when none is saved.
	/// </summary>
	static bool cashcheck =false ;
	private int counter;
	private Ray ray;

	public TextMesh cbalance;
	public TextMesh expense;
	
	void Start () 
	{
		countsmallpiza=0;
		countMediumpiza=0;
		countlargepiza=0;
		
		// Reset on every load, unlike "myCash".
		PlayerPrefs.SetInt ("expns", 0);
		if (cashcheck == false) {
			if (!PlayerPrefs.HasKey ("myCash")) PlayerPrefs.SetInt ("myCash", 500);
			// Overwritten with 100 on the first load of each run.
			PlayerPrefs.SetInt ("levelbonus", 100);
			// The balance text is set only inside this once-per-run block.
			cbalance.text=PlayerPrefs.GetInt("myCash").ToString();
			cashcheck=true; 
		}
	}
	
	void Update () 
	{	
		ray = cam.ScreenPointToRay(Input.mousePosition);
		if(Input.GetMouseButtonDown(0))
		{
			if(Physics.Raycast(ray,out hit))
			{
				if(hit.collider.tag =="pizza1")
				{
					countsmallpiza++;
					print("Total Number of Small Pizza"+ countsmallpiza);
				}

				if(hit.collider.tag =="pizza2")
				{
					countMediumpiza++;
					print("Total Number of MediuumPizza"+ countMediumpiza);
				}

				if(hit.collider.tag =="pizza3")
				{
					countlargepiza++;
					print("Total Number of Large Pizza"+ countlargepiza);
				}

				if(hit.collider.tag=="gotocashcounter")
				{
					carsedan.SetActive(true);
					cameracar.SetActive(true);
					canvas.SetActive(true);
					// The sedan stays kinematic for one second after it appears, then iskin hands
					// it to physics.
					StartCoroutine("iskin");
				
					
				}
				
			}
		}
		
	}


	IEnumerator rankok()
	{
		yield return new WaitForSeconds(1.5f);
		car.SetActive(true);

		GameObject.FindWithTag("MainCamera").SendMessageUpwards("ChangeTarget00");
		car.GetComponent<Rigidbody>().isKinematic=false;
		car.GetComponent<heicalcollision>().enabled=true;
		gamecontroll.SetActive(true);

	}

	IEnumerator wrongselect()
	{
		yield return new WaitForSeconds(1.0f);
		txtwrongitem.SetActive(false);

	}

	IEnumerator iskin()
	{

		yield return new WaitForSeconds(1.0f);

		carsedan.transform.GetComponent<Rigidbody>().isKinematic=false;
	}
}
