// Stands in for the game's MENU scene: csMenuMng (tag MenuMng) with a camera per menu (Cam_X/Anchor/Panel and the
// menu's script), the bar over them (menu buttons, start, currencies and shops, free trial, coupon, tips), the coupon
// popup, the scroll lists with their trigger areas (Area_ScrollView_* tags) and the list-item prefabs they instantiate.
using System.Linq;
using System.Reflection;
using UnityEngine;
using MENU = csMenuMng.MENU;

public static class Scene_Menu
{
	static readonly string[] RANK_TABS = { "SendGgum", "SendPopcorn", "PesterGgum" };

	public static void Build_Scene()
	{
		csMenuMng mng = Build.Obj<csMenuMng>("Menu", null, "MenuMng");
		GameObject root = mng.gameObject;
		mng.m_objCam_Main = Build.Hide(Build.Obj("Cam_Main", root));
		mng.m_objCam_Helper = Build.Obj("Cam_Helper", root);
		Build_Bar(mng, mng.m_objCam_Basic = Build.Hide(Build.Obj("Cam_Basic", root)));

		csCouponPopup coupon = Build.Obj<csCouponPopup>("Coupon", root);
		coupon.m_objRoot = Build.Hide(Build.Obj("Popup_Coupon", coupon.gameObject));
		UIInput input = Build.Obj<UIInput>("Input_Coupon", coupon.m_objRoot);
		input.label = Build.Label("Lbl_CouponNumber", input.gameObject, "쿠폰 번호");
		coupon.m_objInput = input.gameObject;
		foreach (csBtn_Popup_Coupon.BtnType t in new[] { csBtn_Popup_Coupon.BtnType.Yes, csBtn_Popup_Coupon.BtnType.No, csBtn_Popup_Coupon.BtnType.Close })
			Build.Obj<csBtn_Popup_Coupon>("Btn_Coupon" + t, coupon.m_objRoot).m_BtnType = t;

		// ranking: tabs (send ggum, send popcorn, pester), the weekly list and its time left
		GameObject p = Cam(mng, MENU.RANKING);
		mng.m_objGrid_List_Rank = Grid<csList_Rank>(p, "Rank", "Area_ScrollView_Rank", Rank_Item());
		csMenu_Ranking ranking = p.AddComponent<csMenu_Ranking>();		// after its list: OnEnable resets the list's buttons
		ranking.m_objPanel_Tab = Build.Obj("Panel_Tab", p);
		for (int i = 0; i < csMenu_Ranking.MAX_TAB; i++)
		{
			csBtn_RankingTab tab = Build.Obj<csBtn_RankingTab>("Tab_" + RANK_TABS[i], ranking.m_objPanel_Tab);
			tab.m_objPanel = p;
			tab.m_IdxTargetTab = i;
			ranking.m_objAryTabDisable[i] = tab.gameObject;
			ranking.m_objAryTabEnable[i] = Build.Obj<UISprite>("Spr_Tab_" + RANK_TABS[i], ranking.m_objPanel_Tab).gameObject;
		}
		Build.Label("Lbl_RemainTimeWeeklyRank", p).gameObject.AddComponent<csLbl_RemainTimeWeeklyRank>();

		Build_MyItem(Cam(mng, MENU.MY_ITEM).AddComponent<csMenu_MyItem>());
		Build_PetShop(Cam(mng, MENU.PET_SHOP).AddComponent<csMenu_PetShop>());
		Build.Fill(Cam(mng, MENU.MY_INFO).AddComponent<csMenu_MyInfo>());

		// missions: a tab per category; the selected tab holds its list (made before csMenu_Mission, whose Awake hides it)
		p = Cam(mng, MENU.MISSION);
		GameObject pfMission = Mission_Item();
		string[] cats = { "Event", "Weekly", "Daily", "Basic" };
		GameObject[] tabs = new GameObject[cats.Length], tabsOn = new GameObject[cats.Length], marks = new GameObject[cats.Length];
		for (int i = 0; i < cats.Length; i++)
		{
			csBtn_MissionTab tab = Build.Obj<csBtn_MissionTab>("Tab_" + cats[i], p);
			tab.m_objPanel = p;
			tab.m_TargetCategoryTab = (csMissionMng.Category)i;
			tabs[i] = tab.gameObject;
			marks[i] = Build.Obj<UISprite>("Spr_Completed_" + cats[i], p).gameObject;		// beside its tab: Reset_Tab shows a tab with all under it
			tabsOn[i] = Build.Obj<UISprite>("Spr_Tab_" + cats[i], p).gameObject;
			tab.m_objList_Mission = mng.m_objAryGrid_List_Mission[i] = Grid<csList_Mission>(tabsOn[i], "Mission_" + cats[i], null, pfMission);
			tab.m_objList_Mission.GetComponent<csList_Mission>().m_TargetCategory = (csMissionMng.Category)i;
			Area(p, "Area_ScrollView_Mission_" + cats[i]);
		}
		csMenu_Mission mission = p.AddComponent<csMenu_Mission>();
		mission.m_objAryTabDisable = tabs;
		mission.m_objAryTabEnable = tabsOn;
		mission.m_objAryMarkCompeleted = marks;

		// invite: the friends who don't play, the invite count and the reward tiers
		p = Cam(mng, MENU.INVITE);
		mng.m_objGrid_List_Invite = Grid<csList_Invite>(p, "Invite", "Area_ScrollView_Invite", Invite_Item());
		csMenu_Invite invite = p.AddComponent<csMenu_Invite>();
		for (int i = 0; i < invite.m_objArySlot.Length; i++)
		{
			csSlot_InviteReward slot = Build.Obj<csSlot_InviteReward>("Slot_" + i, p);
			slot.m_nIdxSlot = i;
			slot.m_objFinished = Build.Obj<UISprite>("Spr_Finished", slot.gameObject).gameObject;
			invite.m_objArySlot[i] = Build.Fill(slot).gameObject;
		}
		Build.Fill(invite);

		// mailbox
		p = Cam(mng, MENU.GIFT);
		mng.m_objGrid_List_Gift = Grid<csList_Gift>(p, "Gift", "Area_ScrollView_Gift", Gift_Item());
		mng.m_objGrid_List_Gift.GetComponent<csList_Gift>().m_objBtm_Recv_All = Build.Obj<csBtn_Recv_All_Gift>("Btn_RecvAll", p).gameObject;

		// settings: on/off of each setting (messages in their panel), account and web page
		p = Cam(mng, MENU.SETTING);
		csMenu_Setting setting = p.AddComponent<csMenu_Setting>();
		setting.m_objPanel_Msg = Build.Obj("Panel_Msg", p);
		for (int i = 0; i < (int)csAppMng.Setting.MAX; i++)
			foreach (bool on in new[] { true, false })
			{
				csBtn_Setting btn = Build.Obj<csBtn_Setting>("Btn_" + (csAppMng.Setting)i + (on ? "_On" : "_Off"), i == (int)csAppMng.Setting.MSG ? setting.m_objPanel_Msg : p);
				btn.m_SettingIndex = (csAppMng.Setting)i;
				btn.m_bIsOn = on;
				(on ? setting.m_objAryBtn_On : setting.m_objAryBtn_Off)[i] = btn.gameObject;
			}
		Build.Fill(setting);
		Build.Obj<csBtn_LogOut>("Btn_LogOut", p);
		Build.Obj<csBtn_Unregist>("Btn_Unregist", p);
		Build.Obj<csBtn_OpenWeb>("Btn_OpenWeb", p).m_strURL = "http://www.kakao.com/";
	}

