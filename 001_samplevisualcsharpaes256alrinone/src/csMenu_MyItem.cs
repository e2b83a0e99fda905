/*
 * The my-item menu: item equip icons, pet selection, an info window with a buy or level-up button
 * and its price, and the request that starts a game. Static m_bIsReset* flags are set by OnEnable
 * and Set_Wnd, and Update consumes them, calling the matching Reset_* method, which clears its
 * flag. Static cursors hold the selection: item, pet kind, and rank slot, with -1 meaning none.
 * NetReq_StartGame posts the equipped items and pets. OnComplete_StartGame stores the score id,
 * deducts gold, and switches to the game scene.
 */
using UnityEngine;

public class csMenu_MyItem : MonoBehaviour
{
	private const string STR_JSON_ROOT_START_GAME = "StartGameResult";
	/// <summary>
	/// JSON key read from the start-game response in OnComplete_StartGame.
	/// </summary>
	public const string STR_SCORE_ID = "ScoreID";
	
	public static csMenu_MyItem m_Inst;
	
	public GameObject m_objPetRank_Shadow;
	public GameObject m_objWnd_Info;
	public GameObject m_objTxt_Name;
	public GameObject m_objTxt_Price_PopCorn;
	public GameObject m_objTxt_Price_Gold;
	public GameObject m_objBox_PopCorn;
	public GameObject m_objBox_PopGold;
	public GameObject m_objBtn_LvUp;
	public GameObject m_objBtn_BuyNow;
	
	public GameObject[] m_objAryItemEnable = new GameObject[csBalance.MAX_CNT_ITEMS];
	public GameObject[] m_objAryItemDisable = new GameObject[csBalance.MAX_CNT_ITEMS];
	
	public GameObject[] m_objAryEquip_Pet = new GameObject[csBalance.MAX_KIND_PET];
	/// <summary>
	/// csUIPet components cached from m_objAryEquip_Pet in Awake and used by Reset_Pet.
	/// </summary>
	private csUIPet[] m_csAryUIPet = new csUIPet[csBalance.MAX_KIND_PET];
	public GameObject[] m_objAryEquip_Pet_Cursor = new GameObject[csBalance.MAX_KIND_PET];
	
	public GameObject[] m_objAryRank_Pet = new GameObject[csBalance.MAX_KIND_PET];
	
	public GameObject[] m_objAryPetRank_Gamma = new GameObject[csBalance.MAX_PET_RANK];
	public GameObject[] m_objAryPetRank_Lock = new GameObject[csBalance.MAX_PET_RANK];
	public GameObject[] m_objAryPetRank_Cursor = new GameObject[csBalance.MAX_PET_RANK];
	
	public GameObject[] m_objAryTxt_ItemPrice = new GameObject[csBalance.MAX_CNT_ITEMS];
	public GameObject[] m_objAryTxt_Equip_PetLevel = new GameObject[csBalance.MAX_KIND_PET];
	public GameObject[] m_objAryTxt_PetRank_Level = new GameObject[csBalance.MAX_PET_RANK];
	public GameObject[] m_objAryTxt_Info = new GameObject[3];
	
	private int m_nPrice_PopCorn = 0;
	/// <summary>
	/// Last level-up gold price computed in Reset_Wnd; it is updated only while the level-up button
	/// is active.
	/// </summary>
	public static int m_nPrice_Gold = 0;
	
	/// <summary>
	/// NONE hides the info window. ITEM describes a shop item, EQUIP_PET an equipped pet kind, and
	/// RANK_PET one rank slot of that pet.
	/// </summary>
	public enum Wnd
	{
		NONE = 0,
		ITEM,
		EQUIP_PET,
		RANK_PET
	}
	
	public static Wnd m_CurWnd;
	
	public static bool m_bIsResetItem;
	public static bool m_bIsResetPet;
	public static bool m_bIsResetWnd;
	public static bool m_bIsResetLevel;
	
	public static int m_Item_Cursor;
	public static int m_EquipPet_Cursor;
	public static int m_InvenPet_Cursor;
	
	/// <summary>
	/// True from sending the start-game request until its completion callback runs.
	/// </summary>
	public static bool m_bIsNetReq_StartGame = false;
	
	
	// Use this for initialization
	void Awake()
	{
		m_Inst = this;
		
		for(int i=0; i<csBalance.MAX_KIND_PET; ++i)
		{
			// Expects each entry of m_objAryEquip_Pet to carry a csUIPet component.
			m_csAryUIPet[i] = m_objAryEquip_Pet[i].GetComponent<csUIPet>();
		}
	}
	
