/*
 * When the plane enters "truckDesCube", it hides the trigger and des and freezes its body. Two
 * seconds later it calls Dia_Success on the main camera's GameDialogs.
 */
using UnityEngine;
using System.Collections;

public class PlaneController : MonoBehaviour {
	public GameObject des;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		

	}

	void OnTriggerEnter(Collider col){
		if (col.name == "truckDesCube") {
			
			col.gameObject.SetActive(false);
			des.SetActive(false);
			transform.GetComponent<Rigidbody>().isKinematic = true;
		
			// The coroutine is started by its name string, which must match showSuccessDailog
			// exactly.
			StartCoroutine ("showSuccessDailog");
		}	
	}

	IEnumerator showSuccessDailog()
	{
		yield return new WaitForSeconds (2.0f);
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs> ().Dia_Success();
	}
}
