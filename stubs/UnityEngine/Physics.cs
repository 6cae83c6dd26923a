// Stand-in for the engine's (UnityEngine's) physics: axis-aligned box colliders scaled by the world
// scale (rotation left out), raycasts against them, and rigidbodies that move by their velocity and
// get collision and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 Min { get { return transform.position; } }
		internal virtual Vector3 Max { get { return transform.position; } }

		// Slab test; a ray that starts inside the box does not hit it.
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 min = Min, max = Max;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || near < 0 || near > maxDistance) return false;
			hit.collider = this;
			hit.distance = near;
			hit.point = ray.origin + ray.direction * near;
			return true;
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
			return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		Vector3 Half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
		Vector3 Centre { get { return transform.position + Vector3.Scale(center, transform.lossyScale); } }
		internal override Vector3 Min { get { return Centre - Half; } }
		internal override Vector3 Max { get { return Centre + Half; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		// Mass 1, applied over one physics step.
		public void AddForce(Vector3 force) { velocity += force * Engine.FrameTime; }
		/// <summary>
		/// The position is dropped, so no spin results; Unity also applies the torque that comes
		/// from the point's offset to the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
	}

	public class Collision
	{
		public GameObject gameObject { get { return collider.gameObject; } }
		public Collider collider;
	}

	public static class Physics
	{
		internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is Collider && ((Collider)c).enabled) list.Add((Collider)c);
			}
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			Ray ray = new Ray(origin, direction);
			foreach (Collider c in Colliders())
			{
				RaycastHit hit;
				if (c.Raycast(ray, out hit, maxDistance) && (!found || hit.distance < hitInfo.distance)) { hitInfo = hit; found = true; }
			}
			return found;
		}

		internal static void Step()
		{
			float dt = Time.deltaTime;
			var bodies = new List<Rigidbody>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody body = go.rigidbody;
				if (body == null || !go.activeInHierarchy) continue;
				if (body.useGravity) body.velocity += new Vector3(0, -9.81f, 0) * dt;
				// Bodies only move by their velocity, and nothing pushes overlapping colliders
				// apart, whereas Unity resolves contacts and changes the velocities.
				go.transform.position += body.velocity * dt;
				bodies.Add(body);
			}
			List<Collider> all = Colliders();
			var now = new HashSet<Tuple<Collider, Collider>>();
			foreach (Rigidbody body in bodies)
			{
				Collider mine = body.collider;
				if (mine == null || !mine.enabled) continue;
				foreach (Collider other in all)
				{
					if (other.gameObject == body.gameObject || !mine.Overlaps(other)) continue;
					var pair = Tuple.Create(mine, other);
					if (now.Contains(Tuple.Create(other, mine))) continue;
					now.Add(pair);
					// Triggers get only OnTriggerEnter here, while Unity also sends OnTriggerStay
					// as long as they overlap and OnTriggerExit when they part.
					if (mine.isTrigger || other.isTrigger)
					{
						if (!touching.Contains(pair)) { mine.gameObject.SendMessage("OnTriggerEnter", other); other.gameObject.SendMessage("OnTriggerEnter", mine); }
						continue;
					}
					string message = touching.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter";
					mine.gameObject.SendMessage(message, new Collision { collider = other });
					other.gameObject.SendMessage(message, new Collision { collider = mine });
				}
			}
			foreach (var pair in touching)
			{
				if (now.Contains(pair) || pair.Item1.destroyed || pair.Item2.destroyed || pair.Item1.isTrigger || pair.Item2.isTrigger) continue;
				pair.Item1.gameObject.SendMessage("OnCollisionExit", new Collision { collider = pair.Item2 });
				pair.Item2.gameObject.SendMessage("OnCollisionExit", new Collision { collider = pair.Item1 });
			}
			touching = now;
		}
	}
}
