// Stands in for the Unity engine: PlayerPrefs, Resources and TextAsset, AudioSource, textures, and the Android Java bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	// kept in a JSON file, written on Save and on every Set
	public static class PlayerPrefs
	{
		public static string FilePath = "PlayerPrefs.json";
		static Dictionary<string, int> s_Values;
		static string s_LoadedFrom;

		static Dictionary<string, int> Values
		{
			get
			{
				if (s_Values == null || s_LoadedFrom != FilePath)
				{
					s_LoadedFrom = FilePath;
					s_Values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
				}
				return s_Values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		/// <summary>
		/// Each Set writes the whole file at once in this stub, unlike Unity, which keeps changes
		/// in memory until Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
	}

	public class TextAsset : Object
	{
		internal string m_Text;
		public string text { get { return m_Text; } }
	}

	public static class Resources
	{
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		// Folder/path.txt or .json as a TextAsset
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Any type other than TextAsset gives null in this stub, unlike Unity, which also
			// loads textures, audio clips, prefabs and other assets.
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			foreach (string ext in new[] { ".txt", ".json" })
			{
				string file = Path.Combine(Folder, path + ext);
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), m_Text = File.ReadAllText(file) };
			}
			return null;
		}

		/// <summary>
		/// Reports done at once, unlike Unity, whose unload finishes asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }
	}

	public class AudioClip : Object {}

	// keeps its state; no sound is played
	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_Loop;
		bool m_Playing;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = m_Clip is not null; }
		public void Stop() { m_Playing = false; }
	}

	public class Texture : Object {}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) {}
	}

	// hands Call to the object the host registered for a Java class's static field
	public class AndroidJavaObject
	{
		readonly object m_Target;

		internal AndroidJavaObject(object target) { m_Target = target; }

		public void Call(string methodName, params object[] args)
		{
			MethodInfo m = m_Target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.First(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			m.Invoke(m_Target, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static readonly Dictionary<string, object> s_Statics = new Dictionary<string, object>();
		static readonly List<string[]> s_Messages = new List<string[]>();
		readonly string m_ClassName;

		public AndroidJavaClass(string className) : base(null) { m_ClassName = className; }

		public T GetStatic<T>(string fieldName)
		{
			object value = s_Statics[m_ClassName + "." + fieldName];
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value;
		}

		public static void Register(string className, string staticField, object value) { s_Statics[className + "." + staticField] = value; }

		// as Java's UnityPlayer.UnitySendMessage: delivered at the start of the next frame
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			lock (s_Messages) s_Messages.Add(new[] { objectName, methodName, message });
		}

		internal static void Deliver()
		{
			string[][] list;
			lock (s_Messages) { list = s_Messages.ToArray(); s_Messages.Clear(); }
			foreach (string[] m in list)
			{
				GameObject go = GameObject.Find(m[0]);
				if (go is null) Debug.LogError("UnitySendMessage: no active object " + m[0]);
				else go.SendMessage(m[1], m[2]);
			}
		}

		internal static void ResetState() { lock (s_Messages) s_Messages.Clear(); }
	}
}
