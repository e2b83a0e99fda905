// Stands in for the game's MENU scene. PLACEHOLDER until the MENU scene is built: only what reaching MENU from TITLE
// needs, and the settings menu's log-out and unregister buttons (tests/Game.Tests StartTests' G26 clicks Btn_LogOut and
// Btn_Unregist: the real MENU keeps those names, or the test opens the settings menu first).
using UnityEngine;

public static class Scene_Menu
{
	public static void Build_Scene()
	{
		GameObject root = Build.Obj("Menu");
		Build.Obj<csBtn_LogOut>("Btn_LogOut", root);
		Build.Obj<csBtn_Unregist>("Btn_Unregist", root);
	}
}
