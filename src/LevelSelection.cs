/*
 * Level-select screen. Awake keeps the saved "LevelOpen" count between 1 and 15. Each frame,
 * Update unlocks that many entries of levels and loads the scene named by whatever collider is
 * clicked. A click on backBtn, or Escape on Android, goes back two scene indices.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public bool check;
	public GameObject backBtn, loading;
	private RaycastHit hit;

	public GameObject[] levels;

	[Range(0,20)]
	public int levelOpen;

	public AudioClip bsound;
	private AndroidJavaClass exitClass;
	private AndroidJavaObject exitClassObject;

	void Awake () {

		Debug.Log (PlayerPrefs.GetInt ("LevelOpen"));
		// A missing key reads as 0 and becomes 1, so the first level is always open; a stored 16
		// is brought down to 15.
		if (PlayerPrefs.GetInt ("LevelOpen")==0) {

			PlayerPrefs.SetInt("LevelOpen",1);		
		}
		if (PlayerPrefs.GetInt ("LevelOpen")==16) {
			PlayerPrefs.SetInt("LevelOpen",15);
		}

		levelOpen = PlayerPrefs.GetInt ("LevelOpen");

	}


void Start () 
{
	if (Application.platform == RuntimePlatform.Android) 
		{	
			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			exitClassObject.Call("CreateExitDialog");
		}

}
	
void Update () {

		if (Input.GetKeyUp (KeyCode.Escape) && Application.platform == RuntimePlatform.Android) {
				
				// From scene 2, the level select that MainButtons loads, this loads scene 0.
				Application.LoadLevel(Application.loadedLevel-2);

		}

	// levels must hold at least levelOpen entries; for example, levelOpen 3 touches levels[0] to
	// levels[2]. This runs every frame, not once.
	for (int i = 0; i < levelOpen; i++) 
	{	
		levels [i].GetComponent<BoxCollider> ().enabled = true;
		levels [i].GetComponent<SpriteRenderer> ().enabled = false;
	}

	check = Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit);
	
	if (check && Input.GetMouseButtonDown (0)) 
	{
		if(hit.collider != null && hit.collider.gameObject != backBtn)
		{
			loading.SetActive(true);

			// The collider's object name must match a scene name in the build.
			Application.LoadLevel(hit.collider.name);
		}
		else
		{
				Application.LoadLevel(Application.loadedLevel-2);
		}		
	}
	
}
}
