/*
 * Each frame, casts a ray of up to 20 units along the object's local down. The first time it hits
 * a collider named Parking, it freezes the Rigidbody, snaps to parkingRef and shows parking.
 */
using UnityEngine;

public class Detection : MonoBehaviour {
    public GameObject parking;
    public GameObject parkingRef;
    private bool status = false;
    private RaycastHit hit;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 up = transform.TransformDirection(Vector3.up);
        if (Physics.Raycast(transform.position, -up, out hit,20))
        {
            if (hit.collider.name == "Parking" && !status)
            {
                GetComponent<Rigidbody>().isKinematic = true;
                // Keeps its own height: at (3, 1, 7) with parkingRef at (5, 0, 9), it moves to (5,
                // 1, 9).
                transform.position = new Vector3(parkingRef.transform.position.x, transform.position.y, parkingRef.transform.position.z);
                transform.rotation = parkingRef.transform.rotation;
                status = true;
                parking.SetActive(true);
            }
        }
    }
}
