using UnityEngine;

/// <summary>
/// On the main camera. Each target message, sent with SendMessageUpwards after a hand-over or a
/// stop, picks the transform the camera follows; Update keeps the camera at that target plus
/// offset, looking at it.
/// </summary>
public class CameraTargets : MonoBehaviour {

	public Transform target;

	public Transform tar;
	public Transform tar2;
	public Transform tar3;
	public Transform tar00;
	public Transform rank2;
	public Transform rank3;
	public Transform counter;

	public Vector3 offset;

	// Update is called once per frame
	void Update () 
	{
		if (target) 
		{
			transform.position = target.position + offset;
			transform.LookAt (target);
		}
	}

	void SetTar () { target = tar; }

	void SetTar2 () { target = tar2; }

	void SetTar3 () { target = tar3; }

	void ChangeTarget00 () { target = tar00; }

	void targetrank2 () { target = rank2; }

	void targetrank3 () { target = rank3; }

	void ccounter () { target = counter; }
}
