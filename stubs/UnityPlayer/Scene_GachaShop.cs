// Stands in for the game's GACHASHOP scene: csGachaShopMng with the machine (its walls, the forcer csForcer, the cracks),
// the gacha balls (tag GachaBall) inside it, the prize balls and prizes shown after the boom, the pay buttons (gold,
// coupon) with their prices, the currencies, the Retry button (the shop again) and the exit button (to MENU).
using UnityEngine;

public static class Scene_GachaShop
{
	public static void Build_Scene()
	{
		Build.Obj<csStartApp>("StartApp").m_AppMng = Host.AppMngPrefab;
		Build.Obj<csShake>("Shake").SCENE_IDX = csShake.SCENE_IDX_GACHASHOP;
		csGachaShopMng mng = Build.Obj<csGachaShopMng>("GachaShopMng");

		// the machine: a bowl of walls that jumps while shaken, with the forcer at its bottom
		mng.m_objMachine = Build.Obj("Machine");
		mng.m_objMachine.transform.position = new Vector3(0, 0, 26);
		Build.Obj<tk2dSprite>("Spr_Machine", mng.m_objMachine);
		foreach ((float x, float y, float w, float h) in new[] { (-1.85f, 0.5f, 0.5f, 4.5f), (1.85f, 0.5f, 0.5f, 4.5f), (0f, -1.85f, 4.2f, 0.5f), (0f, 2.85f, 4.2f, 0.5f) })
		{
			BoxCollider box = Build.Obj<BoxCollider>("Col", mng.m_objMachine);
			box.transform.localPosition = new Vector3(x, y, 0);
			box.size = new Vector3(w, h, 4);
		}
		mng.m_objForcer = Build.Hide(Build.Obj<csForcer>("Forcer", mng.m_objMachine).gameObject);
		mng.m_objForcer.transform.localPosition = new Vector3(0, -1.4f, 0);
		BoxCollider force = mng.m_objForcer.AddComponent<BoxCollider>();
		force.isTrigger = true;
		force.size = new Vector3(3.2f, 0.4f, 4);
		mng.m_objBroken = Build.Hide(Build.Obj("Broken", mng.m_objMachine));
		for (int i = 0; i < mng.m_sprAryBroken.Length; i++) mng.m_sprAryBroken[i] = Build.Hide(Build.Obj<UISprite>("Spr_Broken_" + i, mng.m_objBroken).gameObject);
		mng.m_sprShadow = Build.Obj<tk2dSprite>("Spr_Shadow").gameObject;

		// the balls, a grid of them in the bowl
		mng.m_objBall = Build.Obj("Balls");
		for (int i = 0; i < mng.m_objAryGachaBall.Length; i++)
		{
			GameObject ball = mng.m_objAryGachaBall[i] = Build.Obj("GachaBall_" + i, mng.m_objBall, csCommon.TAG_GACHABALL);
			ball.transform.position = new Vector3(-1.2f + 0.6f * (i % 5), -1.2f + 0.6f * (i / 5), 26);
			ball.AddComponent<Rigidbody>();
			ball.AddComponent<csGachaBall>();
			Build.Obj<SphereCollider>("Col", ball).radius = 0.28f;
		}

		// what the boom shows: the prize's ball, then the prize (indexed as csGachaShopMng.GachBallIndex), and its message
		mng.m_objGettingBall = Build.Hide(Build.Obj("GettingBall"));
		mng.m_objGettingItem = Build.Hide(Build.Obj("GettingItem"));
		for (int i = 0; i < mng.m_objAryGettingBall.Length; i++)
		{
			string prize = ((csCommon.ItemCode)(i < 15 ? 1001 + 1000 * (i / 5) + i % 5 : i - 14)).ToString();
			mng.m_objAryGettingBall[i] = Build.Obj<UISprite>("Spr_Ball_" + prize, mng.m_objGettingBall).gameObject;
			mng.m_objAryGettingItem[i] = Build.Obj<UISprite>("Spr_Prize_" + prize, mng.m_objGettingItem).gameObject;
		}
		mng.m_lblGettingItemMsg = Build.Hide(Build.Label("Lbl_GettingItemMsg", null).gameObject);
		mng.m_objOpenBall = Build.Hide(Build.Obj("OpenBall"));
		mng.m_objEft_Bling = Build.Hide(Build.Obj("Eft_Bling"));
		mng.m_objPinLight = Build.Hide(Build.Obj("PinLight"));
		mng.m_pfEft_CharMagic = Scene_Game.Eft("Eft_CharMagic", 1.5f);
		mng.m_pfEft_FireWork = Scene_Game.Eft("Eft_FireWork", 1f);
		mng.m_pfEft_BreakBoom = Scene_Game.Eft("Eft_BreakBoom", 1f);
		mng.m_pfEft_MiniBoom = Scene_Game.Eft("Eft_MiniBoom", 1f);
		mng.m_pfEft_Foot = Scene_Game.Eft("Eft_Foot", 0.5f);

		// the buttons: pay with gold or a coupon; after the prize, Retry; always, the way back to MENU; the currencies
		GameObject ui = Build.Obj("UI");
		mng.m_uiBtns = Build.Obj("UIBtns", ui);
		foreach (csCommon.ItemCode pay in new[] { csCommon.ItemCode.GOLD, csCommon.ItemCode.COUPON })
		{
			Build.Obj<csBtnStart>("Btn_Gacha_" + pay, mng.m_uiBtns).m_PriceItemCode = pay;
			Build.Label("Lbl_Price_" + pay, mng.m_uiBtns).gameObject.AddComponent<csUILabel_GachaPrice>().m_bIsPrice_Gold = pay == csCommon.ItemCode.GOLD;
			Build.Label("Lbl_My_" + pay, ui).gameObject.AddComponent<csUILbl_Num>().m_ItemCode = pay;
		}
		mng.m_btnRetry = Build.Hide(Scene_Game.Wired("Btn_Retry", ui, () => csAppMng.m_Inst.Change_Scene(csAppMng.Scene.GACHASHOP, true, true)));
		Scene_Game.Wired("Btn_Exit", ui, () => csAppMng.m_Inst.Change_Scene(csAppMng.Scene.MENU, true, true));
	}
}
