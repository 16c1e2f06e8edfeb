using UnityEngine;

public class tyrerotate : MonoBehaviour {
	/// <summary>
	/// Static flag, reset to false whenever an instance starts.
	/// </summary>
	public static bool tyreR=false;
	// Use this for initialization
	void Start()  
	{
		 tyreR=false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// Turns 10 degrees per frame, so the spin speed depends on frame rate.
		transform.Rotate(10, 0, 0);
	}
}