	// the bar over every menu: menu buttons (the lower ones move away outside ranking, my items and pet shop), start,
	// currencies with their shops, ggum icons and regeneration time, free trial, coupon and tip buttons
	static void Build_Bar(csMenuMng mng, GameObject bar)
	{
		mng.m_objPanel_MainBtns = Build.Obj("Panel_MainBtns", bar);
		foreach (MENU m in new[] { MENU.RANKING, MENU.MY_ITEM, MENU.PET_SHOP, MENU.MY_INFO, MENU.MISSION, MENU.INVITE, MENU.GIFT, MENU.SETTING })
			Build.Obj<csOnClick_Change_Menu>("Btn_Menu_" + m, m <= MENU.PET_SHOP ? mng.m_objPanel_MainBtns : bar).m_TargetMenu = m;
		Build.Obj<csBtn_Start>("Btn_Start", mng.m_objPanel_MainBtns);
		Build.Obj<csIcon_MissionCompleted>("Icon_Mission", bar).objIcon_Completed = Build.Obj<UISprite>("Spr_NewMission", bar).gameObject;
		Build.Obj<csIcon_GiftRecv>("Icon_Gift", bar).objIcon_GiftRecv = Build.Obj<UISprite>("Spr_NewGift", bar).gameObject;
		Build.Obj<csBtn_ShowTip>("Btn_ShowTip", bar);
		Scene_Game.Wired("Btn_GachaShop", bar, () => csAppMng.m_Inst.Change_Scene(csAppMng.Scene.GACHASHOP, true, true));	// the gacha shop's way in

		foreach (csShopMng.Mode mode in new[] { csShopMng.Mode.Popcorn, csShopMng.Mode.Gold, csShopMng.Mode.Ggum })
		{
			Build.Label("Lbl_" + mode, bar).gameObject.AddComponent<csUILbl_Num>().m_ItemCode = (csCommon.ItemCode)((int)mode + 1);
			csBtn_OpenShop shop = Build.Obj<csBtn_OpenShop>("Btn_Shop_" + mode, bar);
			shop.m_Mode = mode;
			csIcon_ShopEvent ev = shop.gameObject.AddComponent<csIcon_ShopEvent>();
			ev.m_ShopMode = mode;
			ev.objIcon_Event = Build.Obj<UISprite>("Spr_Event", shop.gameObject).gameObject;
		}
		csIconGgum ggum = Build.Obj<csIconGgum>("Icon_Ggum", bar);
		for (int i = 0; i < ggum.m_objAryGgumIcon.Length; i++) ggum.m_objAryGgumIcon[i] = Build.Obj<UISprite>("Spr_Ggum_" + i, ggum.gameObject).gameObject;
		Build.Label("Lbl_RegenGgumTime", bar).gameObject.AddComponent<csUILbl_RegenGgumTime>();

		mng.m_objPanel_FreeTrial = Build.Obj("Panel_FreeTrial", bar);
		mng.m_objBtn_FreeTrial = Build.Obj<csBtn_FreeTrialGame>("Btn_FreeTrial", mng.m_objPanel_FreeTrial).gameObject;
		mng.m_objPanel_RemainTime_FreeTrial = Build.Obj("Panel_RemainTime_FreeTrial", mng.m_objPanel_FreeTrial);
		mng.m_objLbl_RemainTime_FreeTrial = Build.Label("Lbl_RemainTime_FreeTrial", mng.m_objPanel_RemainTime_FreeTrial).gameObject;
		mng.m_objPanel_Reg_Coupon = Build.Obj("Panel_Reg_Coupon", bar);
		Build.Obj<csBtn_RegCoupon>("Btn_RegCoupon", mng.m_objPanel_Reg_Coupon);
	}

