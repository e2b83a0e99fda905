// Stands in for the Unity editor's scene and prefab files: helpers the scene builders use to make objects, components
// and inspector links. How to use them:
//   GameObject go = Build.Obj("Name", parent, "Tag");        // an object (under parent, tagged); parent first, so an
//   T c = Build.Obj<T>("Name", parent);                       // object under a prefab gets no Awake (only its clones do)
//   Build.Obj<csBtn_X>("Btn_X", parent);                      // a button: an object with a script that has OnClick
//   Build.Label("Lbl_X", parent, "text");                     // an NGUI label
//   Build.Fill(c);                                            // a child for every null GameObject field or array slot of c,
//        named after the field without "m_obj" ("m_objLbl_Title" -> "Lbl_Title"; array slots get "_0", "_1", ...), with
//        the widget its name implies: Lbl/Txt -> UILabel, Spr -> UISprite, Tex -> UITexture, Grid -> UIGrid.
//        Set what a script must find (its own components, prefabs, other scripts' objects) by hand BEFORE Fill.
//   Build.Hide(go);                                           // starts inactive, as an object unticked in the editor
//   Build.Prefab("Name") (Engine.Prefab): an asset; its children are assets too; Instantiate makes live clones.
//   Build.Tex / Build.Clip: blank art and an empty sound.
using System.Reflection;
using UnityEngine;

public static class Build
{
	public static Texture2D Tex { get { return new Texture2D(1, 1); } }
	public static AudioClip Clip { get { return new AudioClip(); } }

	public static GameObject Prefab(string name) { return Engine.Prefab(name); }

	public static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		return go;
	}

	public static T Obj<T>(string name, GameObject parent = null, string tag = null) where T : Component
	{
		return Obj(name, parent, tag).AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel lbl = Obj<UILabel>(name, parent);
		lbl.text = text;
		return lbl;
	}

	public static GameObject Hide(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	public static T Fill<T>(T c, GameObject parent = null) where T : Component
	{
		parent = parent ?? c.gameObject;
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			string name = f.Name.StartsWith("m_obj") ? f.Name.Substring(5) : f.Name.TrimStart('m', '_');
			if (f.FieldType == typeof(GameObject) && (GameObject)f.GetValue(c) == null) f.SetValue(c, Widget(name, parent));
			else if (f.FieldType == typeof(GameObject[]))
			{
				GameObject[] ary = (GameObject[])f.GetValue(c);
				for (int i = 0; ary != null && i < ary.Length; i++) if (ary[i] == null) ary[i] = Widget(name + "_" + i, parent);
			}
		}
		return c;
	}

	static GameObject Widget(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		if (name.Contains("Lbl") || name.Contains("Txt")) go.AddComponent<UILabel>();
		else if (name.Contains("Spr")) go.AddComponent<UISprite>();
		else if (name.Contains("Tex")) go.AddComponent<UITexture>();
		else if (name.Contains("Grid")) go.AddComponent<UIGrid>();
		return go;
	}
}
