/*
 * Each frame casts a 15-unit ray along the object's local right axis from its position plus
 * frontoffSets. A hit on a collider tagged "crash" freezes the fighter, spawns the crash effect,
 * hides two of its children and queues the failure dialog.
 */
using UnityEngine;
using System.Collections;

public class rightRaycast : MonoBehaviour {
	
	RaycastHit hit,lefthit,ritehit,backhit;
	Ray ray;
	public GameObject Effect;
	public GameObject fighter;
	public Vector3 frontoffSets,leftoffSets,riteoffSets,backoffSets;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The 15 only sets the length of the debug line; the raycast gets its own distance of 15.
		var right = transform.TransformDirection(Vector3.right * 15);
						Debug.DrawRay(transform.position + frontoffSets, right, Color.red);
						
				  if (Physics.Raycast(transform.position + frontoffSets, right, out hit,15))
					{
						if (hit.collider.tag == "crash")
						{
						
							
							fighter.GetComponent<Rigidbody>().isKinematic=true;
							Dead();
		

		// The check then turns itself off, so only one fail coroutine is queued.
		StartCoroutine("Dai_Fail");
		enabled = false;
							
						}
					} 
		
	}
	IEnumerator Dai_Fail()
	{
		// The wait is scaled and time is still running, so this lasts one second; time is frozen
		// only after that.
		yield return new WaitForSeconds(1f);
		Time.timeScale = 0;
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed(); 
	}
	void Dead()
    {
        // Unity objects count as false when unassigned or destroyed, so the effect is skipped
        // without them.
        if (Effect && fighter)
        {
            GameObject effect = (GameObject)Instantiate(Effect, fighter.transform.position, fighter.transform.rotation);
            if (fighter.GetComponent<Rigidbody>() && effect.GetComponent<Rigidbody>())
            {
                effect.GetComponent<Rigidbody>().velocity = fighter.GetComponent<Rigidbody>().velocity;
                // Torque is random Euler angles, each 0 to 360, times an int from 100 to 1999; for
                // example (90,0,180) times 500 gives (45000,0,90000).
                effect.GetComponent<Rigidbody>().AddTorque(Random.rotation.eulerAngles * Random.Range(100, 2000));
            }
            
        }
        // Indexes 2 and 3 are the third and fourth children, and GetChild throws if there are
        // fewer than four.
        fighter.transform.GetChild(2).gameObject.SetActive (false); 
	    fighter.transform.GetChild(3).gameObject.SetActive (false); 
    }
}
