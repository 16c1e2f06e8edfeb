using UnityEngine;

/// <summary>
/// Holds a target object and material list set in the inspector.
/// </summary>
public class shift : MonoBehaviour {
	public GameObject t;
	public Material[] materials;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
