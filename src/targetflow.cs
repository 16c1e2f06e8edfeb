using UnityEngine;

public class targetflow : MonoBehaviour {
	public Transform target;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Follows the target on X and Z only, keeping its own height.
		transform.position = new Vector3(target.position.x,transform.position.y,target.position.z);
	}
}
