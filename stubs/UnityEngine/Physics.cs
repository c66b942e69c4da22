// Stands in for the Unity engine API UnityEngine.Physics, colliders, Rigidbody, CharacterController and LayerMask (bounds overlaps, no solver).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public partial class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>(true);
		internal virtual Bounds LocalBounds => new Bounds(Vector3.zero, Vector3.one);
		public Bounds bounds
		{
			get
			{
				var lb = LocalBounds; var t = transform;
				var b = new Bounds(t.TransformPoint(lb.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(t.TransformPoint(lb.center + Vector3.Scale(lb.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
				return b;
			}
		}
		internal bool Live => m_Enabled && !destroyed && gameObject.activeInHierarchy;
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds LocalBounds => new Bounds(center, size);
	}
	public partial class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = .5f;
		internal override Bounds LocalBounds => new Bounds(center, Vector3.one * radius * 2);
	}
	public partial class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = .5f;
		public float height { get; set; } = 2f;
		internal override Bounds LocalBounds => new Bounds(center, new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2));
	}
	public partial class MeshCollider : Collider
	{
		public bool convex { get; set; }
	}

	public partial class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = .5f;
		public float height { get; set; } = 2f;
		public Vector3 velocity { get; private set; }
		internal override Bounds LocalBounds => new Bounds(center, new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2));
		/// <summary>
		/// Moves the transform by the full motion with no collision and always reports Below,
		/// unlike Unity, which sweeps the capsule against colliders and returns the flags of what
		/// it hit.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled) return CollisionFlags.None;
			transform.position += motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.Below;
		}
		/// <summary>
		/// Zeroes the vertical speed and always returns true, unlike Unity, which adds gravity and
		/// returns whether the controller ends up grounded.
		/// </summary>
		public bool SimpleMove(Vector3 speed)
		{
			speed.y = 0;
			Move(speed * Time.deltaTime);
			velocity = speed;
			return true;
		}
	}

	public partial class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1;
		public readonly List<(Vector3 force, ForceMode mode)> forces = new List<(Vector3, ForceMode)>();
		/// <summary>
		/// Force and Acceleration are only recorded and leave velocity unchanged, unlike Unity,
		/// which applies them over the next physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			forces.Add((force, mode));
			if (isKinematic) return;
			if (mode == ForceMode.Impulse) velocity += force / mass;
			else if (mode == ForceMode.VelocityChange) velocity += force;
		}
		/// <summary>
		/// The position is ignored, so no torque results, unlike Unity.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) => AddForce(force, mode);
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		public const int AllLayers = -1;
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			var k = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
			if (ignore) ignored.Add(k); else ignored.Remove(k);
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
			=> Engine.builtins.OfType<Collider>().Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.SqrDistance(position) <= radius * radius).ToArray();

		/// <summary>
		/// Sends only enter and exit messages, with no Stay calls each step as Unity makes.
		/// </summary>
		internal static void CheckContacts()
		{
			var live = Engine.builtins.OfType<Collider>().Where(c => c.Live).ToArray();
			var bounds = live.Select(c => c.bounds).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
				{
					Collider a = live[i], b = live[j];
					if (!bounds[i].Intersects(bounds[j]) || a.gameObject == b.gameObject || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra != null && ra == rb) continue;
					if (!a.isTrigger && !b.isTrigger && ra == null && rb == null) continue;
					now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
				}
			foreach (var pair in contacts.Keys.ToArray())
				if (!now.Contains(pair))
				{
					bool trigger = contacts[pair];
					contacts.Remove(pair);
					Notify(pair.Item1, pair.Item2, trigger ? "OnTriggerExit" : "OnCollisionExit");
				}
			foreach (var pair in now)
			{
				bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
				if (contacts.ContainsKey(pair)) continue;
				contacts[pair] = trigger;
				Notify(pair.Item1, pair.Item2, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
			}
		}

		static void Notify(Collider a, Collider b, string message)
		{
			Send(a, b, message);
			Send(b, a, message);
		}
		static void Send(Collider self, Collider other, string message)
		{
			if (self.destroyed || self.gameObject.destroyed) return;
			object arg = message.StartsWith("OnCollision") ? new Collision { collider = other } : (object)other;
			var targets = new List<GameObject> { self.gameObject };
			var rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
			foreach (var go in targets)
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
					if (!mb.destroyed && Messages.Find(mb.GetType(), message, 1) != null) Engine.Message(mb, message, arg);
		}

		internal static void ResetState() { ignored.Clear(); contacts.Clear(); }
	}

	[Serializable]
	public struct LayerMask
	{
		// The built-in layers, then the project's user layers (its tag manager settings): Player on 8, NPC on 9.
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Player", "NPC", null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
		[SerializeField] int m_Mask;
		public int value { get => m_Mask; set => m_Mask = value; }
		public static int NameToLayer(string layerName)
		{
			int i = Array.IndexOf(names, layerName);
			if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
			// An unknown name claims a free user layer, unlike Unity, which returns -1.
			for (i = 8; i < 32; i++) if (names[i] == null) { names[i] = layerName; return i; }
			return -1;
		}
	}
}
