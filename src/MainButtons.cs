using UnityEngine;

public class MainButtons : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads the level selection, scene 2, as the main menu's play button does.
	/// </summary>
	public void Btn_Play()
	{
		Application.LoadLevel(2);
	}
}
