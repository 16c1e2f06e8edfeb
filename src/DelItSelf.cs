using UnityEngine;

public class DelItSelf : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Rises 0.1 local units per frame, so speed depends on frame rate. At 60 fps that is 6
        // units per second.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.1f, transform.localPosition.z);
    }
}
