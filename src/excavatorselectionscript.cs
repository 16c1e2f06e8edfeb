/*
 * Runs a two-vehicle selection screen. Left and right taps move exnumber between 1 and 2. Each
 * frame Update shows the matching model, copies the choice into the static bus, and locks choice 2
 * unless saved "myCash" is at least 2500. A tap on the collider named "select" loads the next
 * scene when sel allows it, and the Android back key loads the previous one.
 */
using UnityEngine;

public class excavatorselectionscript : MonoBehaviour 
{
	
	private Ray ray;
	private RaycastHit hit;
	private int exnumber;
	/// <summary>
	/// Mirrors exnumber for other scripts; Start resets it to 1.
	/// </summary>
	public static int bus = 1;

	public GameObject textLocked;
	public GameObject prizeObj;//For checking $ sign
	
	public GameObject red;
	public GameObject yellow;
	public GameObject left;
	public GameObject right;
	public GameObject three;
	public GameObject four;
	/// <summary>
	/// True when the current choice may be selected; it gates the "select" tap.
	/// </summary>
	public static bool sel;
	public TextMesh prices;
	public TextMesh totalSCore;
	private bool isChanged;
	
	
	// Use this for initialization
	void Start () 
	{
		bus = 1;
		sel = false;
		exnumber = 1;
		totalSCore.text="Total Score: "+PlayerPrefs.GetInt("myCash").ToString()+" $";
		
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{
			Application.LoadLevel(Application.loadedLevel-1);
		}
		if(exnumber==1)
		{
			textLocked.SetActive(false);
			sel=true;
			prizeObj.SetActive(false);
		}
		else if(exnumber==2)
		{
			// For example, 2400 saved keeps choice 2 locked with its price shown, and 2500 unlocks
			// it; no cash is taken here.
			if(PlayerPrefs.GetInt("myCash")>= 2500)
			{
				textLocked.SetActive(false);
				sel=true;
				prizeObj.SetActive(false);
			}
			else
			{
				textLocked.SetActive(true);
				prices.text="Price: 2500 $";
				prizeObj.SetActive(true);
				sel=false;
			}
			
		}
		
		// Written as 1 every frame, whichever vehicle is shown.
		PlayerPrefs.SetInt("choice",1);
		
		Debug.Log ("update");
		
		if(exnumber == 1)
		{
			
			yellow.SetActive (true);
			
			three.SetActive (false);
			
			four.SetActive (false);
			
			red.SetActive (false);
			bus = 1;
			Debug.Log ("left click"+bus+"xx");
			// The free choice shows no price.
			prices.text=" ";
		}
		else if(exnumber == 2)
		{
			yellow.SetActive (false);
			bus=2;
			three.SetActive (false);
			
			four.SetActive (false);
			red.SetActive (true);
			
			Debug.Log ("left click"+bus+"yy");
		}
		
		
		
		
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		
		if (Physics.Raycast(ray, out hit))
		{
			if(Input.GetMouseButtonDown(0))
			{
				
				Debug.Log(hit.collider.name);
				
				
				if(hit.collider.gameObject == left)
				{
					Debug.Log ("left click"+bus+"");
					
					
					// The left button raises exnumber to at most 2, and the right button lowers it
					// to at least 1.
					if(exnumber<2)
					{
						exnumber++;
					}
					
				}
				
				
				
				if(hit.collider.gameObject == right)
				{
					
					if(exnumber>1)
					{
						Debug.Log ("rite click"+bus+"");
						exnumber--;
						
					}
					
					
				}
				
				
				
				// Matched by collider name, not by reference.
				if(hit.collider.name == "select" && sel==true)
				{

					Application.LoadLevel(Application.loadedLevel+1);
				}
				
				
			}
		}
	}
}
