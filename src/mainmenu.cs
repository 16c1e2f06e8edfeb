/*
 * Runs the main menu: ads are set up as it loads, the Android back key opens an exit dialog, and
 * clicks are handled by raycasting from the mouse into the scene. Because of that raycast, menu
 * items need 3D colliders, and the hit collider's name or object picks the action.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
using GoogleMobileAds.Api;
public class mainmenu : MonoBehaviour {
	Ray ray;
	RaycastHit hit;
	public GameObject dialogexit,fb,exit,play,moreapps,yes,no;
	public static bool ads=false;
	// Use this for initialization
    void Awake()
	{
		// Awake runs before Start, so the interstitial starts caching before Start asks to show
		// it.
		Chartboost.cacheInterstitial(CBLocation.Default);
	}


	void Start () 
	{
	
		Chartboost.showInterstitial(CBLocation.Default);
		MobileAds.Initialize (AdNetworkID_Android.appId);
		GoogleMobileAdsDemoScript.RequestBanner ();
		GoogleMobileAdsDemoScript.RequestInterstitial ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// On Android the back button arrives as KeyCode.Escape.
		if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{
	
   
		GoogleMobileAdsDemoScript.ShowInterstitial();
			dialogexit.SetActive(true);
			fb.SetActive(false);
			play.SetActive(false);
			moreapps.SetActive(false);
		}
		// Camera.main is the camera tagged MainCamera, and the ray is cast every frame even with
		// no click.
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if(Physics.Raycast(ray,out hit))
		{
			// Actions fire only on the frame the left button goes down.
			if(Input.GetMouseButtonDown(0))
			{
				Debug.Log(hit.collider.name);
				if(hit.collider.name == "play")
				{
					// Loads the scene at build index 2.
					Application.LoadLevel(2);
				}
				if(hit.collider.name == "moreapps" || hit.collider.gameObject == moreapps)
				{
				AdNetwork.moreAppsLink();
				
				}
				if(hit.collider.name == "feedback")
				{
				AdNetwork.SendFeedbackMail();
				
				}
		
				if(hit.collider.name == "exit")
				{	
					dialogexit.SetActive(true);
					fb.SetActive(false);
					play.SetActive(false);
					moreapps.SetActive(false);
				}
				// The yes and no buttons are matched by object reference, not by name.
				if(hit.collider.gameObject == yes)
				{
				    Application.Quit();
				}

				if(hit.collider.gameObject == no )
				{
				  Debug.Log("quit");
					dialogexit.SetActive(false);
					fb.SetActive(true);
					play.SetActive(true);
					moreapps.SetActive(true);
					// Asks for a new interstitial when the dialog is dismissed.
					GoogleMobileAdsDemoScript.RequestInterstitial ();
				}
			}
		}
         
      
	}
 /// <summary>
 /// Waits 0.2 scaled seconds and then sets the sprite's colour back to white.
 /// </summary>
 IEnumerator changecolor(GameObject gob)
	{
	yield return new WaitForSeconds(0.2f);
 gob.GetComponent<SpriteRenderer>().color = Color.white;
	}
}
