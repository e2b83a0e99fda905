// Stands in for the Unity engine: Object, Component, Behaviour, MonoBehaviour, coroutines and the inspector attributes.
using System;
using System.Collections;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute {}
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute {}

	public class Object
	{
		static int s_NextID;
		internal readonly int m_ID = ++s_NextID;		// creation order
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		// Unity: a destroyed object compares equal to null and is false.
		static bool Same(Object a, Object b)
		{
			if (a is null) return b is null || b.m_Destroyed;
			if (b is null) return a.m_Destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator ==(Object a, Object b) { return Same(a, b); }
		public static bool operator !=(Object a, Object b) { return !Same(a, b); }
		public static implicit operator bool(Object o) { return o is not null && !o.m_Destroyed; }
		public override bool Equals(object other) { return (other == null || other is Object) && Same(this, other as Object); }
		public override int GetHashCode() { return m_ID; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DestroyObject(Object obj) { Engine.Destroy(obj); }
		/// <summary>
		/// For an object under a parent this marks its root object, unlike Unity, which only keeps
		/// root objects and warns for any other.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { Engine.GameObjectOf(target).transform.root.gameObject.m_DontDestroy = true; }
		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in Engine.s_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c) && c.gameObject.IsLive && c.gameObject.activeInHierarchy) return c;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour b) Engine.Sync(b);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_OnEnabled, m_Started, m_Pending;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class YieldInstruction {}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator m_Routine;
		internal MonoBehaviour m_Owner;
		internal object m_Wait;
		internal int m_Frame;
		internal bool m_Done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
	}
}
