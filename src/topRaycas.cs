/*
 * Each frame casts an 8-unit ray along the object's local up axis from its position plus
 * frontoffSets. A hit on a collider tagged "crash" makes the fighter kinematic, spawns the effect,
 * hides its third and fourth children, queues the failure dialog and turns off this check.
 */
using UnityEngine;
using System.Collections;

public class topRaycas : MonoBehaviour {
	
	RaycastHit hit,lefthit,ritehit,backhit;
	Ray ray;
	public GameObject Effect;
	public GameObject fighter;
	public Vector3  frontoffSets,leftoffSets,riteoffSets,backoffSets;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	// The 8 only sets the length of the debug line; the raycast has its own distance of 8.
	var up = transform.TransformDirection(Vector3.up * 8);
					Debug.DrawRay(transform.position + frontoffSets, up, Color.red);
			  	if (Physics.Raycast(transform.position + frontoffSets, up, out hit,8))
					{
						if (hit.collider.tag == "crash")
						{
		  
							fighter.GetComponent<Rigidbody>().isKinematic=true;
							Dead();
		

		// The check then turns itself off, so the fail sequence is queued once.
		StartCoroutine("Dai_Fail");
		enabled = false;
						}
					} 
    }
	IEnumerator Dai_Fail()
	{
		// Scaled one-second wait, then time freezes and the failure dialog opens.
		yield return new WaitForSeconds(1f);
		Time.timeScale = 0;
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed(); 
	}
	void Dead()
    {
        // The effect needs both references; the child hiding below still needs fighter.
        if (Effect && fighter)
        {
            GameObject effect = (GameObject)Instantiate(Effect, fighter.transform.position, fighter.transform.rotation);
            if (fighter.GetComponent<Rigidbody>() && effect.GetComponent<Rigidbody>())
            {
                effect.GetComponent<Rigidbody>().velocity = fighter.GetComponent<Rigidbody>().velocity;
                // Torque is random Euler angles, each 0 to 360, scaled by a random int from 100 to
                // 1999.
                effect.GetComponent<Rigidbody>().AddTorque(Random.rotation.eulerAngles * Random.Range(100, 2000));
            }
            
        }
        fighter.transform.GetChild(2).gameObject.SetActive (false); 
	    fighter.transform.GetChild(3).gameObject.SetActive (false); 
    }
}
