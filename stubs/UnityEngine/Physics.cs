// Stand-in for Unity's physics, kept plain: own code with Unity's names. There is no collision
// detection; the host delivers trigger, collision and controller hits (StandIn.cs). Rigidbodies
// move by their velocity each fixed step, a CharacterController stops falling at the floor (the
// plane y = 0), and rays test the world bounds of the colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4,
		CollidedSides = 1,
		CollidedAbove = 2,
		CollidedBelow = 4
	}

	public enum RigidbodyConstraints
	{
		None = 0,
		FreezeAll = 126
	}

	public enum RigidbodyInterpolation
	{
		None = 0,
		Interpolate = 1,
		Extrapolate = 2
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null)
						return t.GetComponent<Rigidbody>();
				return null;
			}
		}

		// The world-space box (or sphere, where radius >= 0) that a ray is tested against.
		internal virtual void Bounds(out Vector3 center, out Vector3 extents, out float radius)
		{
			center = transform.position;
			extents = Vector3.Scale(transform.lossyScale, new Vector3(0.5f, 0.5f, 0.5f));
			radius = -1;
		}

		internal bool Raycast(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 c, e;
			float r;
			Bounds(out c, out e, out r);
			return r >= 0 ? RaySphere(ray, c, r, out distance, out normal) : RayBox(ray, c, e, out distance, out normal);
		}

		static bool RaySphere(Ray ray, Vector3 c, float r, out float distance, out Vector3 normal)
		{
			Vector3 m = ray.origin - c;
			float b = Vector3.Dot(m, ray.direction), q = Vector3.Dot(m, m) - r * r;
			float disc = b * b - q;
			distance = -b - Mathf.Sqrt(Mathf.Max(disc, 0));
			normal = (ray.GetPoint(distance) - c).normalized;
			return q > 0 && disc >= 0 && distance >= 0;
		}

		static bool RayBox(Ray ray, Vector3 c, Vector3 e, out float distance, out Vector3 normal)
		{
			float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] h = { e.x, e.y, e.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			distance = 0;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-8f)
				{
					if (Mathf.Abs(o[i]) > h[i])
						return false;
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				if (Mathf.Min(t1, t2) > near)
				{
					near = Mathf.Min(t1, t2);
					axis = i;
				}
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			if (near > far || near < 0)
				return false;
			distance = near;
			float[] n = new float[3];
			n[axis] = -Mathf.Sign(d[axis]);
			normal = new Vector3(n[0], n[1], n[2]);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// Rays test a turned box as the axis-aligned box around its eight corners, so a ray can
		/// hit the empty space at its corners; Unity tests the turned box itself.
		/// </summary>
		internal override void Bounds(out Vector3 c, out Vector3 extents, out float radius)
		{
			c = transform.TransformPoint(center);
			extents = Vector3.zero;
			radius = -1;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))) - c;
				extents = new Vector3(Mathf.Max(extents.x, Mathf.Abs(corner.x)), Mathf.Max(extents.y, Mathf.Abs(corner.y)), Mathf.Max(extents.z, Mathf.Abs(corner.z)));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override void Bounds(out Vector3 c, out Vector3 extents, out float r)
		{
			Vector3 s = transform.lossyScale;
			c = transform.TransformPoint(center);
			extents = Vector3.zero;
			r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2;
		CollisionFlags flags;
		Vector3 lastVelocity;
		internal List<KeyValuePair<Collider, Vector3>> ahead = new List<KeyValuePair<Collider, Vector3>>();

		public bool isGrounded
		{
			get { return (flags & CollisionFlags.Below) != 0; }
		}

		public Vector3 velocity
		{
			get { return lastVelocity; }
		}

		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			Vector3 end = start + motion;
			flags = CollisionFlags.None;
			if (motion.y <= 0 && end.y <= 0 && start.y >= 0)
			{
				end.y = 0;
				flags = CollisionFlags.Below;
			}
			transform.position = end;
			lastVelocity = Time.deltaTime > 0 ? (end - start) / Time.deltaTime : Vector3.zero;
			List<KeyValuePair<Collider, Vector3>> hits = ahead;
			ahead = new List<KeyValuePair<Collider, Vector3>>();
			foreach (KeyValuePair<Collider, Vector3> hit in hits)
				SendMessage("OnControllerColliderHit", new ControllerColliderHit { other = hit.Key, direction = motion.normalized, surfaceNormal = hit.Value }, SendMessageOptions.DontRequireReceiver);
			return flags;
		}

		/// <summary>
		/// Rays test the capsule as a box with extents of radius, half the height and radius, times
		/// the scale; Unity tests the capsule shape.
		/// </summary>
		internal override void Bounds(out Vector3 c, out Vector3 extents, out float r)
		{
			c = transform.position;
			extents = Vector3.Scale(transform.lossyScale, new Vector3(radius, height / 2, radius));
			r = -1;
		}
	}

	public class Rigidbody : Component
	{
		Vector3 moved;
		bool sleeping;

		public Vector3 velocity { get; set; }
		public float mass = 1;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public RigidbodyConstraints constraints { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }

		public Vector3 position
		{
			get { return transform.position; }
		}

		public void AddForce(Vector3 force)
		{
			sleeping = false;
			velocity += force / mass * Time.fixedDeltaTime;
		}

		/// <summary>
		/// The body moves here at once; Unity moves it during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position)
		{
			moved = position - transform.position;
			transform.position = position;
		}

		public void Sleep()
		{
			sleeping = true;
		}

		public bool IsSleeping()
		{
			return sleeping;
		}

		internal void Step(float dt)
		{
			if (isKinematic || sleeping || constraints == RigidbodyConstraints.FreezeAll)
				return;
			if (useGravity)
				velocity += new Vector3(0, -9.81f, 0) * dt;
			transform.position += velocity * dt;
		}
	}

	public class ControllerColliderHit
	{
		internal Collider other;
		internal Vector3 direction;
		internal Vector3 surfaceNormal;

		public Collider collider
		{
			get { return other; }
		}

		public GameObject gameObject
		{
			get { return other.gameObject; }
		}

		public Rigidbody rigidbody
		{
			get { return other.attachedRigidbody; }
		}

		public Vector3 moveDirection
		{
			get { return direction; }
		}

		public Vector3 normal
		{
			get { return surfaceNormal; }
		}
	}

	public class Collision
	{
		internal Collider other;

		public GameObject gameObject
		{
			get { return other.gameObject; }
		}
	}

	public struct RaycastHit
	{
		internal Collider hitCollider;
		internal Vector3 hitPoint;
		internal Vector3 hitNormal;
		internal float hitDistance;

		public Collider collider
		{
			get { return hitCollider; }
		}

		public Vector3 point
		{
			get { return hitPoint; }
		}

		public Vector3 normal
		{
			get { return hitNormal; }
		}
	}

	public static class Physics
	{
		internal static readonly HashSet<long> ignoredLayers = new HashSet<long>();
		internal static readonly HashSet<Tuple<Collider, Collider>> ignoredPairs = new HashSet<Tuple<Collider, Collider>>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, float.PositiveInfinity);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			Ray ray = new Ray(origin, direction);
			hitInfo = new RaycastHit { hitDistance = float.PositiveInfinity };
			// Here every collider on an active object counts, whatever its layer; Unity's default
			// mask leaves out the Ignore Raycast layer.
			foreach (Collider c in Engine.World().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()))
			{
				float distance;
				Vector3 normal;
				if (c.Raycast(ray, out distance, out normal) && distance <= maxDistance && distance < hitInfo.hitDistance)
					hitInfo = new RaycastHit { hitCollider = c, hitDistance = distance, hitNormal = normal, hitPoint = ray.GetPoint(distance) };
			}
			return hitInfo.hitCollider != null;
		}

		static long Key(int a, int b)
		{
			return Math.Min(a, b) * 64L + Math.Max(a, b);
		}

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			IgnoreLayerCollision(layer1, layer2, true);
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore)
				ignoredLayers.Add(Key(layer1, layer2));
			else
				ignoredLayers.Remove(Key(layer1, layer2));
		}

		internal static bool LayersIgnored(int layer1, int layer2)
		{
			return ignoredLayers.Contains(Key(layer1, layer2));
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			IgnoreCollision(collider1, collider2, true);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			// Pairs are kept in the order given, so (a, b) and (b, a) are separate entries;
			// Unity's ignore applies to the pair either way round.
			if (ignore)
				ignoredPairs.Add(Tuple.Create(collider1, collider2));
			else
				ignoredPairs.Remove(Tuple.Create(collider1, collider2));
		}
	}
}
