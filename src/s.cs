using UnityEngine;

public class s : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Calls Play every frame, which restarts the clip from the beginning each time.
		GetComponent<AudioSource>().Play();
	}


}
