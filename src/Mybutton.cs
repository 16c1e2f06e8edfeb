/*
 * Static click test: the component stores itself in mybutton in Start, and HitChecker forwards to
 * Basichit on that instance. Basichit casts a ray from the mouse and compares the first collider
 * hit with the given button.
 */
using UnityEngine;

public class Mybutton : MonoBehaviour 
{	
	public static Mybutton mybutton;
	private RaycastHit hit;
	private Ray ray;
	void Start()
	{
		mybutton = this;
	}
	public static bool HitChecker(GameObject button)
	{
		// If this is called before any Mybutton has run Start, mybutton is null and the call
		// throws.
		return mybutton.Basichit(button);
	}
	public static bool HitChecker(GameObject button, Camera hcamera)
	{
		return mybutton.Basichit (button, hcamera);
	}

	
	public bool Basichit(GameObject button)
	{
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if(Physics.Raycast(ray, out hit))
		{
			// Only the nearest collider counts, so a button hidden behind another collider returns
			// false.
			if(hit.collider.gameObject == button )
			{
				return true;
			}
			return false;
			
		}
		return false;
	}
	public bool Basichit(GameObject button, Camera camera)
	{
		ray = camera.ScreenPointToRay (Input.mousePosition);
		if(Physics.Raycast(ray, out hit))
		{
			if(hit.collider.gameObject == button )
			{
				return true;
			}
			return false;	
		}
		return false;
	}

}
