// Stands in for the engine's physics, plainly: colliders as axis-aligned boxes that send OnTriggerEnter when they start
// to overlap (one of the two a trigger), and Rigidbody moving by its velocity (no gravity, no contacts).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Impulse = 1 }

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size * 0.5f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public bool Intersects(Bounds b) =>
			min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
		protected virtual Vector3 LocalSize => Vector3.one;
		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(LocalSize, transform.lossyScale);
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		protected override Vector3 LocalSize => size;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		// An impulse on a unit mass.
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

		internal static void Step()
		{
			var all = World.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
			float dt = Time.deltaTime;
			foreach (var rb in all.OfType<Rigidbody>())
				if (Object.Alive(rb))
				{
					rb.transform.position += rb.velocity * dt;
					if (rb.angularVelocity != Vector3.zero) rb.transform.rotation = Quaternion.Euler(rb.angularVelocity * (Mathf.Rad2Deg * dt)) * rb.transform.rotation;
				}
			// Sweep along z: boxes sorted by their near end, each checked against those that start before it ends.
			var cols = all.OfType<Collider>().Where(c => c.enabled).Select(c => (c, b: c.bounds)).OrderBy(p => p.b.min.z).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int k = i + 1; k < cols.Count && cols[k].b.min.z <= cols[i].b.max.z; k++)
				{
					Collider a = cols[i].c, b = cols[k].c;
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !cols[i].b.Intersects(cols[k].b)) continue;
					var rb = a.attachedRigidbody;
					if (rb != null && rb == b.attachedRigidbody) continue;
					now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
				}
			var entered = now.Where(p => !overlaps.Contains(p)).ToList();
			overlaps.Clear();
			overlaps.UnionWith(now);
			foreach (var (a, b) in entered)
			{
				Tell(a, b);
				Tell(b, a);
			}
		}

		// Trigger messages go to every behaviour of the collider's object (disabled ones too), as the engine sends them.
		static void Tell(Collider to, Collider other)
		{
			if (!Object.Alive(to) || !to.gameObject.activeInHierarchy) return;
			foreach (var mb in to.gameObject.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
				if (Object.Alive(mb)) World.Send(mb, "OnTriggerEnter", other, true);
		}
	}
}
