// Stands in for the Unity engine: Transform (hierarchy, local and world position, rotation and scale).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	/// <summary>
	/// Unlike Unity, TransformPoint, InverseTransformPoint, forward and lossyScale are internal
	/// here, and there is no localRotation or localEulerAngles property.
	/// </summary>
	public class Transform : Component
	{
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent is null ? value : m_Parent.rotation.Inverse() * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		internal Vector3 forward { get { return rotation * Vector3.forward; } }
		internal Vector3 lossyScale { get { return m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

		internal Vector3 TransformPoint(Vector3 p)
		{
			p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return m_Parent is null ? p : m_Parent.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_Parent is not null) p = m_Parent.InverseTransformPoint(p);
			return Div(m_LocalRotation.Inverse() * (p - m_LocalPosition), m_LocalScale);
		}

		static Vector3 Div(Vector3 a, Vector3 s)
		{
			return new Vector3(s.x != 0 ? a.x / s.x : a.x, s.y != 0 ? a.y / s.y : a.y, s.z != 0 ? a.z / s.z : a.z);
		}

		// Unity 4: setting the parent keeps the world position, rotation and scale
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (ReferenceEquals(value, m_Parent)) return;
				for (Transform t = value; t is not null; t = t.m_Parent) if (t == this) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if (m_Parent is not null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value is not null) value.m_Children.Add(this);
				position = pos;
				rotation = rot;
				m_LocalScale = value is null ? scale : Div(scale, value.lossyScale);
				Engine.SyncTree(this);
			}
		}

		public Transform root { get { return m_Parent is null ? this : m_Parent.root; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }

		// a path of child names such as "Anchor/Panel"; inactive children too
		public Transform Find(string name)
		{
			Transform cur = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in cur.m_Children) if (c.gameObject.name == part) { next = c; break; }
				if (next is null) return null;
				cur = next;
			}
			return cur;
		}

		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}
}
