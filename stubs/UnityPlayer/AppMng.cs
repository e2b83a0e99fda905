// Stands in for the game's AppMng prefab (csStartApp.m_AppMng): the managers on one object tagged AppMng, with the
// loading indicator, the popup, the tip and the shop popup they link.
using UnityEngine;

public static class AppMng
{
	public static GameObject Build_Prefab()
	{
		GameObject root = Build.Prefab("AppMng");
		root.tag = "AppMng";
		root.AddComponent<csHanGul>();
		csSoundMng snd = root.AddComponent<csSoundMng>();
		for (int i = 0; i < snd.m_AryAudioClip.Length; i++) snd.m_AryAudioClip[i] = Build.Clip;
		for (int i = 0; i < snd.m_objAryChannel.Length; i++) snd.m_objAryChannel[i] = Build.Obj<AudioSource>("Channel_" + i, root).gameObject;
		csPopupMng popup = root.AddComponent<csPopupMng>();
		root.AddComponent<csKakaoMng>().m_texDefaultProfile = Build.Tex;
		root.AddComponent<csMissionMng>();
		root.AddComponent<csNetMng>();
		root.AddComponent<csDoc>();
		root.AddComponent<csBalance>();
		csShopMng shop = root.AddComponent<csShopMng>();
		root.AddComponent<csGiftMng>();
		csAppMng app = root.AddComponent<csAppMng>();

		app.m_objPanel_Loading = Build.Obj("Panel_Loading", root);
		app.m_objAni_Loading = Build.Obj("Ani_Loading", app.m_objPanel_Loading);
		app.m_objLbl_LoadingTxt = Build.Label("Lbl_LoadingTxt", app.m_objAni_Loading).gameObject;

		popup.m_objPopup = Build.Obj("Popup", root);
		Build.Fill(popup, popup.m_objPopup);
		foreach (csPopupBtnClick.BtnType t in new[] { csPopupBtnClick.BtnType.Yes, csPopupBtnClick.BtnType.No, csPopupBtnClick.BtnType.Close })
			popup.m_objPopup.transform.Find("Btn_" + t).gameObject.AddComponent<csPopupBtnClick>().m_BtnType = t;

		// tip: its close button hides it (csCloseCam)
		app.m_objRoot_Tip = Build.Hide(Build.Obj("Tip", root));
		foreach ((string n, csHanGul.List idx) in new[] { ("Lbl_TipTitle", csHanGul.List.TIP_TITLE_0), ("Lbl_TipContents", csHanGul.List.TIP_CONTENTS_0) })
			Build.Label(n, app.m_objRoot_Tip).gameObject.AddComponent<csUILbl_GetHangulTxt>().m_idxHangulList = idx;
		Build.Obj<csCloseCam>("Btn_CloseTip", app.m_objRoot_Tip).m_objCam_Target = app.m_objRoot_Tip;

		Build_Shop(shop, root);
		return root;
	}

	// the shop popup: a panel per shop (popcorn, gold, ggum) of MAX_LIST items, each with its buy button; a close button
	static void Build_Shop(csShopMng shop, GameObject root)
	{
		shop.m_objPanel_Popup = Build.Obj("Popup_Shop", root);
		GameObject[][] items = { shop.m_objAryPopcornShop_Item, shop.m_objAryGoldShop_Item, shop.m_objAryGgumShop_Item };
		for (int m = 0; m < csShopMng.MAX_MODE; m++)
		{
			GameObject panel = shop.m_objAryPanel_Shop[m] = Build.Obj("Panel_Shop_" + (csShopMng.Mode)m, shop.m_objPanel_Popup);
			for (int i = 0; i < csShopMng.MAX_LIST; i++)
			{
				GameObject item = items[m][i] = Build.Obj("Item_" + i, panel);
				switch ((csShopMng.Mode)m)
				{
				case csShopMng.Mode.Popcorn:	Build.Fill(item.AddComponent<csList_Popcorn_Item>()); Build.Obj<csBtn_Buy_Popcorn>("Btn_Buy", item).m_objListItem = item; break;
				case csShopMng.Mode.Gold:		Build.Fill(item.AddComponent<csList_Gold_Item>()); Build.Obj<csBtn_Buy_Gold>("Btn_Buy", item).m_objListItem = item; break;
				default:						Build.Fill(item.AddComponent<csList_Ggum_Item>()); Build.Obj<csBtn_Buy_Ggum>("Btn_Buy", item).m_objListItem = item; break;
				}
			}
		}
		Build.Obj<csBtn_OpenShop>("Btn_CloseShop", shop.m_objPanel_Popup).m_Mode = csShopMng.Mode.None;
	}
}
