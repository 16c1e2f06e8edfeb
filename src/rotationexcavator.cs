using UnityEngine;

public class rotationexcavator : MonoBehaviour {
	public Texture trexdifuse1,t2;
	// Use this for initialization
	void Start () {
		
	}
	void Changemat(){
		
	}
	
	// Update is called once per frame
	void Update () 
	{
			// Turns 18 degrees per second about Y, one full turn every 20 s.
			transform.Rotate(0,18*Time.deltaTime,0);
	}
}