	// boosters (the off one equips, the _On one takes off; both show its info), the five equipped pets (a click shows
	// its ranks), the three ranks of the chosen pet (a click equips an owned one), the info window with buy and level up
	static void Build_MyItem(csMenu_MyItem my)
	{
		GameObject p = my.gameObject;
		string[] items = { "KingBomb", "SameBlock", "MagicFinger", "AddTime" };
		for (int i = 0; i < items.Length; i++)
		{
			foreach (bool on in new[] { false, true })
			{
				csBtn_Item btn = Build.Obj<csBtn_Item>("Btn_" + items[i] + (on ? "_On" : ""), p);
				btn.m_Index_TargetItem = i;
				btn.m_IsEquip = !on;
				btn.gameObject.AddComponent<csBtn_EquipPetCursor>().m_TargetWnd = csMenu_MyItem.Wnd.ITEM;
				(on ? my.m_objAryItemEnable : my.m_objAryItemDisable)[i] = btn.gameObject;
			}
			my.m_objAryTxt_ItemPrice[i] = Build.Label("Txt_Price_" + items[i], p).gameObject;
		}
		for (int i = 0; i < my.m_objAryEquip_Pet.Length; i++)
		{
			csUIPet pet = Build.Obj<csUIPet>("Btn_Pet_" + i, p);
			Cursor(pet.gameObject, csMenu_MyItem.Wnd.EQUIP_PET, i);
			for (int r = 0; r < pet.m_objAryPet.Length; r++) pet.m_objAryPet[r] = Pet(pet.gameObject, "Spr_Rank_" + r);
			my.m_objAryEquip_Pet[i] = pet.gameObject;
			my.m_objAryEquip_Pet_Cursor[i] = Build.Obj<UISprite>("Spr_Cursor", pet.gameObject).gameObject;
			my.m_objAryTxt_Equip_PetLevel[i] = Build.Label("Txt_Level", pet.gameObject).gameObject;
		}
		for (int r = 0; r < csCommon.MAX_PET_RANK; r++)
		{
			GameObject btn = Build.Obj<csBtn_RankPet>("Btn_Rank_" + r, p).gameObject;
			btn.GetComponent<csBtn_RankPet>().m_RankIndex = r;
			Cursor(btn, csMenu_MyItem.Wnd.RANK_PET, r);
			my.m_objAryPetRank_Lock[r] = Build.Obj<UISprite>("Spr_Lock", btn).gameObject;
			my.m_objAryPetRank_Cursor[r] = Build.Obj<UISprite>("Spr_Cursor", btn).gameObject;
			my.m_objAryPetRank_Gamma[r] = Build.Obj("Gamma", btn);
			my.m_objAryTxt_PetRank_Level[r] = Build.Label("Txt_Level", btn).gameObject;
		}
		GameObject wnd = my.m_objWnd_Info = Build.Obj("Wnd_Info", p);
		my.m_objBtn_BuyNow = Build.Obj<csBtn_PetBuyNow>("Btn_BuyNow", wnd).gameObject;
		my.m_objBtn_LvUp = Build.Obj<csBtn_LvUp>("Btn_LvUp", wnd).gameObject;
		my.m_objTxt_Price_PopCorn = Build.Label("Txt_Price_PopCorn", my.m_objBox_PopCorn = Build.Obj("Box_PopCorn", wnd)).gameObject;
		my.m_objTxt_Price_Gold = Build.Label("Txt_Price_Gold", my.m_objBox_PopGold = Build.Obj("Box_PopGold", wnd)).gameObject;
		Build.Fill(my, wnd);
	}

