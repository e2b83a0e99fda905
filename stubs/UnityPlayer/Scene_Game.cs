// Stands in for the game's GAME scene (a round of play): csGameMng, csBlockMng with its block makers, the cursor, the HUD
// (score, time gauge, gold, combo, bomb and its gauge, fever), the pets, the pause, item-offer and result panels, the
// cameras, the container walls, and the prefabs the round instantiates (blocks of each kind and colour, effects, flying
// coin/time/gauge, run-away faces, ready-go, time-over, bonus time). Also the host's `blocks`, `drag` and `shake` commands.
using System;
using System.Linq;
using UnityEngine;

public static class Scene_Game
{
	public static readonly string[] COLOR = { "red", "pink", "yellow", "green", "blue" };	// block types, as csDoc.ePET
	const float BLOCK_RADIUS = 0.4f;

	public static void Build_Scene()
	{
		Build.Obj<csStartApp>("StartApp").m_AppMng = Host.AppMngPrefab;
		GameObject cam = Build.Obj("Main Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<csVibrate>().m_bIsVibEft = true;
		GameObject ngui = Build.Obj<Camera>("Camera_NGUI").gameObject;
		ngui.AddComponent<csVibrate>().m_bIsVibEft = true;
		Build.Obj<csShake>("Shake").SCENE_IDX = csShake.SCENE_IDX_GAME;
		Build.Obj("HelperMng").AddComponent<csHelperMng>();
		Build.Obj<csTiuchTrail>("TouchTrail").m_objTrail = Build.Obj("Trail");
		Build.Obj("GameCursor", null, "GameCursor").AddComponent<csGameCursor>();

		// the container: blocks stay between these walls
		GameObject wall = Build.Obj("Wall", null, "Wall");
		foreach ((float x, float y, float w, float h) in new[] { (-2.95f, 0.75f, 0.5f, 9f), (2.95f, 0.75f, 0.5f, 9f), (0f, -3.55f, 6.4f, 0.5f), (0f, 5.05f, 6.4f, 0.5f) })
		{
			BoxCollider box = Build.Obj<BoxCollider>("Col", wall);
			box.transform.position = new Vector3(x, y, 0);
			box.size = new Vector3(w, h, 4);
		}

		// HUD
		GameObject hud = Build.Obj("Anchor", ngui);
		Build.Label("Lbl_Score", hud, "0").gameObject.AddComponent<csScore>();
		GameObject time = Build.Obj<UISprite>("Spr_TimeGage", hud).gameObject;
		time.AddComponent<csTimeGage>();
		GameObject gold = Build.Label("Lbl_Gold", hud).gameObject;
		gold.AddComponent<csGold_Label>();
		Build.Obj<UILabel>("Lbl_Combo", hud, csCommon.TAG_GUI_COMBO).gameObject.AddComponent<csCombo>();
		GameObject bomb = Build.Obj("Bomb", hud);
		GameObject aniBlock = Frames("Ani_BombBlock", bomb, 5), aniBomb = Frames("Ani_Bomb", bomb, 3);
		csBomb csBomb = bomb.AddComponent<csBomb>();
		csBomb.GUI_Ani_BombBlock = aniBlock;
		csBomb.GUI_Ani_Bomb = aniBomb;
		csBomb.GUI_Tex_User = Build.Obj<UITexture>("Tex_User", bomb).gameObject;
		GameObject gage = Build.Obj<UISprite>("Spr_BombGage", hud).gameObject;
		gage.AddComponent<csBombGage_Bar>().m_objBomb = bomb;
		time.transform.position = new Vector3(0, 4.7f, 0);
		gold.transform.position = new Vector3(1.8f, 4.5f, 0);
		gage.transform.position = new Vector3(-1.8f, 4.5f, 0);

		GameObject fever = Build.Obj("Eft_Fever", null, csCommon.TAG_EFT_FEVER);
		fever.AddComponent<csFeverEft>().m_pfSign = Label(Eft("Eft_FeverSign", 5f), "Lbl_Fever", "FEVER!");
		Build.Obj<tk2dSprite>("Spr_Flash", fever).gameObject.AddComponent<csFlash>();

		// pets: one per block colour, the rank-0 one shown
		GameObject anim = Anim();
		GameObject magic = Eft("Eft_CharMagic", 1.5f);
		GameObject[] pets = new GameObject[csCommon.MAX_BLOCK_TYPE];
		for (int i = 0; i < csCommon.MAX_BLOCK_TYPE; i++)
		{
			pets[i] = Build.Obj("Pet_" + COLOR[i]);
			pets[i].transform.position = new Vector3(-2f + i, -4.4f, -1f);
			csUIPet ui = pets[i].AddComponent<csUIPet>();
			for (int r = 0; r < csCommon.MAX_PET_RANK; r++)
			{
				ui.m_objAryPet[r] = Char(Build.Obj("Rank_" + r, pets[i]), anim);
				ui.m_objAryPet[r].GetComponent<csCharAni>().m_pfEftCharMagic = magic;
				if (r > 0) Build.Hide(ui.m_objAryPet[r]);
			}
		}

		// the block maker and its five producers at the top
		csBlockMng mng = Build.Obj("BlockMaker", null, "BlockMaker").AddComponent<csBlockMng>();
		mng.transform.position = new Vector3(0, 4.5f, 0);
		for (int i = 0; i < 5; i++) Build.Obj<csBlockMaker_Product>("Product_" + i, mng.gameObject).transform.localPosition = new Vector3(-2f + i, 0, 0);
		GameObject runAway = Build.Prefab("RunAway_Char");
		runAway.AddComponent<csRunAway>();
		runAway.AddComponent<csBookingDestroy>();
		for (int t = 0; t < csCommon.MAX_BLOCK_TYPE; t++)
		{
			mng.m_pfAryBlock[t] = Block("Block", t, anim, runAway);
			mng.m_pfAryBombBlock[t] = Block("BombBlock", t, anim, runAway);
			mng.m_pfAryItemKingBombBlock[t] = Block("KingBombBlock", t, anim, runAway);
			mng.m_pfAryItemSameBlock[t] = Block("SameBlock", t, anim, runAway);
		}
		mng.m_pfEft_Block_Boom_Big = Eft("Eft_Block_Boom_Big", 1f);
		mng.m_pfEft_Block_Boom_Small = Eft("Eft_Block_Boom_Small", 1f);
		mng.m_pfEft_Bomb_Boom = Eft("Eft_Bomb_Boom", 1f);
		mng.m_pfEft_KingBomb_Boom = Eft("Eft_KingBomb_Boom", 1f);
		mng.m_pfEft_Blackhall = Eft("Eft_Blackhall", 1.5f);
		mng.m_pfEft_FlyCoin = Fly<csFlyCoin>("Eft_FlyCoin");
		mng.m_pfEft_FlyTime = Fly<csFlyTime>("Eft_FlyTime");
		mng.m_pfEft_FlyBombGage = Fly<csFlyBombGage>("Eft_FlyBombGage");
		mng.m_pfAryPet = pets;
		mng.m_objPet_Yellow = pets[2];
		mng.m_objPet_Green = pets[3];
		mng.m_objPet_Blue = pets[4];
		mng.m_Point_Gold = gold;
		mng.m_Point_Time = time;
		mng.m_Point_BombGage = gage;

		// the round
		csGameMng game = Build.Obj("GameMng", null, "GameMng").AddComponent<csGameMng>();
		game.m_objNGUI_Camera = ngui;
		game.m_objBomb = bomb;
		game.m_pfReadyGo = Label(Build.Prefab("ReadyGo"), "Lbl_ReadyGo", "READY... GO!");
		game.m_pfTimeOver = Label(Build.Prefab("TimeOver"), "Lbl_TimeOver", "TIME OVER");
		game.m_pfBonusTime = Label(Build.Prefab("BonusTime"), "Lbl_BonusTime", "BONUS TIME");
		game.m_objBtn_Puase = Build.Obj<csBtn_Pause>("Btn_Pause", hud).gameObject;
		game.m_objPuaseMenu = Build.Obj("Panel_Pause", hud);
		Build.Obj<csBtn_Resume>("Btn_Resume", game.m_objPuaseMenu);
		game.m_objItem_Continue = Offer<csBtn_Item_Continue, csBtn_No_Item_Continue>("Item_Continue", hud, csHanGul.List.ITEM_INFO_FIN_CONTINUE);
		game.m_objItem_AllClear = Offer<csBtn_Item_AllClear, csBtn_No_Item_AllClear>("Item_AllClear", hud, csHanGul.List.ITEM_INFO_FIN_AALCLEAR);
		game.m_objPanel_Popup_Result = Result(hud);
	}

	// the results: five numbers on a popup that opens, the new-record placard, the pets, the Rank and Retry buttons (to MENU)
	static GameObject Result(GameObject hud)
	{
		csPopup_Result res = Build.Obj<csPopup_Result>("Popup_Result", hud);
		res.m_sprGamma = Build.Hide(Build.Obj<UISprite>("Spr_Gamma", res.gameObject).gameObject);
		res.m_objPanel_PopoUp = Build.Hide(Build.Obj("Panel_PopUp", res.gameObject));
		res.m_lblScore_Best = Build.Label("Lbl_Score_Best", res.m_objPanel_PopoUp).gameObject;
		res.m_lbl_Gold = Build.Label("Lbl_Gold", res.m_objPanel_PopoUp).gameObject;
		res.m_lblScore_Basic = Build.Label("Lbl_Score_Basic", res.m_objPanel_PopoUp).gameObject;
		res.m_lblScore_Friend = Build.Label("Lbl_Score_Friend", res.m_objPanel_PopoUp).gameObject;
		res.m_lblScore_Total = Build.Label("Lbl_Score_Total", res.m_objPanel_PopoUp).gameObject;
		res.m_objPanel_PlaCard = Build.Hide(Build.Obj("Panel_NewRecord", res.gameObject));
		Build.Label("Lbl_NewRecord", res.m_objPanel_PlaCard, "NEW RECORD!");
		csResult_PetMng pets = Build.Obj<csResult_PetMng>("Panel_Pet", res.gameObject);
		res.m_objPanel_Pet = pets.gameObject;
		for (int i = 0; i < 5; i++)
		{
			csResult_Pet pet = Build.Obj<csResult_Pet>("Pet_" + i, res.m_objPanel_Pet);
			pets.m_objResultPet[i] = pet.gameObject;
			for (int k = 0; k < csCommon.MAX_BLOCK_TYPE; k++) pet.m_sprAryPet[k] = Build.Obj<UISprite>("Spr_Pet_" + COLOR[k], pet.gameObject).gameObject;
		}
		res.m_objBtn_Rank = Build.Hide(Wired("Btn_Rank", res.gameObject, () => To_Menu(csMenuMng.MENU.RANKING)));
		res.m_objBtn_Retry = Build.Hide(Wired("Btn_Retry", res.gameObject, () => To_Menu(csMenuMng.MENU.MY_ITEM)));
		res.m_objBtn_Boast = Build.Hide(Build.Obj("Btn_Boast", res.gameObject));
		res.m_objRoot_RankUp = Build.Hide(Build.Obj("Root_RankUp", res.gameObject));
		return Build.Hide(res.gameObject);
	}

	static void To_Menu(csMenuMng.MENU menu)
	{
		csMenuMng.m_StartingMenu = menu;
		csAppMng.m_Inst.Change_Scene(csAppMng.Scene.MENU, true, true);
	}

	// an item offer after time-over: its text, buy and no buttons; hidden until the round offers it
	static GameObject Offer<TYes, TNo>(string name, GameObject parent, csHanGul.List text) where TYes : Component where TNo : Component
	{
		GameObject panel = Build.Obj("Panel_" + name, parent);
		Build.Label("Lbl_" + name, panel).gameObject.AddComponent<csUILbl_GetHangulTxt>().m_idxHangulList = text;
		Build.Obj<TYes>("Btn_" + name, panel);
		Build.Obj<TNo>("Btn_No_" + name, panel);
		return Build.Hide(panel);
	}

	// a block prefab of a kind and colour: rigid body, sphere collider on layer 8, the child sprites csBlock finds, its face
	static GameObject Block(string kind, int type, GameObject anim, GameObject runAway)
	{
		GameObject b = Build.Prefab(kind + "_" + COLOR[type]);
		b.tag = "Block";
		b.AddComponent<Rigidbody>();
		GameObject col = Build.Obj<SphereCollider>("1_Col", b).gameObject;
		col.layer = 8;
		col.GetComponent<SphereCollider>().radius = BLOCK_RADIUS;
		Build.Obj<tk2dSprite>("2_Spr_Block", b);
		GameObject face = Char(Build.Obj(kind == "BombBlock" ? "3_Spr_Bomb" : "3_AniSpr_Char", b), anim);
		Build.Obj<tk2dAnimatedSprite>("4_AniSpr_Eft", b);
		Build.Obj<tk2dAnimatedSprite>("5_AniSpr_Coin", b);
		csBlock cs = b.AddComponent<csBlock>();
		cs.m_pfRunAway_Char = runAway;
		if (kind == "BombBlock")
		{
			cs.m_bIsBomb = true;
			cs.m_objSprBomb = face;
			cs.m_objTexHelperProfile = Build.Obj<UITexture>("Tex_HelperProfile", b).gameObject;
			cs.m_objTexHelperProfile.AddComponent<csCharAni>();
		}
		return b;
	}

	// a character: an animated sprite with the clips csCharAni plays
	static GameObject Char(GameObject go, GameObject anim)
	{
		go.AddComponent<tk2dAnimatedSprite>().anim = anim.GetComponent<tk2dSpriteAnimation>();
		go.AddComponent<csCharAni>();
		return go;
	}

	static GameObject Anim()
	{
		tk2dSpriteAnimation anim = Build.Prefab("CharAnimation").AddComponent<tk2dSpriteAnimation>();
		anim.clips = new[] { "Idle", "Bore", "Select", "Zombie" }.Select(n => new tk2dSpriteAnimationClip { name = n, fps = 10, frameCount = 10,
			wrapMode = n == "Bore" ? tk2dSpriteAnimationClip.WrapMode.Once : tk2dSpriteAnimationClip.WrapMode.Loop }).ToArray();
		return anim.gameObject;
	}

	// an NGUI frame animation of `count` frames
	static GameObject Frames(string name, GameObject parent, int count)
	{
		csNGUI_Animation ani = Build.Obj<csNGUI_Animation>(name, parent);
		ani.m_ArySprite = Enumerable.Range(0, count).Select(i => Build.Obj("Frm_" + i, ani.gameObject)).ToArray();
		return ani.gameObject;
	}

	// an effect prefab that removes itself after `seconds`
	public static GameObject Eft(string name, float seconds)
	{
		GameObject eft = Build.Prefab(name);
		eft.AddComponent<csBookingDestroy>().m_DelayTime_Destroy = seconds;
		return eft;
	}

	// a flying coin/time/gauge prefab; the finish waits for them (tag FinishStateObject)
	static GameObject Fly<T>(string name) where T : Component
	{
		GameObject fly = Build.Prefab(name);
		fly.tag = csCommon.TAG_FINISH_STATE_OBJ;
		fly.AddComponent<T>();
		return fly;
	}

	static GameObject Label(GameObject go, string name, string text)
	{
		Build.Label(name, go, text);
		return go;
	}

	// a button that only the scene wired (no script of the game handles its click) to an existing method
	public static GameObject Wired(string name, GameObject parent, Action call)
	{
		csSceneBtn btn = Build.Obj<csSceneBtn>(name, parent);
		btn.m_Call = call;
		return btn.gameObject;
	}

	// busy (Host.Busy) while the score or the results count up
	public static bool Busy()
	{
		return csAppMng.m_Cur_Scene == csAppMng.Scene.GAME && Time.timeScale > 0 && (csScore.m_fScore_Cur < csScore.m_fScore_Dest
			|| csPopup_Result.m_Inst != null && csPopup_Result.m_Inst.gameObject.activeInHierarchy && !csPopup_Result.m_Inst.m_objBtn_Retry.activeSelf);
	}

	//-------------------------------------------------------------------------------------------------
	// commands
	//-------------------------------------------------------------------------------------------------
	static csBlock[] s_Blocks = new csBlock[0];

	// `blocks`: the round's state, then the live blocks numbered for `drag`: colour, kind and screen point
	public static string Blocks(string[] a)
	{
		s_Blocks = GameObject.FindGameObjectsWithTag("Block").Select(go => go.GetComponent<csBlock>()).ToArray();
		string s = string.Format("{0}, {1:0.0} s left, score {2:n0}, gold {3:n0}\n", csGameMng.m_GameState, csTimeGage.m_Remain_PlayTime, csScore.m_fScore_Dest, csGameMng.m_fTakenGold);
		for (int i = 0; i < s_Blocks.Length; i++)
		{
			csBlock b = s_Blocks[i];
			Vector3 p = Point(b.transform.position);
			s += string.Format("  {0,2} {1,-6} {2}at {3:0},{4:0}\n", i, COLOR[b.m_nType], b.m_bIsBomb ? "bomb " : b.m_bIsKingBomb ? "king bomb " : b.m_bIsSameBlock ? "same block " : b.m_bIsGold ? "gold " : "", p.x, p.y);
		}
		return s;
	}

	// `drag I J K ...`: press on block I of the last list, move over the others a frame each, release
	public static string Drag(string[] a)
	{
		csBlock[] path = Args(a).Select(s => s_Blocks[int.Parse(s)]).ToArray();
		if (path.Length == 0 || path.Any(b => b == null)) return "drag over blocks of the last list (`blocks`)\n";
		for (int i = 0; i < path.Length; i++)
		{
			Input.SetMouse(Point(path[i].transform.position), i == 0, false);
			Engine.Frame();
		}
		Input.SetMouse(Input.mousePosition, false, true);
		Host.Settle();
		return "";
	}

	// `shake X Y Z`: the phone's acceleration (the gyro) from now on
	public static string Shake(string[] a)
	{
		float[] v = Args(a).Select(float.Parse).ToArray();
		Input.SetAcceleration(new Vector3(v[0], v[1], v[2]));
		Host.Settle();
		return "";
	}

	static string[] Args(string[] a) { return string.Join(" ", a.Skip(1)).Split(' ', StringSplitOptions.RemoveEmptyEntries); }

	// the screen point (pixels from the bottom left) where the main camera shows a world point
	public static Vector3 Point(Vector3 world)
	{
		// This gives what Camera.WorldToScreenPoint gives only for an orthographic camera whose
		// viewport fills the screen. Unlike Unity, it ignores a perspective projection and the
		// viewport rect, and it returns 0 for z rather than the depth from the camera.
		Camera cam = Camera.main;
		Quaternion q = cam.transform.rotation;
		Vector3 l = new Quaternion(-q.x, -q.y, -q.z, q.w) * (world - cam.transform.position);
		return new Vector3((l.x / (cam.orthographicSize * cam.aspect) + 1) * 0.5f * UnityEngine.Screen.width, (l.y / cam.orthographicSize + 1) * 0.5f * UnityEngine.Screen.height, 0);
	}
}

// Stands in for a button that only a scene file wired (its OnClick target set in the editor): calls an existing method.
public class csSceneBtn : MonoBehaviour
{
	public Action m_Call;
	void OnClick() { m_Call(); }
}
