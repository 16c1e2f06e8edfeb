using UnityEngine;
using System.Collections;

/// <summary>
/// Casts a short ray downward from an offset point and ends the level when it touches a "crash"
/// surface.
/// </summary>
public class bottomRaycast : MonoBehaviour {

	private RaycastHit hit;
	private RaycastHit lefthit;
	private RaycastHit ritehit;
	private RaycastHit backhit;
	
	private Ray ray;
	
	public Vector3 frontoffSets;
	public Vector3 leftoffSets;
	public Vector3 riteoffSets;
	public Vector3 backoffSets;
	
	public GameObject Effect;
	public GameObject fighter;
	
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	
	// Update is called once per frame
	void Update ()
	{

		

		// Points down, 1.5 units long in local space.
		Vector3 down = transform.TransformDirection(Vector3.down*1.5f);
		// The offset is added in world space, so it does not turn when the object rotates.
		Debug.DrawRay(transform.position + frontoffSets, down, Color.red);
		if(Physics.Raycast(transform.position + frontoffSets, down, out hit, 1.5f))
		{
			
			// The check turns itself off after a crash, so a contact that lasts several frames
			// runs Dead and starts the fail coroutine once.
			if( hit.collider.tag == "crash")
			{
				fighter.GetComponent<Rigidbody>().isKinematic=true;
				Dead();
				StartCoroutine("Dai_Fail");
				enabled = false;
				
			}
			
		}

}

	/// <summary>
	/// The 1 s delay runs before timeScale is set to 0, so the explosion can play out before the
	/// fail dialog appears.
	/// </summary>
	IEnumerator Dai_Fail()
	{
		yield return new WaitForSeconds(1.0f);
		Time.timeScale=0;
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
		
		
	}

	void Dead()
	{
		// The effect inherits the vehicle's velocity and gets a random spin. Torque is added only
		// when both objects have rigidbodies.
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
		// Needs fighter to have at least four children, because children 2 and 3 are hidden as the
		// visible body.
		fighter.transform.GetChild(3).gameObject.SetActive(false);
	}


		

	
}