	void Start()
	{
		m_bIsNetReq_StartGame = false;
		
		// 상점 아이템 가격 텍스트 갱신
		for(int i=0; i<csBalance.MAX_CNT_ITEMS; ++i)
		{ csUtil.SetUILabel_Txt(m_objAryTxt_ItemPrice[i], csBalance.m_nAryItemPrice[i].ToString()); }
	}
	
	void OnEnable()
	{
		// Raising every flag makes the next Update redraw items, pets and levels. Set_Wnd then
		// clears both pet cursors and schedules the window refresh.
		m_bIsResetLevel = m_bIsResetPet = m_bIsResetItem = true;
		Set_Wnd(csMenu_MyItem.Wnd.NONE, -1);
	}
	
	void Update()
	{
		if(m_bIsResetItem) { Reset_Item(); }
		if(m_bIsResetPet) { Reset_Pet(); }
		if(m_bIsResetLevel) { Reset_Level(); }
		// csMenuMng.m_bIsWorking is cleared only after a window refresh.
		if(m_bIsResetWnd) { Reset_Wnd(); csMenuMng.m_bIsWorking = false; }
	}
	
	/// <summary>
	/// For EQUIP_PET, a pet with rank -1 is switched to RANK_PET at slot 0, so its first rank is
	/// offered; otherwise the slot cursor becomes -1. RANK_PET keeps the pet cursor and sets the
	/// slot, and other windows clear both cursors. m_Item_Cursor is never changed here.
	/// </summary>
	public static void Set_Wnd(csMenu_MyItem.Wnd _Wnd, int _nCursor)
	{
		m_CurWnd = _Wnd;
		
		if(m_CurWnd == csMenu_MyItem.Wnd.EQUIP_PET)
		{
			m_EquipPet_Cursor = _nCursor;
			if(m_EquipPet_Cursor != -1 && csDoc.m_AryEquipPet[m_EquipPet_Cursor].m_nRank == -1)
			{
				// 등급이 없는 썰매견을 선택했다면,
				m_CurWnd = csMenu_MyItem.Wnd.RANK_PET;
				m_InvenPet_Cursor = 0;
				
			}
			else{ m_InvenPet_Cursor = -1; }
		}
		else if(m_CurWnd == csMenu_MyItem.Wnd.RANK_PET)
		{ m_InvenPet_Cursor = _nCursor; }
		else
		{ m_EquipPet_Cursor = m_InvenPet_Cursor = -1; }
		
		m_bIsResetWnd = m_bIsResetLevel = true;
	}
	
