using UnityEngine;

/// <summary>
/// Spins its object about Y by a fixed 0.8 degrees each frame, so the speed depends on the frame
/// rate.
/// </summary>
public class cuberotatecamera : MonoBehaviour {

	// Use this for initialization
	static public bool tyreR = false;
	void Start () {
		tyreR = false;

	}
	
	// Update is called once per frame
	void Update () {


		transform.Rotate (0.0f, 0.8f, 0.0f);
	
	
	}
}
