// Plain stand-ins for the vehicle asset the game drives with: the chase camera, the car controller
// and the flags its UI sets. No driving is simulated; they hold what the game's scripts set and read.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
	public Rigidbody playerRigid;
	public float distance;
	public float height;
}

public class RCCCarControllerV2 : MonoBehaviour
{
	public static float speed2;
}

public class RCCUIController : MonoBehaviour
{
	public static bool rotate;
}

public class RCCCarChange : MonoBehaviour
{
	public static bool camerachange;
}