	// 15 pet slots (slot = type + rank * 5) with their pet, owned check or lock and cursor; the info window with buy
	static void Build_PetShop(csMenu_PetShop shop)
	{
		for (int i = 0; i < csDefine.F_LIMIT_PET_NUM; i++)
		{
			csBtn_Cursor slot = Build.Obj<csBtn_Cursor>("Btn_Slot_" + i, shop.gameObject);
			slot.m_Index_TargetCursor = i;
			shop.m_objArySlot[i] = slot.gameObject;
			Pet(slot.gameObject, "Pet");
			shop.m_objAryCheck[i] = Build.Obj<UISprite>("Spr_Check", slot.gameObject).gameObject;
			shop.m_objAryLock[i] = Build.Obj<UISprite>("Spr_Lock", slot.gameObject).gameObject;
			shop.m_objAryCursor[i] = Build.Obj<UISprite>("Spr_Cursor", slot.gameObject).gameObject;
		}
		GameObject wnd = shop.m_objInfoWnd = Build.Obj("Wnd_Info", shop.gameObject);
		shop.m_objBtn_Buy = Build.Obj<csBtn_PetBuyNow>("Btn_Buy", wnd).gameObject;
		shop.m_objTxt_Price_PopCorn = Build.Label("Txt_Price_PopCorn", shop.m_objBox_Price_PopCorn = Build.Obj("Box_Price_PopCorn", wnd)).gameObject;
		Build.Fill(shop, wnd);
	}

	static void Cursor(GameObject btn, csMenu_MyItem.Wnd wnd, int idx)
	{
		csBtn_EquipPetCursor c = btn.AddComponent<csBtn_EquipPetCursor>();
		c.m_TargetWnd = wnd;
		c.m_Index_TargetCursor = idx;
	}

	static GameObject Pet(GameObject parent, string name)
	{
		GameObject pet = Build.Obj<UISprite>(name, parent).gameObject;
		pet.AddComponent<csCharAni>();
		return pet;
	}

	// a menu's camera with Anchor/Panel (csMenuMng finds it); the menus over the bar have a back button
	static GameObject Cam(csMenuMng mng, MENU menu)
	{
		GameObject cam = mng.m_objAryCam[(int)menu] = Build.Obj("Cam_" + menu, mng.gameObject);
		GameObject panel = Build.Obj("Panel", Build.Obj("Anchor", cam));
		if (menu > MENU.PET_SHOP) Build.Obj<csOnClick_Change_Menu>("Btn_Back", panel);
		return panel;
	}