	private void Reset_Wnd()
	{
		// The info window shows for ITEM even with both pet cursors at -1, and for pet windows
		// only once a pet is selected.
		bool bIsShowInfo = (m_CurWnd != csMenu_MyItem.Wnd.NONE && 
			(m_CurWnd == csMenu_MyItem.Wnd.ITEM || m_EquipPet_Cursor != -1)) ? true : false;
		
		csUtil.SetActivate(m_objWnd_Info, bIsShowInfo);
		
		bool bIsShowShadow = (m_EquipPet_Cursor != -1) ? true : false;
		
		csUtil.SetActivate(m_objPetRank_Shadow, bIsShowShadow);
		
		// Ranks must be bought in order: the selected slot must not be awake and must be slot 0 or
		// follow an awake slot. For example, with slot 0 awake and slot 1 not, slot 1 shows Buy
		// Now but slot 2 does not.
		bool bIsShowBtn_BuyNow = 
			( m_CurWnd == csMenu_MyItem.Wnd.RANK_PET && m_EquipPet_Cursor != -1 && 
			  !csDoc.Get_Inven_Pet(m_EquipPet_Cursor, m_InvenPet_Cursor).m_bIsAwake &&
			  (m_InvenPet_Cursor == 0 || csDoc.Get_Inven_Pet(m_EquipPet_Cursor, m_InvenPet_Cursor-1).m_bIsAwake) )
			? true : false;
		
		csUtil.SetActivate(m_objBtn_BuyNow, bIsShowBtn_BuyNow);
		
		// Level-up needs one of two cases: no slot selected and a ranked pet, or a slot equal to
		// the pet's current rank. The level must also be between 1 and MAX_PET_LEVEL-1. It reads
		// Buy Now's state, so it depends on the activation call above.
		bool bIsShowBtn_LvUp = (m_EquipPet_Cursor != -1 && 
			(
				(m_InvenPet_Cursor == -1 && csDoc.m_AryEquipPet[m_EquipPet_Cursor].m_nRank != -1) || // 레벨업
				(m_InvenPet_Cursor !=  -1 && csDoc.m_AryEquipPet[m_EquipPet_Cursor].m_nRank == m_InvenPet_Cursor) // 펫 등급 상승
			) && 
			(csDoc.m_AryEquipPet[m_EquipPet_Cursor].m_nLevel > 0 && 
				csDoc.m_AryEquipPet[m_EquipPet_Cursor].m_nLevel < csBalance.MAX_PET_LEVEL) &&
			!m_objBtn_BuyNow.active) // 등급이 없는 썰매견이 아니면
			? true : false;

		csUtil.SetActivate(m_objBtn_LvUp, bIsShowBtn_LvUp);
		
		// The price boxes follow the active states of the two buttons.
		csUtil.SetActivate(m_objBox_PopCorn, m_objBtn_BuyNow.active);
		csUtil.SetActivate(m_objBox_PopGold, m_objBtn_LvUp.active);
		
		if(m_objBtn_BuyNow.active)
		{
			// The popcorn price is indexed by the rank of the selected inventory pet.
			m_nPrice_PopCorn = 
				csBalance.m_nAryPopCorn_PetPrice[
					csDoc.Get_Inven_Pet(m_EquipPet_Cursor, m_InvenPet_Cursor).m_nRank];
			
			csUtil.SetUILabel_Txt(m_objTxt_Price_PopCorn, m_nPrice_PopCorn.ToString());
		}
		else if(m_objBtn_LvUp.active)
		{
			m_nPrice_Gold = 
				csBalance.GetGold_Pet_LvUp(
					csDoc.m_AryEquipPet[m_EquipPet_Cursor].m_nRank,
					csDoc.m_AryEquipPet[m_EquipPet_Cursor].m_nLevel);
			
			csUtil.SetUILabel_Txt(m_objTxt_Price_Gold, m_nPrice_Gold.ToString());
		}
		
		for(int i=0; i<csBalance.MAX_KIND_PET; ++i)
		{
			bool bIsActivate = (i == m_EquipPet_Cursor) ? true : false;
			
			csUtil.SetActivate(m_objAryEquip_Pet_Cursor[i], bIsActivate);
			csUtil.SetActivate(m_objAryRank_Pet[i], bIsActivate);

			if(bIsActivate)
			{
				// Inventory pets are stored flat, with stride MAX_KIND_PET per rank. If
				// MAX_KIND_PET were 4, kind 1 would use indices 1, 5, 9 and so on; a lock shows
				// for each slot that is not awake.
				int cursor = i;
				
				for(int j=0; j<csBalance.MAX_PET_RANK; ++j)
				{
					csUtil.SetActivate(m_objAryPetRank_Lock[j], !csDoc.m_AryInvenPet[cursor].m_bIsAwake);
					cursor += csBalance.MAX_KIND_PET;
				}
			}
		}
		
		// Per-rank level labels and the slot cursor are shown only while a pet is selected.
		if(m_EquipPet_Cursor != -1)
		{
			for(int i=0; i<csBalance.MAX_PET_RANK; ++i)
			{
				csUtil.SetActivate(m_objAryPetRank_Gamma[i], false);
				csUtil.SetActivate(m_objAryTxt_PetRank_Level[i], true);
				csUtil.SetActivate(m_objAryPetRank_Cursor[i], (i == m_InvenPet_Cursor));
			}
		}
		else
		{
			for(int i=0; i<csBalance.MAX_PET_RANK; ++i)
			{
				csUtil.SetActivate(m_objAryPetRank_Lock[i], false);
				csUtil.SetActivate(m_objAryPetRank_Gamma[i], false);
				csUtil.SetActivate(m_objAryTxt_PetRank_Level[i], false);
				csUtil.SetActivate(m_objAryPetRank_Cursor[i], false);
			}
		}

		Reset_InfoWindow_Txt();
		
		m_bIsResetWnd = false;
	}
	
