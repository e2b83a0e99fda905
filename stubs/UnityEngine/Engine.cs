// Stands in for the Unity engine: the frame loop the host drives, message methods by name, coroutines, Instantiate
// and Destroy, scene loads, Time, Input, Screen and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FRAME_TIME = 1f / 30f;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Component> s_Components = new List<Component>();
		static readonly List<Object> s_ToDestroy = new List<Object>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<MonoBehaviour> s_Pending;		// not null while a scene builder runs
		static int s_Frame;

		public static IEnumerable<GameObject> Objects { get { return s_Objects.Where(go => go.IsLive).ToList(); } }

		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.m_Prefab = true;
			return go;
		}

		public static void Frame()
		{
			s_Frame++;
			// Each frame advances a fixed 1/30 s times timeScale, unlike Unity, whose deltaTime is
			// the measured length of the last frame.
			Time.s_DeltaTime = FRAME_TIME * Time.timeScale;
			AndroidJavaClass.Deliver();
			Application.RunLoads();
			foreach (MonoBehaviour b in Behaviours()) if (Running(b)) Start(b);
			if (Time.timeScale > 0)
			{
				// FixedUpdate and the physics step run once per frame with that frame's deltaTime,
				// and not at all at timeScale 0. Unity runs them on its own fixed timestep, zero
				// or more times per frame.
				Call("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Call("Update");
			RunCoroutines();
			Call("LateUpdate");
			while (s_ToDestroy.Count > 0)
			{
				Object[] list = s_ToDestroy.ToArray();
				s_ToDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			Input.EndFrame();
		}

		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) if (go.transform.m_Parent is null) DestroyNow(go);
			s_Objects.Clear();
			s_Components.Clear();
			s_ToDestroy.Clear();
			s_Coroutines.Clear();
			s_Pending = null;
			Application.ResetState();
			AndroidJavaClass.ResetState();
			Input.ResetState();
			Physics.ResetState();
			Time.timeScale = 1f;
			Time.s_DeltaTime = FRAME_TIME;
		}

		//-------------------------------------------------------------------------------------------------
		// message methods
		//-------------------------------------------------------------------------------------------------
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MonoBehaviour[] Behaviours() { return s_Components.OfType<MonoBehaviour>().ToArray(); }

		static bool Running(MonoBehaviour b) { return !b.m_Destroyed && b.m_OnEnabled; }

		static void Start(MonoBehaviour b)
		{
			if (b.m_Started) return;
			b.m_Started = true;
			Invoke(b, "Start", null, false);
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!Running(b)) continue;
				Start(b);
				if (Running(b)) Invoke(b, message, null, false);
			}
		}

		// the methods of that name declared by the behaviour's class or its bases (private ones too)
		static MethodInfo[] Methods(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
			return s_Methods[(type, name)] = list.ToArray();
		}

		// calls the method by name, as Unity does; an exception is logged and the frame goes on
		internal static bool Invoke(MonoBehaviour b, string name, object arg, bool hasArg)
		{
			MethodInfo[] ms = Methods(b.GetType(), name);
			MethodInfo m = null;
			if (hasArg) m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (arg == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
			if (m == null) m = ms.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator e) StartCoroutine(b, e);
			}
			catch (TargetInvocationException ex) { Debug.LogError(b.GetType().Name + "." + name + ": " + ex.InnerException); }
			return true;
		}

		// SendMessage and the physics messages: every behaviour of an active object, enabled or not
		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg, bool requireReceiver)
		{
			if (!go.IsLive || !go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour b && !b.m_Destroyed) received |= Invoke(b, name, arg, hasArg);
			if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		//-------------------------------------------------------------------------------------------------
		// life cycle
		//-------------------------------------------------------------------------------------------------
		internal static Component Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			go.m_Components.Add(c);
			s_Components.Add(c);
			return c;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = Attach(go, (Component)Activator.CreateInstance(type, true));
			if (c is MonoBehaviour b) Adopt(new List<MonoBehaviour> { b });
			return c;
		}

		// new behaviours (in creation order): Awake/OnEnable now, or after the scene builder returns
		static void Adopt(List<MonoBehaviour> made)
		{
			if (s_Pending != null)
			{
				foreach (MonoBehaviour b in made) b.m_Pending = true;
				s_Pending.AddRange(made);
			}
			else foreach (MonoBehaviour b in made) Sync(b);
		}

		// brings the behaviour's Awake/OnEnable/OnDisable state in line with its object and enabled flag
		internal static void Sync(MonoBehaviour b)
		{
			if (b.m_Destroyed || b.m_Pending) return;
			GameObject go = b.gameObject;
			bool active = go.IsLive && go.activeInHierarchy;
			if (active && !b.m_Awoken)
			{
				b.m_Awoken = true;
				Invoke(b, "Awake", null, false);
				active = !b.m_Destroyed && go.IsLive && go.activeInHierarchy;
			}
			bool on = active && b.enabled && b.m_Awoken;
			if (on && !b.m_OnEnabled)
			{
				b.m_OnEnabled = true;
				Invoke(b, "OnEnable", null, false);
			}
			else if (!on && b.m_OnEnabled)
			{
				b.m_OnEnabled = false;
				Invoke(b, "OnDisable", null, false);
			}
			if (!active) StopCoroutines(b);
		}

		internal static void SyncTree(Transform t)
		{
			foreach (Component c in t.gameObject.m_Components.ToArray()) if (c is MonoBehaviour b) Sync(b);
			foreach (Transform child in t.m_Children.ToArray()) SyncTree(child);
		}

		internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		internal static void Destroy(Object o)
		{
			if (o is GameObject || o is Component) s_ToDestroy.Add(o);
			else if (o is not null) o.m_Destroyed = true;
		}

		static void Collect(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform c in t.m_Children) Collect(c, list);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.m_Destroyed) return;
			List<GameObject> tree = new List<GameObject>();
			List<Component> comps = new List<Component>();
			if (o is GameObject go) Collect(go.transform, tree);
			else comps.Add((Component)o);
			foreach (GameObject g in tree) comps.AddRange(g.m_Components);
			foreach (Component c in comps)
				if (c is MonoBehaviour b && b.m_OnEnabled) { b.m_OnEnabled = false; Invoke(b, "OnDisable", null, false); }
			foreach (Component c in comps)
				if (c is MonoBehaviour b && b.m_Awoken) Invoke(b, "OnDestroy", null, false);
			foreach (Component c in comps)
			{
				c.m_Destroyed = true;
				if (c is MonoBehaviour b) StopCoroutines(b);
			}
			foreach (GameObject g in tree) g.m_Destroyed = true;
			if (o is GameObject root)
			{
				Transform p = root.transform.m_Parent;
				if (p is not null) p.m_Children.Remove(root.transform);
				s_Objects.RemoveAll(g => g.m_Destroyed);
			}
			else ((Component)o).gameObject.m_Components.Remove((Component)o);
			s_Components.RemoveAll(c => c.m_Destroyed);
		}

		//-------------------------------------------------------------------------------------------------
		// Instantiate: a deep copy, as Unity serialises (public and [SerializeField] fields), references remapped
		//-------------------------------------------------------------------------------------------------
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<MonoBehaviour> made = new List<MonoBehaviour>();
			GameObject src = GameObjectOf(original);
			GameObject dst = Clone(src, null, map, made);
			dst.name = src.name + "(Clone)";
			dst.transform.m_LocalPosition = position;
			dst.transform.m_LocalRotation = rotation;
			foreach (KeyValuePair<object, object> kv in map)
				if (kv.Key is Component c && !(c is Transform))
					foreach (FieldInfo f in SerialFields(c.GetType())) f.SetValue(kv.Value, Copy(f.GetValue(c), map));
			Adopt(made);
			return (Object)map[original];
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<object, object> map, List<MonoBehaviour> made)
		{
			GameObject dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			dst.m_ActiveSelf = src.m_ActiveSelf;
			Transform st = src.transform, dt = dst.transform;
			map[src] = dst;
			map[st] = dt;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			if (parent is not null) { dt.m_Parent = parent; parent.m_Children.Add(dt); }
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component n = Attach(dst, (Component)Activator.CreateInstance(c.GetType(), true));
				map[c] = n;
				if (n is MonoBehaviour b) made.Add(b);
			}
			foreach (Transform child in st.m_Children) Clone(child.gameObject, dt, map, made);
			return dst;
		}

		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] SerialFields(Type type)
		{
			if (s_Fields.TryGetValue(type, out FieldInfo[] found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && Serial(f.FieldType))
						list.Add(f);
			return s_Fields[type] = list.ToArray();
		}

		// the field types Unity serialises
		static bool Serial(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serial(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serial(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || SerialClass(t);
		}

		static bool SerialClass(Type t)
		{
			return t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
		}

		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map), i);
				return r;
			}
			if (v is IList l && t.IsGenericType)
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object x in l) r.Add(Copy(x, map));
				return r;
			}
			if (!SerialClass(t)) return v;
			object n = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in SerialFields(t)) f.SetValue(n, Copy(f.GetValue(v), map));
			return n;
		}

		//-------------------------------------------------------------------------------------------------
		// scene loads (Application)
		//-------------------------------------------------------------------------------------------------
		internal static void Load(Action builder)
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (go.transform.m_Parent is null && go.IsLive && !go.m_DontDestroy) DestroyNow(go);
			List<MonoBehaviour> made = s_Pending = new List<MonoBehaviour>();
			try { builder(); }
			finally
			{
				s_Pending = null;
				foreach (MonoBehaviour b in made) b.m_Pending = false;
				foreach (MonoBehaviour b in made) Sync(b);
			}
		}

		//-------------------------------------------------------------------------------------------------
		// coroutines
		//-------------------------------------------------------------------------------------------------
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			if (!b.gameObject.IsLive || !b.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Routine = routine, m_Owner = b };
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.m_Frame = s_Frame;
			co.m_Wait = null;
			bool more = false;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception ex) { Debug.LogError(co.m_Owner.GetType().Name + " coroutine: " + ex); }
			if (more) co.m_Wait = co.m_Routine.Current;
			else co.m_Done = true;
		}

		static void StopCoroutines(MonoBehaviour b)
		{
			foreach (Coroutine co in s_Coroutines) if (ReferenceEquals(co.m_Owner, b)) co.m_Done = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				// Only WWW, AsyncOperation and Coroutine yields are waited on. Any other yielded
				// value, a WaitForSeconds included, resumes on the next frame, unlike Unity, which
				// waits out the given time.
				if (co.m_Done || co.m_Frame == s_Frame) continue;
				if (co.m_Wait is WWW www) www.Wait();
				else if (co.m_Wait is AsyncOperation op && !op.isDone) continue;
				else if (co.m_Wait is Coroutine c && !c.m_Done) continue;
				Step(co);
			}
			s_Coroutines.RemoveAll(co => co.m_Done);
		}
	}

	public static class Time
	{
		internal static float s_DeltaTime = Engine.FRAME_TIME;
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Application
	{
		static readonly Dictionary<int, Action> s_Builders = new Dictionary<int, Action>();
		static readonly Queue<KeyValuePair<int, AsyncOperation>> s_Loads = new Queue<KeyValuePair<int, AsyncOperation>>();

		public static bool quitRequested;
		public static List<string> openedURLs = new List<string>();

		public static void SetSceneBuilder(int index, Action builder) { s_Builders[index] = builder; }

		public static bool isLoadingLevel { get { return s_Loads.Count > 0; } }

		public static void LoadLevel(int index) { LoadLevelAsync(index); }

		/// <summary>
		/// The whole load runs in one go at the start of the next Frame, unlike Unity, whose
		/// asynchronous load proceeds in the background and can take several frames.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			s_Loads.Enqueue(new KeyValuePair<int, AsyncOperation>(index, op));
			return op;
		}

		/// <summary>
		/// Only sets a flag the host can read, unlike Unity, which quits the application.
		/// </summary>
		public static void Quit() { quitRequested = true; }
		/// <summary>
		/// Only records the URL, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); }

		internal static void RunLoads()
		{
			while (s_Loads.Count > 0)
			{
				KeyValuePair<int, AsyncOperation> load = s_Loads.Peek();
				if (s_Builders.TryGetValue(load.Key, out Action builder)) Engine.Load(builder);
				else Debug.LogError("Level " + load.Key + " couldn't be loaded: no scene builder");
				s_Loads.Dequeue();
				load.Value.m_Done = true;
			}
		}

		internal static void ResetState()
		{
			s_Loads.Clear();
			quitRequested = false;
			openedURLs.Clear();
		}
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		static Vector3 s_Mouse, s_Acceleration;
		static bool s_Down, s_Up;
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return s_Mouse; } }
		public static Vector3 acceleration { get { return s_Acceleration; } }
		/// <summary>
		/// Only button 0 is ever reported, so other buttons always give false, unlike Unity, which
		/// reports the right and middle buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }

		public static void SetMouse(Vector3 position, bool down, bool up)
		{
			s_Mouse = position;
			s_Down |= down;
			s_Up |= up;
		}
		public static void SetKeyDown(KeyCode key) { s_Keys.Add(key); }
		public static void SetAcceleration(Vector3 value) { s_Acceleration = value; }

		internal static void EndFrame()
		{
			s_Down = s_Up = false;
			s_Keys.Clear();
		}

		internal static void ResetState()
		{
			EndFrame();
			s_Mouse = s_Acceleration = Vector3.zero;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// The size starts at a fixed 720 by 1280 and changes only through SetResolution, unlike
		/// Unity, which reports the real screen.
		/// </summary>
		public static int width { get; private set; } = 720;
		public static int height { get; private set; } = 1280;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		/// <summary>
		/// The fullscreen argument is ignored here.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		/// <summary>
		/// LogError is internal here, so game code can't call it as it can Unity's public
		/// Debug.LogError.
		/// </summary>
		internal static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