	// the scroll view's area: list items that overlap it switch their UI on (OnTriggerEnter)
	static void Area(GameObject parent, string tag)
	{
		BoxCollider area = Build.Obj<BoxCollider>(tag.Replace("ScrollView_", ""), parent, tag);
		area.isTrigger = true;
		area.center = new Vector3(0, -5000, 0);
		area.size = new Vector3(1000, 11000, 100);
		area.gameObject.AddComponent<csArea_ScrollView>();
	}

	// a list (csList_X with its UIGrid and item prefab) and its area
	static GameObject Grid<T>(GameObject parent, string name, string areaTag, GameObject pfItem) where T : MonoBehaviour
	{
		if (areaTag != null) Area(parent, areaTag);
		T list = Build.Obj<T>("Grid_" + name, parent);
		list.gameObject.AddComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		typeof(T).GetField("m_pfListItem").SetValue(list, pfItem);
		return list.gameObject;
	}

	// a list item prefab: its script on a root with a collider, the UI the trigger switches on under it
	static T Item<T>(string name, out GameObject ui) where T : MonoBehaviour
	{
		GameObject pf = Build.Prefab(name);
		pf.AddComponent<BoxCollider>();
		ui = Build.Obj("UI", pf);
		T item = pf.AddComponent<T>();
		typeof(T).GetField("m_objUI").SetValue(item, ui);
		return item;
	}

	static T Btn<T>(string name, GameObject parent, GameObject listItem) where T : MonoBehaviour
	{
		T btn = Build.Obj<T>(name, parent);
		typeof(T).GetField("m_objListItem").SetValue(btn, listItem);
		return btn;
	}

	// a friend of the ranking: rank or medal, name, friend count, score, and per tab its buttons: send, waiting (time
	// left), the friend blocks it, and on my own row, unblock mine
	static GameObject Rank_Item()
	{
		csList_Rank_Item it = Item<csList_Rank_Item>("ListItem_Rank", out GameObject ui);
		GameObject pf = it.gameObject;
		it.m_objAryRank[0] = Build.Label("Lbl_Rank", ui).gameObject;
		it.m_objAryRank[1] = Build.Obj("Best3", ui);
		it.m_objMedal = Build.Obj("Medal", ui);
		for (int i = 0; i < csList_Rank_Item.RANK_BEST_3; i++)
		{
			it.m_objAryMedal[i] = Build.Obj<UISprite>("Spr_Medal_" + (i + 1), it.m_objMedal).gameObject;
			it.m_objAryRankBest3[i] = Build.Obj("Rank_" + (i + 1), it.m_objAryRank[1]);
		}
		it.m_objName = Build.Label("Lbl_Name", ui).gameObject;
		it.m_objFriendCnt = Build.Label("Lbl_FriendCnt", ui).gameObject;
		it.m_objAryScore[0] = Build.Label("Lbl_Score", ui).gameObject;
		GameObject[] tabs = it.m_objAryPanel_SendBtns;
		for (int i = 0; i < tabs.Length; i++) tabs[i] = Build.Obj("Panel_" + RANK_TABS[i], ui);
		GameObject[] send = it.m_objAryBtn_SendGgum, popcorn = it.m_objAryBtn_SendPopcorn, pester = it.m_objAryBtn_PesterGgum;
		send[0] = Btn<csBtn_SendGgum>("Btn_SendGgum", tabs[0], pf).gameObject;
		send[1] = Build.Obj("Wait_SendGgum", tabs[0]);
		it.m_objLblRemainTime_SendGgum = Build.Label("Lbl_RemainTime_SendGgum", send[1]).gameObject;
		popcorn[0] = Btn<csBtn_SendPopcorn>("Btn_SendPopcorn", tabs[1], pf).gameObject;
		pester[0] = Btn<csBtn_PesterGgum>("Btn_PesterGgum", tabs[2], pf).gameObject;
		pester[1] = Build.Obj("Wait_PesterGgum", tabs[2]);
		it.m_objLblRemainTime_PesterGgum = Build.Label("Lbl_RemainTime_PesterGgum", pester[1]).gameObject;
		send[2] = Build.Obj<UISprite>("Spr_Blocked", tabs[0]).gameObject;
		popcorn[1] = Build.Obj<UISprite>("Spr_Blocked", tabs[1]).gameObject;
		pester[2] = Build.Obj<UISprite>("Spr_Blocked", tabs[2]).gameObject;
		send[3] = Btn<csBtn_BlockMsg>("Btn_Unblock", tabs[0], pf).gameObject;
		popcorn[2] = Btn<csBtn_BlockMsg>("Btn_Unblock", tabs[1], pf).gameObject;
		Build.Fill(it, ui);
		return pf;
	}

