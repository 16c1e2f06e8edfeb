/*
 * Runs a timed sequence once: after 10.7 scaled seconds it hides the box, shows the pizza and
 * plays "idlebaba", then 10.7 seconds later destroys its own object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pizzaboy1 : MonoBehaviour {
	public GameObject pizzaboyBox,pizza,animationBaba;
	// Use this for initialization
	void Start()
	{
	 StartCoroutine("pizzaboy");
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
	IEnumerator pizzaboy() 
	{
            yield return new WaitForSeconds(10.7f);
            pizzaboyBox.SetActive(false);
            pizza.SetActive(true);
            animationBaba.GetComponent<Animation>().Play("idlebaba");
            yield return new WaitForSeconds(10.7f);
     Destroy(transform.gameObject);
	}
}
