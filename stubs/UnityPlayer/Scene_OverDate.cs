// Stands in for the game's OVER_DATE scene: the notice that the build's date limit has passed; a tap quits (csClickAppQuit).
using UnityEngine;

public static class Scene_OverDate
{
	public static void Build_Scene()
	{
		GameObject root = Build.Obj<csClickAppQuit>("OverDate").gameObject;
		Build.Label("Lbl_OverDate", root, "사용 기간이 끝났습니다. (touch: quit)");
	}
}