	private void Reset_InfoWindow_Txt()
	{
		if(m_CurWnd != csMenu_MyItem.Wnd.NONE)
		{
			switch(m_CurWnd)
			{
				case Wnd.ITEM:
					csUtil.SetUILabel_Txt(m_objTxt_Name, csHanGul.Get(csHanGul.List.ITEM_0 + m_Item_Cursor));
					
					// Each item owns two consecutive info strings starting at ITEM_0_INFO_0 + 2 ×
					// cursor. For example, item 3 reads entries +6 and +7, and the third line is
					// blanked.
					csHanGul.List listStartInfo = csHanGul.List.ITEM_0_INFO_0 + m_Item_Cursor * 2;
					for(int i=0; i<2; ++i)
					{
						csUtil.SetUILabel_Txt(m_objAryTxt_Info[i], csHanGul.Get(listStartInfo));
						listStartInfo = listStartInfo + 1;
					}
					
					csUtil.SetUILabel_Txt(m_objAryTxt_Info[2], string.Empty);
					break;
					
				case Wnd.EQUIP_PET:
					if(m_EquipPet_Cursor != -1)
					{
						int rank = csDoc.m_AryEquipPet[m_EquipPet_Cursor].m_nRank;
						// An unranked pet is named and described as rank 0.
						if(rank == -1)
						{ rank = 0; }
						
						
						csUtil.SetUILabel_Txt(m_objTxt_Name, 
							csHanGul.Get(csHanGul.List.PET_0 + m_EquipPet_Cursor) + 
							csHanGul.Get(csHanGul.List.PET_RANK_0 + rank));
						
						csMenuMng.Reset_InfoWindow_PetSkill_Txt(m_objAryTxt_Info, m_EquipPet_Cursor, rank);
					}
					break;
					
				case Wnd.RANK_PET:
					if(m_EquipPet_Cursor != -1 && m_InvenPet_Cursor != -1)
					{
						csUtil.SetUILabel_Txt(m_objTxt_Name, 
							csHanGul.Get(csHanGul.List.PET_0 + m_EquipPet_Cursor) + 
							csHanGul.Get(csHanGul.List.PET_RANK_0 + m_InvenPet_Cursor));
						
						// 한단계 낮은 펫의 등급이 승급되지 않았다면,
						if( m_InvenPet_Cursor > 0 && 
						    !csDoc.Get_Inven_Pet(m_EquipPet_Cursor, m_InvenPet_Cursor).m_bIsAwake && 
						    !csDoc.Get_Inven_Pet(m_EquipPet_Cursor, m_InvenPet_Cursor-1).m_bIsAwake)
						{
							string str = 
								string.Format("{0} {1} {2} {3}",
											  csHanGul.Get(csHanGul.List.MARK_CONSULT),
											  csHanGul.Get(csHanGul.List.PET_RANK_EX_0 + m_InvenPet_Cursor),
											  csHanGul.Get(csHanGul.List.PET_0 + m_EquipPet_Cursor),
											  csHanGul.Get(csHanGul.List.UPPER_PET_CAN_NOT_BUY_0));
							
							csUtil.SetUILabel_Txt(m_objAryTxt_Info[0], str);
							csUtil.SetUILabel_Txt(m_objAryTxt_Info[1], 
								string.Format("    {0}", csHanGul.Get(csHanGul.List.UPPER_PET_CAN_NOT_BUY_1)));
							csUtil.SetUILabel_Txt(m_objAryTxt_Info[2], string.Empty);
						}
						else
						{
							csMenuMng.Reset_InfoWindow_PetSkill_Txt(m_objAryTxt_Info, m_EquipPet_Cursor, m_InvenPet_Cursor);
						}
					}
					break;
			}
		}
	}
	
	#region Reset
	
	/// <summary>
	/// Item counts mirror the equip flags, 1 when equipped and 0 otherwise, and the matching icon
	/// is swapped in.
	/// </summary>
	private void Reset_Item()
	{
		for(int i=0; i<csBalance.MAX_CNT_ITEMS; ++i)
		{
			if(csDoc.m_bAryItemEquip[i])
			{
				csDoc.m_nAryItem[i] = 1;
				
				csUtil.SetActivate(m_objAryItemDisable[i], false);
				csUtil.SetActivate(m_objAryItemEnable[i], true);
			}
			else
			{
				csDoc.m_nAryItem[i] = 0;
				
				csUtil.SetActivate(m_objAryItemDisable[i], true);
				csUtil.SetActivate(m_objAryItemEnable[i], false);
			}
		}
		
		m_bIsResetItem = false;
	}
	
