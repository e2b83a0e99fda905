// Stands in for the game's LOGO scene (csStartApp, which makes the AppMng, and csDevLimitDate, the release date limit)
// and its EMPTY scene (nothing; shown between two scenes).
using UnityEngine;

public static class Scene_Logo
{
	// the build's release date limit is a parameter of the scene, as it was an inspector value of it
	public static void Build_Scene(int year, int month, int day)
	{
		GameObject logo = Build.Obj("Logo");
		logo.AddComponent<csStartApp>().m_AppMng = Host.AppMngPrefab;
		csDevLimitDate limit = logo.AddComponent<csDevLimitDate>();
		limit.m_bIsLimitDate = true;
		limit.m_nAryLimitDate = new[] { year, month, day };
		Build.Obj<UISprite>("Spr_Logo", logo);
	}

	public static void Build_Empty() {}
}
