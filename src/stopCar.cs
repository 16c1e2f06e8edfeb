/*
 * When a trigger named "parkingcube" is entered, hides that cube, makes this rigidbody kinematic
 * so physics stops moving it, and delay frees it after three scaled seconds.
 */
using UnityEngine;
using System.Collections;

public class stopCar : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.name == "parkingcube")
		{
			col.gameObject.SetActive(false);
			Debug.Log("Car Collided with the box!");
			GetComponent<Rigidbody>().isKinematic = true;
			StartCoroutine("delay");
		}
		
	}

	IEnumerator delay()
	{
		yield return new WaitForSeconds(3f);
		GetComponent<Rigidbody>().isKinematic = false;
	}
	IEnumerator LevelComplete()
	{
		yield return new WaitForSeconds(3f);
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
		Time.timeScale = 0;
	}
}
