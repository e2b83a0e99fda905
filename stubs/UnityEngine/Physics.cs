// Stands in for the Unity engine: colliders, rigid bodies, Physics queries, trigger messages and the orthographic Camera.
// No physics engine: velocities are integrated with damping and overlapping bodies are pushed apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only Force exists here, unlike Unity, which also has Acceleration, Impulse and
	/// VelocityChange.
	/// </summary>
	public enum ForceMode { Force = 0 }

	public struct RaycastHit
	{
		internal Collider m_Collider;
		public Collider collider { get { return m_Collider; } }
	}

	public abstract class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_IsTrigger;
		internal Rigidbody m_Body;		// found at each physics step

		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

		internal bool Active { get { return !m_Destroyed && m_Enabled && gameObject.IsLive && gameObject.activeInHierarchy; } }
		internal Vector3 WorldCenter(Vector3 center) { return transform.TransformPoint(center); }
		internal abstract Vector3 Closest(Vector3 p);		// p itself when inside
		internal abstract bool RayHit(Ray ray, out float distance);

		// the rigid body this collider moves with: on its object or a parent
		internal Rigidbody FindBody()
		{
			for (Transform t = transform; t is not null; t = t.m_Parent)
			{
				Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
				if (rb is not null) return rb;
			}
			return null;
		}
	}

	public class SphereCollider : Collider
	{
		[SerializeField] float m_Radius = 0.5f;

		public float radius { get { return m_Radius; } set { m_Radius = value; } }

		internal Vector3 C { get { return WorldCenter(Vector3.zero); } }
		internal float R { get { Vector3 s = transform.lossyScale.Abs(); return m_Radius * Math.Max(s.x, Math.Max(s.y, s.z)); } }

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 c = C, d = p - c;
			float r = R;
			return d.sqrMagnitude <= r * r ? p : c + d.normalized * r;
		}

		internal override bool RayHit(Ray ray, out float distance)
		{
			Vector3 oc = ray.origin - C;
			float r = R, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
			distance = -b - (float)Math.Sqrt(Math.Max(disc, 0));
			return c > 0 && disc >= 0 && distance >= 0;
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		internal Vector3 C { get { return WorldCenter(m_Center); } }
		internal Vector3 Half { get { return Vector3.Scale(m_Size, transform.lossyScale).Abs() * 0.5f; } }
		internal Quaternion Rot { get { return transform.rotation; } }
		internal Vector3 Local(Vector3 p) { return Rot.Inverse() * (p - C); }

		// half extents of the world axis-aligned box around it
		internal Vector3 Extents
		{
			get
			{
				Vector3 h = Half;
				Quaternion q = Rot;
				return (q * new Vector3(h.x, 0, 0)).Abs() + (q * new Vector3(0, h.y, 0)).Abs() + (q * new Vector3(0, 0, h.z)).Abs();
			}
		}

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 l = Local(p), h = Half;
			return C + Rot * new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
		}

		internal override bool RayHit(Ray ray, out float distance)
		{
			Vector3 o = Local(ray.origin), d = Rot.Inverse() * ray.direction, h = Half;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-7f)
				{
					if (Math.Abs(o[i]) > h[i]) return false;
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near > 0;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) force = force * Time.deltaTime;
			velocity = velocity + force;		// mass 1
		}

		// linear fall-off with the distance from the explosion to the nearest point of the body's colliders
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 center = transform.position;
			float dist = Vector3.Distance(center, explosionPosition);
			foreach (Collider c in Engine.s_Components.OfType<Collider>())
				if (c.Active && ReferenceEquals(c.FindBody(), this)) dist = Math.Min(dist, Vector3.Distance(c.Closest(explosionPosition), explosionPosition));
			if (explosionRadius > 0 && dist > explosionRadius) return;
			Vector3 dir = (center - explosionPosition + Vector3.up * upwardsModifier).normalized;
			if (dir == Vector3.zero) dir = Vector3.up;
			AddForce(dir * (explosionForce * (explosionRadius > 0 ? 1f - dist / explosionRadius : 1f)), mode);
		}
	}

	public static class Physics
	{
		const float DAMPING = 3f;		// per second, so that bodies settle
		const int ITERATIONS = 4;
		static Dictionary<long, Collider[]> s_Pairs = new Dictionary<long, Collider[]>();

		static List<Collider> Colliders() { return Engine.s_Components.OfType<Collider>().Where(c => c.Active).ToList(); }

		static bool InMask(Collider c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			return Colliders().Where(c => InMask(c, layerMask) && (c.Closest(position) - position).sqrMagnitude <= radius * radius).ToArray();
		}

		// the nearest hit; colliders the ray starts inside are not hit
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (Collider c in Colliders())
				if (InMask(c, layerMask) && c.RayHit(ray, out float d) && d <= best) { best = d; hitInfo.m_Collider = c; }
			return hitInfo.m_Collider is not null;
		}

		// how far a must move along n (away from b) to stop overlapping
		static bool Separation(Collider a, Collider b, out Vector3 n, out float depth)
		{
			n = Vector3.zero;
			depth = 0;
			if (a is BoxCollider && b is SphereCollider)
			{
				bool hit = Separation(b, a, out n, out depth);
				n = -n;
				return hit;
			}
			if (a is SphereCollider sa)
			{
				Vector3 ca = sa.C;
				float ra = sa.R;
				if (b is SphereCollider sb)
				{
					Vector3 d = ca - sb.C;
					float dist = d.magnitude;
					depth = ra + sb.R - dist;
					n = dist > 1e-5f ? d / dist : Apart(a, b);
				}
				else
				{
					BoxCollider bb = (BoxCollider)b;
					Vector3 d = ca - bb.Closest(ca);
					float dist = d.magnitude;
					if (dist > 1e-5f) { n = d / dist; depth = ra - dist; }
					else
					{
						Vector3 l = bb.Local(ca), h = bb.Half;
						int axis = 0;
						for (int i = 1; i < 3; i++) if (h[i] - Math.Abs(l[i]) < h[axis] - Math.Abs(l[axis])) axis = i;
						Vector3 u = Vector3.zero;
						if (axis == 0) u.x = l.x < 0 ? -1 : 1; else if (axis == 1) u.y = l.y < 0 ? -1 : 1; else u.z = l.z < 0 ? -1 : 1;
						n = bb.Rot * u;
						depth = h[axis] - Math.Abs(l[axis]) + ra;
					}
				}
				return depth > 0;
			}
			BoxCollider ba = (BoxCollider)a, bx = (BoxCollider)b;
			// Rotated boxes are tested by the world axis-aligned boxes around them, so two turned
			// boxes can overlap here where Unity's oriented boxes would not touch.
			Vector3 diff = ba.C - bx.C, ea = ba.Extents, eb = bx.Extents;
			depth = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float o = ea[i] + eb[i] - Math.Abs(diff[i]);
				if (o <= 0) return false;
				if (o < depth)
				{
					depth = o;
					n = Vector3.zero;
					float s = diff[i] < 0 ? -1 : 1;
					if (i == 0) n.x = s; else if (i == 1) n.y = s; else n.z = s;
				}
			}
			return true;
		}

		// a fixed direction in the screen plane for colliders with the same centre
		static Vector3 Apart(Collider a, Collider b)
		{
			float angle = (a.m_ID * 7 + b.m_ID * 13) * 2.39996f;
			return new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0);
		}

		static void Push(Rigidbody rb, Vector3 n, float distance)
		{
			rb.transform.position = rb.transform.position + n * distance;
			float vn = Vector3.Dot(rb.velocity, n);
			if (vn < 0) rb.velocity = rb.velocity - n * vn;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Engine.s_Components.OfType<Rigidbody>().Where(r => !r.m_Destroyed && r.gameObject.IsLive && r.gameObject.activeInHierarchy).ToList())
			{
				// No gravity acts on bodies and nothing rotates, unlike Unity, where a rigid body
				// falls under gravity by default.
				rb.transform.position = rb.transform.position + rb.velocity * dt;
				rb.velocity = rb.velocity * (1f / (1f + DAMPING * dt));
				if (rb.velocity.sqrMagnitude < 1e-6f) rb.velocity = Vector3.zero;
			}
			List<Collider> all = Colliders();
			foreach (Collider c in all) c.m_Body = c.FindBody();
			List<Collider> solid = all.Where(c => !c.isTrigger).ToList();
			// Solid overlaps only push bodies apart and send no messages, unlike Unity, which
			// sends OnCollisionEnter, OnCollisionStay and OnCollisionExit.
			for (int it = 0; it < ITERATIONS; it++)
				for (int i = 0; i < solid.Count; i++)
					for (int j = i + 1; j < solid.Count; j++)
					{
						Collider a = solid[i], b = solid[j];
						Rigidbody ra = a.m_Body, rb = b.m_Body;
						if (ReferenceEquals(ra, rb) || !Separation(a, b, out Vector3 n, out float depth)) continue;
						if (ra is not null && rb is not null) { Push(ra, n, depth * 0.5f); Push(rb, -n, depth * 0.5f); }
						else if (ra is not null) Push(ra, n, depth);
						else Push(rb, -n, depth);
					}
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Trigger messages go out even when neither collider has a rigid body, unlike
					// Unity, which needs one on at least one of the pair.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (a.gameObject == b.gameObject || (a.m_Body is not null && ReferenceEquals(a.m_Body, b.m_Body))) continue;
					if (!Separation(a, b, out Vector3 n, out float depth)) continue;
					long key = ((long)a.m_ID << 32) | (uint)b.m_ID;
					now[key] = new[] { a, b };
					Send(a, b, s_Pairs.ContainsKey(key) ? "OnTriggerStay" : "OnTriggerEnter");
				}
			foreach (KeyValuePair<long, Collider[]> old in s_Pairs)
				if (!now.ContainsKey(old.Key) && old.Value[0].Active && old.Value[1].Active) Send(old.Value[0], old.Value[1], "OnTriggerExit");
			s_Pairs = now;
		}

		// to each collider's object, and to its rigid body's object when that is another one
		static void Send(Collider a, Collider b, string message)
		{
			foreach (Collider[] p in new[] { new[] { a, b }, new[] { b, a } })
			{
				Engine.SendMessage(p[0].gameObject, message, p[1], true, false);
				Rigidbody body = p[0].m_Body;
				if (body is not null && body.gameObject != p[0].gameObject) Engine.SendMessage(body.gameObject, message, p[1], true, false);
			}
		}

		internal static void ResetState() { s_Pairs.Clear(); }
	}

	public class Camera : Behaviour
	{
		[SerializeField] float m_OrthographicSize = 5f;

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// the enabled camera of an active object tagged "MainCamera"
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.s_Components)
					if (c is Camera cam && !cam.m_Destroyed && cam.enabled && cam.gameObject.IsLive && cam.gameObject.activeInHierarchy && cam.CompareTag("MainCamera")) return cam;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// x, y in pixels from the bottom left; z is the distance in front of the camera
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Always orthographic, unlike Unity, where a perspective camera maps the point through
			// its field of view.
			float x = (position.x / Screen.width * 2f - 1f) * m_OrthographicSize * aspect;
			float y = (position.y / Screen.height * 2f - 1f) * m_OrthographicSize;
			return transform.position + transform.rotation * new Vector3(x, y, position.z);
		}

		// from the camera's plane straight along its view
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
		}
	}
}
