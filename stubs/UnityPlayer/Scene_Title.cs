// Stands in for the game's TITLE scene: csTitle, the terms button and panel with its check box, the Kakao and guest
// log-in buttons and the close-all button.
using UnityEngine;

public static class Scene_Title
{
	public static void Build_Scene()
	{
		GameObject root = Build.Obj<csTitle>("Title").gameObject;
		Build.Obj<UISprite>("Spr_Title", root);

		GameObject panel = Build.Obj("Panel_Agreement", root);
		Build.Label("Lbl_Agreement", panel, "이용약관");
		csBtn_Agree open = Build.Obj<csBtn_Agree>("Btn_Agreement", root);
		open.m_objPanel_Agreement = panel;
		open.m_bIsShow = true;
		Build.Obj<csBtn_Agree>("Btn_CloseAgreement", panel).m_objPanel_Agreement = panel;
		GameObject check = Build.Obj("Chk_Agree", panel);
		check.AddComponent<UISprite>();
		Build.Fill(check.AddComponent<csCheckBox_Agree>());
		Build.Hide(panel);

		Build.Obj<csBtn_LogIn>("Btn_KakaoLogin", root).m_bIsKakaoLogIn = true;
		Build.Obj<csBtn_LogIn>("Btn_GuestLogin", root).m_bIsKakaoLogIn = false;
		Build.Obj<csBtn_Close>("Btn_CloseAll", root);
	}
}
