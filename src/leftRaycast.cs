/*
 * Checks each frame for a crash to the object's left. It casts a 15-unit ray along the object's
 * local left from its position plus frontoffSets. On a hit tagged "crash" it freezes the fighter's
 * rigidbody and spawns the effect. It then hides two of the fighter's children, schedules the
 * failure dialog and disables itself.
 */
using UnityEngine;
using System.Collections;

public class leftRaycast : MonoBehaviour {
    private RaycastHit hit;
    RaycastHit lefthit;
    RaycastHit ritehit;
    RaycastHit backhit;
    Ray ray;
    public GameObject Effect;
    public GameObject fighter;
    public Vector3 frontoffSets;
    public Vector3 leftoffSets;
    public Vector3 riteoffSets;
    public Vector3 backoffSets;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // TransformDirection turns local left into world space. The ×15 length only affects the
        // debug line; the raycast is capped by its own 15 maxDistance.
        Vector3 left = transform.TransformDirection(Vector3.left * 15);
        Debug.DrawRay(transform.position + frontoffSets, left, Color.red);
        if (Physics.Raycast(transform.position + frontoffSets, left, out hit, 15))
        {
            if (hit.collider.tag == "crash")
            {
                fighter.GetComponent<Rigidbody>().isKinematic = true;
                Dead();
                // The check then turns itself off, so only one Dai_Fail is queued.
                StartCoroutine("Dai_Fail");
                enabled = false;
            }

        }
    }
	/// <summary>
	/// Disabling the component does not stop a coroutine that is already running, so this still
	/// fires 1 s after the hit.
	/// </summary>
	IEnumerator Dai_Fail()
    {
        yield return new WaitForSeconds(1f);
        Time.timeScale = 0;
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
    }
    /// <summary>
    /// The effect spawns at the fighter's pose and inherits its velocity. It is spun by a random
    /// torque scaled by an integer Random.Range of 100 to 1999. The fighter must have at least four
    /// children, because indices 2 and 3 are hidden.
    /// </summary>
    void Dead()
    {
        if (Effect && fighter)
        {
            GameObject effect = Instantiate(Effect, fighter.transform.position, fighter.transform.rotation) as GameObject;
            if (fighter.GetComponent<Rigidbody>() && effect.GetComponent<Rigidbody>())
            {
                effect.GetComponent<Rigidbody>().velocity = fighter.GetComponent<Rigidbody>().velocity;
                effect.GetComponent<Rigidbody>().AddTorque(Random.rotation.eulerAngles * Random.Range(100, 2000));
            }
        }
        fighter.transform.GetChild(2).gameObject.SetActive(false);
        fighter.transform.GetChild(3).gameObject.SetActive(false);
    }
}
