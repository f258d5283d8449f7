// Stand-in for the Unity engine, which can't run here: colliders as axis-aligned boxes, falling bodies, triggers and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal abstract Vector3 Middle { get; }
		internal abstract Vector3 Extents { get; }
		internal Vector3 Min => transform.position + Middle - Extents;
		internal Vector3 Max => transform.position + Middle + Extents;
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Vector3 Middle => center;
		internal override Vector3 Extents => size / 2;
	}

	public sealed class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
		internal override Vector3 Middle => center;
		internal override Vector3 Extents => new Vector3(radius, Math.Max(height / 2, radius), radius);
	}

	// Impulse is the only mode called: it adds force / mass to the velocity.
	public enum ForceMode { Impulse = 1 }

	public sealed class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public bool useGravity = true;
		public void AddForce(float x, float y, float z, ForceMode mode) => velocity += new Vector3(x, y, z) / mass;
	}

	public struct RaycastHit
	{
		/// <summary>
		/// Only the collider is filled in this stub; Unity's RaycastHit also gives point, normal
		/// and distance.
		/// </summary>
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => GameObject.scene.Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
			return Enumerable.Range(0, 3).All(i => aMin[i] < bMax[i] && bMin[i] < aMax[i]);
		}

		// Stand-in only: the physics step of the loop.
		internal static void Simulate()
		{
			var colliders = Colliders();
			var bodies = GameObject.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList();
			foreach (var body in bodies)
			{
				if (body.useGravity)
					body.velocity += gravity * Time.fixedDeltaTime;
				body.transform.position += body.velocity * Time.fixedDeltaTime;
				// Bodies are pushed out of solid colliders only upward and only while falling,
				// unlike Unity, which separates them along any direction.
				if (body.velocity.y >= 0)
					continue;
				foreach (var own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
					foreach (var other in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger && Overlap(own, c)))
					{
						body.transform.position += new Vector3(0, other.Max.y - own.Min.y, 0);
						body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
					}
			}
			var now = new HashSet<(Collider, Collider)>();
			foreach (var a in colliders.Where(c => bodies.Any(r => r.gameObject == c.gameObject)))
				foreach (var b in colliders.Where(c => c.gameObject != a.gameObject && (c.isTrigger || a.isTrigger) && !now.Contains((c, a)) && Overlap(a, c)))
					now.Add((a, b));
			foreach (var (a, b) in now.Where(p => !touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))))
			{
				// Only OnTriggerEnter is sent; Unity also sends OnTriggerStay, OnTriggerExit and,
				// between two solid colliders, OnCollisionEnter.
				Send(a, b);
				Send(b, a);
			}
			touching = now;
		}

		static void Send(Collider to, Collider other)
		{
			foreach (var behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (to.gameObject && other.gameObject)
					behaviour.Call("OnTriggerEnter", other);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default;
			var nearest = float.MaxValue;
			foreach (var c in Colliders())
			{
				Vector3 min = c.Min, max = c.Max;
				float enter = 0, exit = float.MaxValue;
				var inside = true;
				for (int i = 0; i < 3; i++)
				{
					inside &= origin[i] > min[i] && origin[i] < max[i];
					if (direction[i] == 0)
					{
						if (origin[i] < min[i] || origin[i] > max[i])
							exit = -1;
						continue;
					}
					float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (!inside && enter <= exit && enter < nearest)
				{
					nearest = enter;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
