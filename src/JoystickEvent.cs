using UnityEngine;

/// <summary>
/// On the main camera: the on-screen joystick drives roboot, which each hand-over sets to the new robot.
/// </summary>
public class JoystickEvent : MonoBehaviour {

	public GameObject roboot;

	public static int conversionCounter = 1;
}
