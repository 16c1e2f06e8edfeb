/*
 * Each frame, the tyrerotate component on the two front tyres and the back tyre is switched on or
 * off together, following the static RCCUIController.rotate flag. The current
 * RCCCarControllerV2.speed2 is also printed to the console.
 */
using UnityEngine;

public class rotateBikeTyres : MonoBehaviour {

    public GameObject fTyre1;
    public GameObject fTyre2;
    public GameObject bTyre;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        print("speed = " + RCCCarControllerV2.speed2);

        if (RCCUIController.rotate)
        {
            fTyre1.GetComponent<tyrerotate>().enabled = true;
            fTyre2.GetComponent<tyrerotate>().enabled = true;
            bTyre.GetComponent<tyrerotate>().enabled = true;
        }

        else
        {
            fTyre1.GetComponent<tyrerotate>().enabled = false;
            fTyre2.GetComponent<tyrerotate>().enabled = false;
            bTyre.GetComponent<tyrerotate>().enabled = false;
        }
    }
}
