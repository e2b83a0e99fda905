// Stands in for the Unity engine: GameObject (name, tag, layer, active state, components, lookups by name and tag).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true, m_Prefab, m_DontDestroy;
		readonly Transform m_Transform;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			Engine.Attach(this, m_Transform);
			Engine.s_Objects.Add(this);
		}

		// a scene object: not destroyed and not under an Engine.Prefab asset
		internal bool IsLive { get { return !m_Destroyed && !m_Transform.root.gameObject.m_Prefab; } }

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (m_Transform.m_Parent is null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Engine.SyncTree(m_Transform);
		}

		public void SetActiveRecursively(bool state)
		{
			SetSelf(m_Transform, state);
			Engine.SyncTree(m_Transform);
		}

		static void SetSelf(Transform t, bool state)
		{
			t.gameObject.m_ActiveSelf = state;
			foreach (Transform c in t.m_Children) SetSelf(c, state);
		}

		/// <summary>
		/// A tag that is not defined just gives false here, unlike Unity, which reports an error
		/// for it.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in m_Components) if (c is T t) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		// depth first, self first, only on active objects (Unity 4)
		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeInHierarchy) return null;
			T found = GetComponent<T>();
			if (found is not null) return found;
			foreach (Transform c in m_Transform.m_Children)
			{
				found = c.gameObject.GetComponentInChildren<T>();
				if (found is not null) return found;
			}
			return null;
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, true); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true, true); }

		static GameObject First(System.Predicate<GameObject> match)
		{
			foreach (GameObject go in Engine.s_Objects)
				if (go.IsLive && go.activeInHierarchy && match(go)) return go;
			return null;
		}

		/// <summary>
		/// The name is compared whole, so a path with '/' never matches, unlike Unity's Find, which
		/// follows such a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return First(go => go.name == name); }
		public static GameObject FindWithTag(string tag) { return First(go => go.tag == tag); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.s_Objects)
				if (go.IsLive && go.activeInHierarchy && go.tag == tag) list.Add(go);
			return list.ToArray();
		}
	}
}
