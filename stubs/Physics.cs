// Stand-in for the Unity engine's physics and cameras: a plain box-overlap and ray test, not a physics engine.
// Colliders are world-aligned boxes at their objects; Rigidbodies move by their velocity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody rb)
						return rb;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		internal Vector3 min => transform.position + center - size / 2;
		internal Vector3 max => transform.position + center + size / 2;
	}

	public class WheelCollider : Collider
	{
		public float rpm;
		public float steerAngle;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform;
		public Vector3 point, normal;
		public float distance;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<BoxCollider> Boxes()
		{
			var boxes = new List<BoxCollider>();
			foreach (var c in Engine.components)
				if (c is BoxCollider b && b.enabled && Engine.Live(b))
					boxes.Add(b);
			return boxes;
		}

		/// <summary>Sends the enter messages for the pairs of colliders that began to overlap in this frame.</summary>
		internal static void Step()
		{
			// Only enter messages are sent, and only between BoxColliders; Unity also sends stay
			// and exit messages and tests every collider shape.
			var boxes = Boxes();
			var now = new HashSet<(Collider, Collider)>();
			var began = new List<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra is null && rb is null) || ra == rb || !Overlap(a, b))
						continue;
					now.Add((a, b));
					if (!contacts.Contains((a, b)))
						began.Add((a, b));
				}
			contacts = now;
			foreach (var (a, b) in began)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				Send(a, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision { gameObject = b.gameObject });
				Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision { gameObject = a.gameObject });
			}
		}

		static void Send(Collider c, string message, object argument)
		{
			if (c.dead)
				return;
			GameObject holder = c.gameObject, body = c.attachedRigidbody?.gameObject;
			holder.SendMessage(message, argument);
			if (body != null && body != holder)
				body.SendMessage(message, argument);
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			for (int k = 0; k < 3; k++)
				if (amin[k] >= bmax[k] || bmin[k] >= amax[k])
					return false;
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

		/// <summary>The nearest enabled box on the ray; a box that holds the ray's origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			// Only BoxColliders can be hit here, while Unity's raycast tests every collider shape.
			foreach (var box in Boxes())
			{
				Vector3 min = box.min, max = box.max;
				const float e = 1e-4f;
				if (origin.x >= min.x - e && origin.x <= max.x + e && origin.y >= min.y - e && origin.y <= max.y + e && origin.z >= min.z - e && origin.z <= max.z + e)
					continue;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int axis = 0;
				for (int k = 0; k < 3; k++)
				{
					if (MathF.Abs(d[k]) < 1e-8f)
					{
						if (origin[k] < min[k] || origin[k] > max[k]) { enter = float.PositiveInfinity; break; }
						continue;
					}
					float t1 = (min[k] - origin[k]) / d[k], t2 = (max[k] - origin[k]) / d[k];
					if (t1 > t2) (t1, t2) = (t2, t1);
					if (t1 > enter) { enter = t1; axis = k; }
					exit = MathF.Min(exit, t2);
				}
				if (enter > exit || enter < 0 || enter > best)
					continue;
				best = enter;
				found = true;
				var normal = new float[3];
				normal[axis] = d[axis] > 0 ? -1 : 1;
				hitInfo = new RaycastHit
				{
					collider = box,
					transform = (box.attachedRigidbody?.transform) ?? box.transform,
					point = origin + d * enter,
					normal = new Vector3(normal[0], normal[1], normal[2]),
					distance = enter,
				};
			}
			return found;
		}
	}

	public class Camera : Behaviour
	{
		static Camera mMain;
		public float orthographicSize = 5f;

		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				if (mMain != null && mMain.gameObject.inScene && mMain.gameObject.activeInHierarchy && mMain.tag == "MainCamera")
					return mMain;
				foreach (var go in Engine.objects)
					if (go.tag == "MainCamera" && go.inScene && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c)
						return mMain = c;
				return null;
			}
		}

		float unitsPerPixel => 2f * orthographicSize / Screen.height;

		/// <summary>
		/// Every camera is treated as orthographic here: the ray starts off-centre and runs
		/// straight along forward, while in Unity a perspective camera's rays fan out from its
		/// position.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = transform.position + transform.right * ((position.x - Screen.width / 2f) * unitsPerPixel)
				+ transform.up * ((position.y - Screen.height / 2f) * unitsPerPixel);
			return new Ray(origin, transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(Vector3.Dot(d, transform.right) / unitsPerPixel + Screen.width / 2f,
				Vector3.Dot(d, transform.up) / unitsPerPixel + Screen.height / 2f, Vector3.Dot(d, transform.forward));
		}
	}
}
