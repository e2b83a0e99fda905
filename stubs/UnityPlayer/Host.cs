// Stands in for the Unity player that runs the game: registers a builder per scene index (the scene files), starts the
// game server stand-in on the game's setting and the Android side, loads scene 0 (LOGO), runs frames at 30 per second of
// game time and takes typed commands, printing what the screen shows. Tests use Start, Run, Server and Activity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
	public const int MAX_SETTLE_FRAMES = 30 * 60;		// a minute of game time

	public static csGameServer Server;
	public static UnityPlayerActivity Activity;
	public static GameObject AppMngPrefab;

	// the game has settled when none of these holds; a scene adds its own once (in this initializer, e.g. a menu still moving)
	public static readonly List<Func<bool>> Busy = new List<Func<bool>> {
		() => csAppMng.m_bIsLoading || csAppMng.m_bIsSceneLoading || Application.isLoadingLevel,
		() => Engine.Objects.Any(go => go.activeInHierarchy && go.GetComponents<iTween>().Any(t => (iTween.LoopType)s_Loop.GetValue(t) == iTween.LoopType.none)),
		Scene_Menu.Busy,
		Scene_Game.Busy,
	};
	static readonly FieldInfo s_Loop = typeof(iTween).GetField("m_Loop", BindingFlags.NonPublic | BindingFlags.Instance);

	// typed commands: the words of the line (at most 3: the last keeps its spaces) -> what to print before the screen.
	public static readonly Dictionary<string, Func<string[], string>> Commands = new Dictionary<string, Func<string[], string>> {
		["click"] = a => Act(a, go => go.SendMessage("OnClick"), a.Length > 2 ? int.Parse(a[2]) : 1),
		["type"] = a => Act(a, go => go.GetComponent<UIInput>().text = a.Length > 2 ? a[2] : ""),
		["touch"] = a => {
			Vector3 p = new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0);
			Input.SetMouse(p, true, false);
			Engine.Frame();
			Input.SetMouse(p, false, true);
			Settle();
			return "";
		},
		["key"] = a => { if (a[1] == "escape") Input.SetKeyDown(KeyCode.Escape); Settle(); return ""; },
		["wait"] = a => { Settle((int)(float.Parse(a[1]) * 30)); return ""; },
		["show"] = a => "",
		["blocks"] = Scene_Game.Blocks,
		["drag"] = Scene_Game.Drag,
		["shake"] = Scene_Game.Shake,
		["seed"] = a => { UnityEngine.Random.seed = int.Parse(a[1]); return ""; },	// the same session plays the same round
		["quit"] = a => { Application.Quit(); return ""; },
	};

	public static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		// Unity has no such setting. It keeps PlayerPrefs in the platform's own store, not in a
		// file beside the program.
		PlayerPrefs.FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		Console.Write(Start());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			Console.Write(Run(line));
		}
		Stop();
	}

	// a fresh start of the app (the scene-0 builder may be given, e.g. a LOGO with another date limit)
	public static string Start(Action logo = null)
	{
		Stop();
		Engine.Reset();
		Reset_Statics();
		Server = new csGameServer();
		Server.Start(((TextAsset)Resources.Load("ServerSetting", typeof(TextAsset))).text.Trim());
		Activity = new UnityPlayerActivity();
		AndroidJavaClass.Register("com.unity3d.player.UnityPlayer", "currentActivity", Activity);
		AppMngPrefab = AppMng.Build_Prefab();

		Application.SetSceneBuilder((int)csAppMng.Scene.LOGO, logo ?? (() => Scene_Logo.Build_Scene(2027, 12, 31)));
		Application.SetSceneBuilder((int)csAppMng.Scene.TITLE, Scene_Title.Build_Scene);
		Application.SetSceneBuilder((int)csAppMng.Scene.EMPTY, Scene_Logo.Build_Empty);
		Application.SetSceneBuilder((int)csAppMng.Scene.OVER_DATE, Scene_OverDate.Build_Scene);
		Application.SetSceneBuilder((int)csAppMng.Scene.MENU, Scene_Menu.Build_Scene);
		Application.SetSceneBuilder((int)csAppMng.Scene.GAME, Scene_Game.Build_Scene);
		Application.SetSceneBuilder((int)csAppMng.Scene.GACHASHOP, Scene_GachaShop.Build_Scene);

		Application.LoadLevel((int)csAppMng.Scene.LOGO);
		Settle();
		return Screen(false);
	}

	public static void Stop()
	{
		if (Server != null) Server.Stop();
		Server = null;
	}

	// the game's static fields as a new process has them (the type initializer is called again through its address:
	// reflection's Invoke would not run it twice)
	static unsafe void Reset_Statics()
	{
		foreach (Type t in typeof(csAppMng).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null) ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
		}
	}

	// runs at least `frames` frames, then on until the game settles (at most MAX_SETTLE_FRAMES more), and one more
	public static void Settle(int frames = 1)
	{
		for (int i = 0; i < frames || (i < frames + MAX_SETTLE_FRAMES && Busy.Any(b => b())); i++) Engine.Frame();
		Engine.Frame();		// an answer handled in the last frame's coroutines shows in the next Update (labels, menus)
	}

	public static string Run(string line)
	{
		string[] a = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return "";
		string usage = "commands: " + string.Join(", ", Commands.Keys) + "\n";
		if (!Commands.TryGetValue(a[0], out Func<string[], string> cmd)) return usage;
		try { return cmd(a) + Screen(a[0] == "show"); }
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { return usage; }	// a mistyped argument
	}

	// NAME or Parent/NAME: the n-th active object of that name
	public static GameObject Find(string path, int n = 1)
	{
		string[] p = path.Split('/');
		return Engine.Objects.Where(go => go.activeInHierarchy && go.name == p[p.Length - 1]
			&& (p.Length == 1 || (go.transform.parent != null && go.transform.parent.name == p[p.Length - 2]))).ElementAtOrDefault(n - 1);
	}

	static string Act(string[] a, Action<GameObject> act, int n = 1)
	{
		GameObject go = Find(a[1], n);
		if (go == null) return "no active object " + a[1] + (n > 1 ? " " + n : "") + "\n";
		act(go);
		Settle();
		return "";
	}

	//-------------------------------------------------------------------------------------------------
	// the screen: scene, loading, popup; with `full` the visible labels and what can be clicked
	//-------------------------------------------------------------------------------------------------
	public static string Screen(bool full)
	{
		StringBuilder sb = new StringBuilder("scene: " + csAppMng.m_Cur_Scene + "\n");
		csPopupMng pm = csPopupMng.m_Inst;
		GameObject[] live = Engine.Objects.Where(go => go.activeInHierarchy).ToArray();
		if (csAppMng.m_bIsLoading) sb.Append("loading: " + Text(csAppMng.m_Inst.m_objLbl_LoadingTxt) + "\n");
		if (csPopupMng.m_bIsShow)
			sb.Append("popup:" + Part(" [", pm.m_objLbl_Title, "]") + Part(" ", pm.m_objLbl_Contents, "") + Part(" (", pm.m_objLbl_Note, ")") + "  buttons: "
				+ string.Join(" ", new[] { pm.m_objBtn_Yes, pm.m_objBtn_No, pm.m_objBtn_Close }.Where(b => b.activeInHierarchy).Select(b => b.name)) + "\n");
		if (full)
		{
			GameObject[] lbl = live.Where(go => go.GetComponent<UILabel>() != null && Text(go).Length > 0 && !Under(go, pm.m_objPopup)).ToArray();
			foreach (GameObject go in lbl) sb.Append("  " + Name(go, lbl) + ": " + Text(go) + "\n");
			string sprites = string.Join(" ", live.Where(go => go.GetComponent<UISprite>() != null).Select(go => go.name + (go.GetComponent<UISprite>().color.a < 1 ? "(dim)" : "")));
			if (sprites.Length > 0) sb.Append("sprites: " + sprites + "\n");
			GameObject[] btn = live.Where(go => go.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)).ToArray();
			if (btn.Length > 0) sb.Append("click: " + string.Join(" ", btn.Select(b => Name(b, btn))) + "\n");
		}
		if (Application.quitRequested) sb.Append("app quit\n");
		foreach (string url in Application.openedURLs) sb.Append("opened URL: " + url + "\n");
		Application.openedURLs.Clear();
		return sb.ToString();
	}

	// Parent/Name where the name alone is not unique among those shown
	static string Name(GameObject go, GameObject[] among)
	{
		return among.Count(o => o.name == go.name) > 1 && go.transform.parent != null ? go.transform.parent.name + "/" + go.name : go.name;
	}

	static bool Under(GameObject go, GameObject root)
	{
		for (Transform t = go.transform; t != null; t = t.parent) if (t.gameObject == root) return true;
		return false;
	}

	static string Part(string before, GameObject go, string after) { return Text(go).Length > 0 ? before + Text(go) + after : ""; }

	static string Text(GameObject go) { return go.GetComponent<UILabel>().text.Replace("\n", " / "); }
}
