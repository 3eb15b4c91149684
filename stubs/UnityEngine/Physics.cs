// Stand-in for the Unity engine's physics, kept plain: every collider is a sphere of its radius
// around its centre. A new overlap sends OnCollisionEnter (or OnTriggerEnter where either is a
// trigger) to both objects, and overlapping solid bodies are pushed apart on the ground plane.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
		public Vector3 center = Vector3.zero;

		internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
	}

	public class CapsuleCollider : Collider { }

	public class Collision
	{
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }

		internal Collision(Collider other) { collider = other; }
	}

	public static class Physics
	{
		// Bodies closer than this still touch, so a contact that is pushed apart goes on.
		private const float SKIN = 0.02f;
		private static HashSet<Tuple<Collider, Collider>> s_setContacts = new HashSet<Tuple<Collider, Collider>>();

		private static Collider[] Colliders()
		{
			return Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
		}

		internal static void Step()
		{
			Collider[] cols = Colliders();
			Rigidbody[] bodies = cols.Select(c => c.GetComponent<Rigidbody>()).ToArray();
			Vector3[] centers = cols.Select(c => c.worldCenter).ToArray();
			HashSet<Tuple<Collider, Collider>> setNow = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < cols.Length; i++)
			{
				for (int j = i + 1; j < cols.Length; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (bodies[i] == null && bodies[j] == null || a.gameObject == b.gameObject) continue;
					float fReach = a.radius + b.radius;
					Vector3 d = centers[j] - centers[i];
					if (d.magnitude >= fReach + SKIN) continue;

					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					setNow.Add(pair);
					if (!s_setContacts.Contains(pair)) Enter(a, b);
					if (a.isTrigger || b.isTrigger || d.magnitude >= fReach) continue;
					Push(a, bodies[i], b, bodies[j], d, fReach);
				}
			}
			s_setContacts = setNow;
		}

		private static void Enter(Collider a, Collider b)
		{
			if (a.isTrigger || b.isTrigger)
			{
				a.gameObject.SendMessage("OnTriggerEnter", b);
				b.gameObject.SendMessage("OnTriggerEnter", a);
			}
			else
			{
				a.gameObject.SendMessage("OnCollisionEnter", new Collision(b));
				b.gameObject.SendMessage("OnCollisionEnter", new Collision(a));
			}
		}

		// A kinematic body or one without a Rigidbody is not moved.
		private static void Push(Collider a, Rigidbody ra, Collider b, Rigidbody rb, Vector3 d, float fReach)
		{
			bool bMoveA = ra != null && !ra.isKinematic, bMoveB = rb != null && !rb.isKinematic;
			if (!bMoveA && !bMoveB) return;
			Vector3 flat = new Vector3(d.x, 0, d.z);
			Vector3 dir = flat.magnitude > 1e-4f ? flat.normalized : Vector3.right;
			float fNeed = (float)Math.Sqrt(Math.Max(0, fReach * fReach - d.y * d.y)) - flat.magnitude;
			if (bMoveA && bMoveB) fNeed *= 0.5f;
			if (bMoveA) a.transform.root.position -= dir * fNeed;
			if (bMoveB) b.transform.root.position += dir * fNeed;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			Vector3 dir = direction.normalized;
			foreach (Collider c in Colliders())
			{
				Vector3 m = origin - c.worldCenter;
				float fC = Vector3.Dot(m, m) - c.radius * c.radius;
				if (fC <= 0) continue; // a ray that starts inside a collider does not hit it
				float fB = Vector3.Dot(m, dir);
				float fDisc = fB * fB - fC;
				if (fB > 0 || fDisc < 0) continue;
				if (-fB - (float)Math.Sqrt(fDisc) <= maxDistance) return true;
			}
			return false;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c => Vector3.Distance(c.worldCenter, position) < radius + c.radius).ToArray();
		}
	}
}
