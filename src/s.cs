using UnityEngine;

public class s : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Starts the clip again only once it has ended, so it plays through and repeats.
		if (!GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Play();
	}


}