	static GameObject Invite_Item()
	{
		csList_Invite_Item it = Item<csList_Invite_Item>("ListItem_Invite", out GameObject ui);
		it.m_objName = Build.Label("Lbl_Name", ui).gameObject;
		it.m_objBtnInvite = Btn<csBtn_Invite>("Btn_Invite", ui, it.gameObject).gameObject;
		it.m_objWait = Build.Obj<UISprite>("Spr_Invited", ui).gameObject;
		return Build.Fill(it, ui).gameObject;
	}

	// a mail: sender's picture, message, time left and the take button of its kind
	static GameObject Gift_Item()
	{
		csList_Gift_Item it = Item<csList_Gift_Item>("ListItem_Gift", out GameObject ui);
		it.m_objComment = Build.Label("Lbl_Comment", ui).gameObject;
		it.m_objRemainTime = Build.Label("Lbl_RemainTime", ui).gameObject;
		for (int i = 0; i < it.m_objAryBtn.Length; i++)
			it.m_objAryBtn[i] = Btn<csBtn_Recv_Gift>("Btn_Recv_" + ((csList_Gift_Item.ItemIndex)i).ToString().Substring(3), ui, it.gameObject).gameObject;
		return Build.Fill(it, ui).gameObject;
	}

	// a mission: name, comment and by status the reward button (completed), the progress (running) or finished
	static GameObject Mission_Item()
	{
		csList_Mission_Item it = Item<csList_Mission_Item>("ListItem_Mission", out GameObject ui);
		it.m_objName = Build.Label("Lbl_Name", ui).gameObject;
		it.m_objComment = Build.Label("Lbl_Comment", ui).gameObject;
		GameObject[] rew = it.m_objAryReward;
		csBtn_MissionRewCompleted reward = Build.Obj<csBtn_MissionRewCompleted>("Btn_Reward", ui);
		reward.m_objList_MissionItem = it.gameObject;
		rew[0] = reward.gameObject;
		rew[1] = Build.Obj("Running", ui);
		rew[2] = Build.Obj<UISprite>("Spr_Finished", ui).gameObject;
		it.m_objRewCompletedTxt = Build.Label("Txt_RewCompleted", rew[0]).gameObject;
		it.m_objRewCompletedNum = Build.Label("Lbl_RewNum", rew[0]).gameObject;
		it.m_objRewRunningTxt = Build.Label("Txt_RewRunning", rew[1]).gameObject;
		it.m_objRewRunningNum = Build.Label("Lbl_RewNum", rew[1]).gameObject;
		return Build.Fill(it, ui).gameObject;
	}

	// busy (Host.Busy) while MENU changes its menu, makes its lists (csMenuMng.LateUpdate, two frames after the menu
	// shows) or a list item waits for its scroll view's trigger to switch its UI on
	static readonly FieldInfo[] s_Made = { Private("m_bIsCompleted"), Private("m_bIsCompleted_2") };
	static FieldInfo Private(string name) { return typeof(csMenuMng).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance); }

	public static bool Busy()
	{
		return csAppMng.m_Cur_Scene == csAppMng.Scene.MENU && csMenuMng.m_Inst != null
			&& (csMenuMng.m_State != csMenuMng.STATE.COMPLETED || s_Made.Any(f => (bool)f.GetValue(csMenuMng.m_Inst))
			 || Engine.Objects.Any(go => go.activeInHierarchy && go.GetComponent<Collider>() != null && go.GetComponents<MonoBehaviour>()
				.Any(b => b.GetType().GetField("m_objUI")?.GetValue(b) is GameObject ui && !ui.activeSelf)));
	}
}
