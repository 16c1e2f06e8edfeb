/*
 * Draws editor gizmo lines that join the child transforms in hierarchy order.
 */
using UnityEngine;

public class PathShow: MonoBehaviour {

	public Transform[] AllPaths;
	public Color Cgizmoz;
	void OnDrawGizmos()
	{
		AllPaths = GetComponentsInChildren<Transform> ();
		Gizmos.color = Cgizmoz;
		for(int i = 0; i<AllPaths.Length; i++)
		{
			// Index 0 is this transform, so lines start at the pair 1 to 2. With children A, B and
			// C, it draws A to B and B to C.
			if(i >1 && AllPaths[i] != transform)
			{
				int j = i-1;
				Gizmos.DrawLine(AllPaths[j].position, AllPaths[i].position);


			}

		}
	}
}
