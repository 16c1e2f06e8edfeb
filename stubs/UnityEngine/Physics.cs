// Plain stand-in for the Unity engine: colliders, bodies, cameras and rays. There is no physics
// simulation: bodies do not move and contacts are sent by the host with SendMessage.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		/// <summary>
		/// Distance along a unit direction to the collider's box (at the object's position, sized by
		/// its scale); null when missed or when the origin is inside the box.
		/// </summary>
		internal float? Hit(Vector3 origin, Vector3 direction)
		{
			Vector3 center = transform.position, size = transform.lossyScale;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] c = { center.x, center.y, center.z }, h = { Math.Abs(size.x) / 2, Math.Abs(size.y) / 2, Math.Abs(size.z) / 2 };
			for (int i = 0; i < 3; i++)
			{
				float min = c[i] - h[i], max = c[i] + h[i];
				if (d[i] == 0)
				{
					if (o[i] < min || o[i] > max) return null;
					continue;
				}
				float t1 = (min - o[i]) / d[i], t2 = (max - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || near <= 0) return null;
			return near;
		}
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		/// <summary>No physics simulation: the body does not turn.</summary>
		public void AddTorque(Vector3 torque) { }
	}

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		/// <summary>Orthographic, one world unit a pixel: the ray starts at the point and runs along the camera's forward.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Quaternion r = transform.rotation;
			return new Ray(transform.position + r * Vector3.right * position.x + r * Vector3.up * position.y, r * Vector3.forward);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>The nearest enabled collider of an active object that the ray meets within the distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			Vector3 d = direction.normalized;
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (var c in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()))
			{
				float? t = c.enabled ? c.Hit(origin, d) : null;
				if (t == null || t > best) continue;
				best = t.Value;
				found = true;
				hitInfo = new RaycastHit { collider = c, point = origin + d * best, distance = best };
			}
			return found;
		}
	}

	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }

		public Collider collider { get; }
		public Transform transform { get { return collider.transform; } }
	}

	public class ControllerColliderHit
	{
		public ControllerColliderHit(Collider collider) { this.collider = collider; }

		public Collider collider { get; }
	}
}
