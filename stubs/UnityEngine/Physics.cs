// Stand-in for Unity's engine: colliders, rigidbodies and ray casts against collider bounds.
// No physics is simulated: a Rigidbody keeps what is set on it, and collisions and triggers reach a
// script only when a caller sends them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		/// <summary>
		/// Always the collider's transform; Unity returns the attached Rigidbody's transform when
		/// there is one.
		/// </summary>
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, DefaultRaycastLayers); }

		// The hits, nearest first, on active and enabled colliders of the layers in the mask.
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.active || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					RaycastHit hit;
					if (c.Raycast(ray, out hit, distance)) hits.Add(hit);
				}
			}
			// Unity's RaycastAll promises no order; this nearest-first sort is the stub's own.
			hits.Sort(delegate (RaycastHit a, RaycastHit b) { return a.distance.CompareTo(b.distance); });
			return hits.ToArray();
		}
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.4f;
		public float staticFriction = 0.4f;
		public float bounciness;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;
		PhysicMaterial m_Instance;

		// The first read makes a copy of the shared material for this collider, as in Unity; a
		// material set on it is shared again, so the next read copies it anew.
		public PhysicMaterial material
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new PhysicMaterial();
					if (sharedMaterial != null)
					{
						m_Instance.dynamicFriction = sharedMaterial.dynamicFriction;
						m_Instance.staticFriction = sharedMaterial.staticFriction;
						m_Instance.bounciness = sharedMaterial.bounciness;
						m_Instance.name = sharedMaterial.name + " (Instance)";
					}
				}
				return m_Instance;
			}
			set { m_Instance = null; sharedMaterial = value; }
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		// World-space, axis-aligned bounds: a unit box scaled by the transform unless a BoxCollider says otherwise.
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Abs(transform.lossyScale)); }
		}

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float d;
			if (!enabled || !gameObject.active || !bounds.IntersectRay(ray, out d) || d > distance) return false;
			hitInfo.collider = this;
			hitInfo.distance = d;
			hitInfo.point = ray.GetPoint(d);
			// Unity gives the normal of the surface that was hit, not the reversed ray direction.
			hitInfo.normal = -ray.direction;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			// Rotation is ignored here; Unity's world bounds grow to enclose the rotated box.
			get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); }
		}
	}

	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		bool m_Sleeping;

		// Forces change the velocity the way one physics step would; nothing moves the body.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			// Velocity changes at once, even on a kinematic body; Unity applies forces at the next
			// physics step and not to kinematic bodies.
			m_Sleeping = false;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		/// <summary>
		/// Unity divides torque by the body's inertia tensor, not by its mass.
		/// </summary>
		public void AddTorque(Vector3 torque) { m_Sleeping = false; angularVelocity += torque * (Time.fixedDeltaTime / mass); }
		public void Sleep() { m_Sleeping = true; velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() { m_Sleeping = false; }
		/// <summary>
		/// Only Sleep sets this; in Unity a body at rest also falls asleep by itself.
		/// </summary>
		public bool IsSleeping() { return m_Sleeping; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public ContactPoint[] contacts { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }

		// Host side: a contact with `other`, touching along `normal`, for a caller to send.
		public Collision(Collider other, Vector3 normal)
		{
			collider = other;
			ContactPoint contact = new ContactPoint();
			// The contact point is the other object's position, not the place where the colliders
			// meet as in Unity.
			contact.point = other.transform.position;
			contact.normal = normal;
			contact.otherCollider = other;
			contacts = new ContactPoint[] { contact };
		}
	}
}
