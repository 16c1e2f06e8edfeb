using UnityEngine;

/// <summary>
/// Moves its object straight toward Target at 1 unit per second and stops on arrival.
/// </summary>
public class enem : MonoBehaviour {
	public Transform Target;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.position = Vector3.MoveTowards (transform.position, Target.position, 1.0f *Time.deltaTime);
	}
}