	private void Reset_Pet()
	{
		for(int i=0; i<csBalance.MAX_KIND_PET; ++i)
		{ m_csAryUIPet[i].Set_Rank(csDoc.m_AryEquipPet[i].m_nRank); }
		
		m_bIsResetPet = false;
	}
	
	private void Reset_Level()
	{		
		for(int i=0; i<csBalance.MAX_KIND_PET; ++i)
		{
			// Pets at level 0 or below show an empty level label.
			if(csDoc.m_AryEquipPet[i].m_nLevel > 0)
			{
				csUtil.SetUILabel_Txt(m_objAryTxt_Equip_PetLevel[i], 
					csHanGul.Get(csHanGul.List.MARK_LV) + csDoc.m_AryEquipPet[i].m_nLevel);
			}
			else
			{
				csUtil.SetUILabel_Txt(m_objAryTxt_Equip_PetLevel[i], string.Empty);
			}
		}
		
		if(m_EquipPet_Cursor != -1)
		{
			for(int i=0; i<csBalance.MAX_PET_RANK; ++i)
			{ 
				csUtil.SetUILabel_Txt(m_objAryTxt_PetRank_Level[i], 
					csHanGul.Get(csHanGul.List.MARK_LV) +
					csDoc.Get_Inven_Pet(m_EquipPet_Cursor, i).m_nLevel);
			}
		}
		
		m_bIsResetLevel = false;
	}
	
	#endregion
	
	#region NetReq
	
	public void NetReq_StartGame()
	{
		// Each equipped item and each ranked pet adds a repeated "itemList" or "petList" field.
		string strURL = csNetMng.m_strServerURL + "/Game/StartGame";
		WWWForm form = new WWWForm();
		
		for(int i=0; i<csBalance.MAX_CNT_ITEMS; ++i)
		{
			if(csDoc.m_bAryItemEquip[i])
			{
				form.AddField("itemList", ((int)csCommon.m_AryItem_ItemCode[i]).ToString());
			}
		}
		
		for(int i=0; i<csBalance.MAX_KIND_PET; ++i)
		{
			int nRank = csDoc.m_AryEquipPet[i].m_nRank;
			if(nRank > -1)
			{
				form.AddField("petList", 
					((int)csCommon.m_AryAryPetInven_ItemCode[nRank, i]).ToString());
			}
		}
		
		m_bIsNetReq_StartGame = true;
		
		csAppMng.m_csNetMng.Connect(
			strURL,
			form,
			OnComplete_StartGame,
			null,
			"Connecting...",
			string.Empty,
			false
		);
	}
	
	void OnComplete_StartGame(SimpleJSON.JSONNode root)
	{
		// The flag is cleared before the response is parsed.
		m_bIsNetReq_StartGame = false;
		
		try
		{
			// A missing or unreadable key is swallowed, leaving m_strScoreID unchanged, and the
			// finally block still starts the game.
			csDoc.m_strScoreID = root[STR_SCORE_ID].Value.ToString();
		}
		catch
		{}
		finally
		{
			// Gold is reduced locally by the total price of the equipped items and clamped at 0.
			// For example, 100 gold with items costing 60 and 80 gives -40, which becomes 0.
			for(int i=0; i<csBalance.MAX_CNT_ITEMS; ++i)
			{
				if(csDoc.m_bAryItemEquip[i])
				{ csDoc.m_nGold -= csBalance.m_nAryItemPrice[i]; }
			}
			
			if(csDoc.m_nGold < 0) { csDoc.m_nGold = 0; }
			
			csDoc.Take_Item(csCommon.ItemCode.GGUM, -1, true, false);
			
			csDoc.Add_PlayCnt();
			csDoc.m_bIsFreeTrialGame = false;
			
			// The scene switch comes last, after all document updates.
			csAppMng.m_Inst.Change_Scene(csAppMng.Scene.GAME, true, true);
		}
	}
	
	#endregion
}
