/*
 * Turns this object every frame toward one of four destinations. The choice depends on
 * TimeController.conversionCounter, the scene index and CarLoading.truckPauseCounter.
 */
using UnityEngine;

public class TargetPod : MonoBehaviour {

	public GameObject destination1;
	public GameObject destination2;
	public GameObject destination3;
	public GameObject destination4;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		
		// A counter of 1 picks destination1 and 2 picks destination2; any other value leaves this
		// block without effect.
		if (TimeController.conversionCounter == 1) {
		
			transform.LookAt(destination1.transform);
		}
		else if( TimeController.conversionCounter == 2){
			transform.LookAt(destination2.transform);
		}
		// These checks run after the counter check in the same frame. So in scenes 4, 9 and 14 the
		// object ends up facing destination3 whatever the counter is.
		if (Application.loadedLevel == 4 || Application.loadedLevel == 9 ||
			Application.loadedLevel == 14) {
			transform.LookAt(destination3.transform);
		}
		// In scenes 6, 11 and 16, a truckPauseCounter of 2 overrides the earlier aims with
		// destination4.
		if(Application.loadedLevel == 6 && CarLoading.truckPauseCounter==2 ) {
			transform.LookAt(destination4.transform);
		}
		if(Application.loadedLevel == 11 && CarLoading.truckPauseCounter==2 ) {
			transform.LookAt(destination4.transform);
		}
		if(Application.loadedLevel == 16 && CarLoading.truckPauseCounter==2 ) {
			transform.LookAt(destination4.transform);
		}
	}
}
