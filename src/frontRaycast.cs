using UnityEngine;
using System.Collections;

/// <summary>
/// Casts a ray forward from an offset point to catch a "crash" hit ahead of the vehicle.
/// </summary>
public class frontRaycast : MonoBehaviour {
	
	private RaycastHit hit;
	private RaycastHit lefthit;
	private RaycastHit ritehit;
	private RaycastHit backhit;
	
	private Ray ray;

	public GameObject Effect;
	public GameObject fighter;

	public Vector3 frontoffSets;
	public Vector3 leftoffSets;
	public Vector3 riteoffSets;
	public Vector3 backoffSets;

	// Use this for initialization
	void Start () 
	{
		print ("ho gay.....");
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		
		// The drawn ray is 15 units long, but the cast reaches 20, so hits can register past the
		// visible line.
		Vector3 forward = transform.TransformDirection(Vector3.forward*15);
		Debug.DrawRay(transform.position + frontoffSets,forward,Color.red);
		if(Physics.Raycast(transform.position + frontoffSets,forward, out hit, 20))
		{
			
			// Unlike the downward check, this hit runs Dead but does not start Dai_Fail. The check
			// then turns itself off, so Dead runs once.
			if( hit.collider.tag == "crash")
			{
				fighter.GetComponent<Rigidbody>().isKinematic=true;
				print ("ho gay.....");
				Dead();
				enabled = false;
				
			}

		}
		
	}
	
	IEnumerator Dai_Fail()
	{
		yield return new WaitForSeconds(1.0f);
		Time.timeScale=0;
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
		
		
	}
	
	void Dead()
	{
		if(Effect && fighter)
		{
			GameObject effect = (GameObject)Instantiate(Effect, fighter.transform.position,  fighter.transform.rotation);
			if(fighter.GetComponent<Rigidbody>()  && effect.GetComponent<Rigidbody>())
			{
				effect.GetComponent<Rigidbody>().velocity = fighter.GetComponent<Rigidbody>().velocity;
				effect.GetComponent<Rigidbody>().AddTorque(Random.rotation.eulerAngles * Random.Range(100, 2000));
			}
		}
		
		
		// dissable car body
		fighter.transform.GetChild(2).gameObject.SetActive(false);
		// Needs fighter to have at least four children, since children 2 and 3 are hidden.
		fighter.transform.GetChild(3).gameObject.SetActive(false);
	}
	
	
}
