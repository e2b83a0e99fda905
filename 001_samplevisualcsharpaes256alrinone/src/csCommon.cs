/*
 * Holds game-wide constants, enums and lookup tables, plus static helpers that turn an ItemCode
 * into display text through csHanGul lookups. Item codes are grouped by numeric range, and each
 * helper chooses its branch by ordered comparisons. Codes below PET_NM_0 are treated as goods and
 * indexed from ITEM_POPCORN. Codes from PET_NM_0 to PET_LG_4 are split into a rank index from 0 to
 * 2 and a pet index from 0 to 4. NONE and any code above PET_LG_4 produce an empty string.
 * GetMsg_GettingItem also reads the pet inventory through csDoc to choose between two message
 * templates.
 */
using UnityEngine;

public class csCommon{
//Tag.
public const int NONE = -1;
/// <summary>
/// These strings serve as tag names, so each value has to match its tag exactly, including case.
/// </summary>
public const string TAG_GAME_CURSOR = "GameCursor";
public const string TAG_BLOCK_MAKER = "BlockMaker";
public const string TAG_BLOCK = "Block";
public const string TAG_EFFECT = "Effect";
public const string TAG_GUI = "GUI";
public const string TAG_WALL = "Wall";
public const string TAG_GAME_MNG = "GameMng";
public const string TAG_APP_MNG	= "AppMng";
public const string TAG_READY_GO = "ReadyGo";
public const string TAG_GUI_BOMB_BLOCK = "GUI_Bomb_Block";
public const string TAG_GUI_BOMB = "GUI_Bomb";
public const string TAG_EFT_FEVER = "Eft_Fever";
public const string TAG_GUI_COMBO = "GUI_Combo";
public const string TAG_GUI_PET = "GUI_Pet";
public const string TAG_FINISH_STATE_OBJ = "FinishStateObject";
public const string TAG_GACHABALL = "GachaBall";
public const string TAG_MENU_MNG = "MenuMng";
public const string TAG_LIST_INVITE = "ListInvite";
public const string TAG_AREA_SCROLLVIEW_RANK 				= "Area_ScrollView_Rank";
public const string TAG_AREA_SCROLLVIEW_INVITE 				= "Area_ScrollView_Invite";
public const string TAG_AREA_SCROLLVIEW_MISSION_EVENT	= "Area_ScrollView_Mission_Event";
public const string TAG_AREA_SCROLLVIEW_MISSION_WEEKLY	= "Area_ScrollView_Mission_Weekly";
public const string TAG_AREA_SCROLLVIEW_MISSION_DAILY	= "Area_ScrollView_Mission_Daily";
public const string TAG_AREA_SCROLLVIEW_MISSION_BASIC	= "Area_ScrollView_Mission_Basic";
public const string TAG_ICON_MISSION_COMPLETED			= "Icon_Mission_Completed";
public const string TAG_ICON_GIFT_RECV				= "Icon_Gift_Recv";
public const string TAG_AREA_SCROLLVIEW_GIFT			= "Area_ScrollView_Gift";

//Layer.
public const int LAYER_IDX_BLOCK = 256;		//블록의 Layer Idx.

//Block 종류.
public const int BLOCK_TYPE_RED			= 0;
/// <summary>
/// Block types run from 0 to 4, and MAX_BLOCK_TYPE (5) is their count, usable as an exclusive
/// bound.
/// </summary>
public const int BLOCK_TYPE_PINK		= 1;
public const int BLOCK_TYPE_YELLOW		= 2;
public const int BLOCK_TYPE_GREEN		= 3;
public const int BLOCK_TYPE_BLUE		= 4;
public const int MAX_BLOCK_TYPE			= 5;

//Pet 등급 종류.
public const int PET_RANK_ZOMBIE		= -1;
/// <summary>
/// Ranks 0 to 2 match the rank index computed by the pet helpers below and the row order of
/// m_AryAryPetInven_ItemCode. ZOMBIE (-1) falls outside that range.
/// </summary>
public const int PET_RANK_NORMAL		= 0;
public const int PET_RANK_RARE			= 1;
public const int PET_RANK_LEGEND		= 2;
public const int MAX_PET_RANK			= 3;

//Pet Type 종류.
public const int MAX_PET_TYPE			= 15;

/// <summary>
/// The helpers classify codes by less-than and greater-than comparisons, so a new code has to fall
/// inside the numeric range of its group.
/// </summary>
public enum ItemCode{
	NONE						= 0,
	//재화 종류.
	POPCORN						= 1,
	GOLD						= 2,
	GGUM						= 3,
	COUPON						= 4,
	
	//상점 종류.---------------
	SHOP_POPCORN				= 101,
	SHOP_POPCORN_2				= 102,
	SHOP_POPCORN_3				= 103,
	SHOP_POPCORN_4				= 104,
	SHOP_POPCORN_5				= 105,
	SHOP_GOLD					= 201,
	SHOP_GGUM					= 301,
	
	//PET 종류.-----------------
	PET_NM_0	= 1001,
	PET_NM_1	= 1002,
	PET_NM_2	= 1003,
	PET_NM_3	= 1004,
	PET_NM_4	= 1005,

	PET_RA_0	= 2001,
	PET_RA_1	= 2002,
	PET_RA_2	= 2003,
	PET_RA_3	= 2004,
	PET_RA_4	= 2005,

	PET_LG_0	= 3001,
	PET_LG_1	= 3002,
	PET_LG_2	= 3003,
	PET_LG_3	= 3004,
	PET_LG_4	= 3005,
	
	//아이템 종류.-------------
	KING_BOMB					= 10001,
	/// <summary>
	/// Item codes from 10001 to 10004 appear in m_AryItem_ItemCode in the same order as the
	/// ITEM_TYPE_* indices.
	/// </summary>
	SAME_BLOCK					= 10002,
	MAGIC_FINGER				= 10003,
	ADD_TIME					= 10004,
	
	/// <summary>
	/// These codes, like all codes above PET_LG_4, make the text helpers return an empty string.
	/// </summary>
	FIN_CONTINUE				= 10005,
	FIN_ALL_CLEAR				= 10006,
}

//Touch 상태값.
public enum TouchSts
{
	TOUCH_IDLE,
	TOUCH_DOWN,
	TOUCH_UP,
}

//상점 종류 (csShopMng.Mode 순서), Item_Misc_Start 부터는 재화가 아닌 ItemCode.
public enum ItemType { CASH, GOLD, COIN, Item_Misc_Start = (int)ItemCode.COUPON + 1 }

//펫 효과 종류 (Block 종류 순서): 블랙홀%, 피버 시간, 골드, 게임 시간, 폭탄 게이지%.
public enum BlockType { ATK, WAIT, ITEM, FALL, MORE }

//Ani Clip.
public const string ANI_CLIP_IDLE	= "Idle";
/// <summary>
/// These values are the same strings that csCharAni passes to Play.
/// </summary>
public const string ANI_CLIP_BORE	= "Bore";
public const string ANI_CLIP_SELECT = "Select";
public const string ANI_CLIP_ZOMBIE = "Zombie";

//Item 종류.
public const int ITEM_TYPE_KING_BOMB	= 0;
/// <summary>
/// Each index selects its code from m_AryItem_ItemCode, e.g. ITEM_TYPE_ADD_TIME (3) gives
/// ItemCode.ADD_TIME.
/// </summary>
public const int ITEM_TYPE_SAME_BLOCK	= 1;
public const int ITEM_TYPE_MAGIC_FINGER	= 2;
public const int ITEM_TYPE_ADD_TIME		= 3;
public const int MAX_ITEM_TYPE			= 4;

/// <summary>
/// A far-off position with y at 10000. Because it is static but not readonly, any code can reassign
/// it.
/// </summary>
public static Vector3 HIDE_POS = new Vector3(0, 10000, 0);

//Enum, String 변환 사용 안함. :예방.
public static readonly ItemCode[,] m_AryAryPetInven_ItemCode = new ItemCode[,]{
	{ItemCode.PET_NM_0, ItemCode.PET_NM_1, ItemCode.PET_NM_2, ItemCode.PET_NM_3, ItemCode.PET_NM_4},
	{ItemCode.PET_RA_0, ItemCode.PET_RA_1, ItemCode.PET_RA_2, ItemCode.PET_RA_3, ItemCode.PET_RA_4},
	{ItemCode.PET_LG_0, ItemCode.PET_LG_1, ItemCode.PET_LG_2, ItemCode.PET_LG_3, ItemCode.PET_LG_4}
};

//Enum, String 변환 사용 안함. :예방.
public static readonly ItemCode[] m_AryItem_ItemCode = new ItemCode[]{ItemCode.KING_BOMB, ItemCode.SAME_BLOCK, ItemCode.MAGIC_FINGER, ItemCode.ADD_TIME};

public const int MAX_SHOW_SCROLLVIEW_LIST		= 6;		//ScrollView 최대로 한번에 보여줄 갯수:;Osiris.prefab -> GrpUI -> icon 갯수
public const int MAX_UI_ICON_GGUM				= 5;

//Item 정보 ----------------------------------
public static string Get_ItemInfo(ItemCode _ItemCode, int _nNum)
{
	string StrInfo = string.Empty;
	
	// Item and finishing codes (10001 and up) exceed PET_LG_4, so they yield an empty string here.
	if(_ItemCode == ItemCode.NONE || _ItemCode > ItemCode.PET_LG_4)
		return StrInfo;
	
	if(_ItemCode < ItemCode.PET_NM_0)
	{
		// The text index is ITEM_POPCORN plus the distance from POPCORN, e.g. GOLD (2) gives
		// ITEM_POPCORN + 1. {1:n0} formats the count with group separators, so 1500 prints as
		// 1,500 under an English-style culture.
		int nIdx = (int)csHanGul.List.ITEM_POPCORN + ((int)_ItemCode-(int)ItemCode.POPCORN);
		StrInfo = string.Format("{0} {1:n0}{2}", 
			csHanGul.Get((csHanGul.List)nIdx), _nNum, csHanGul.Get(csHanGul.List.BUNDLE_NUM));
	}
	else
	{
		//[단][pet_해]
		int nIdx_Type = 2;		//[pet_진].
		// The rank starts at 2 and is lowered by the checks below. For example, PET_RA_3 (2004) is
		// not below 2001 but is below 3001, so it gets rank 1 and base 2001.
		ItemCode Item_Code = ItemCode.PET_LG_0;		//[pet_진].
		if(_ItemCode < ItemCode.PET_RA_0)	{//단
			nIdx_Type = 0;
			Item_Code = ItemCode.PET_NM_0;
		}
		else if(_ItemCode < ItemCode.PET_LG_0) {//해
			nIdx_Type = 1;
			Item_Code = ItemCode.PET_RA_0;
		}
			
		// This is the offset within the rank, from 0 to 4; PET_RA_3 gives 3. The rank and pet
		// indices are added to PET_RANK_0 and PET_0 to find the two names.
		int nIdx_Pet = (int)_ItemCode-(int)Item_Code;

		StrInfo = string.Format("{0} {1}", 
			csHanGul.Get(csHanGul.List.PET_RANK_0+nIdx_Type) , 
			csHanGul.Get(csHanGul.List.PET_0+nIdx_Pet) );
	}
	
	return StrInfo;
}


public static string Get_PetNameByItemCode(ItemCode _ItemCode)
{	
	// Unlike Get_ItemInfo, this accepts only pet codes, so any other code, goods included, returns
	// an empty string.
	if(_ItemCode >= ItemCode.PET_NM_0 && _ItemCode <= ItemCode.PET_LG_4)
	{
		//[단][pet_해]
		int nIdx_Type = 2;		//[pet_진].
		ItemCode Item_Code = ItemCode.PET_LG_0;		//[pet_진].
		if(_ItemCode < ItemCode.PET_RA_0)	{//단
			nIdx_Type = 0;
			Item_Code = ItemCode.PET_NM_0;
		}
		else if(_ItemCode < ItemCode.PET_LG_0) {//해
			nIdx_Type = 1;
			Item_Code = ItemCode.PET_RA_0;
		}
			
		int nIdx_Pet = (int)_ItemCode-(int)Item_Code;

		return string.Format("{0} {1}", 
			csHanGul.Get(csHanGul.List.PET_RANK_0+nIdx_Type) , 
			csHanGul.Get(csHanGul.List.PET_0+nIdx_Pet) );
	}
	else {
		return string.Empty;
	}
}

//획득 메시지 따오기.
//아이템을 획득 하였습니다!!!
public static string GetMsg_GettingItem(ItemCode _ItemCode, int _nNum)
{
	string StrInfo = string.Empty;
	
	if(_ItemCode == ItemCode.NONE || _ItemCode > ItemCode.PET_LG_4)
		return StrInfo;
	
	if(_ItemCode < ItemCode.PET_NM_0)
	{
		int nIdx = (int)csHanGul.List.ITEM_POPCORN + ((int)_ItemCode-(int)ItemCode.POPCORN);
		// The MSG_GETTING_ITEM template receives the item name as {0} and the count as {1}.
		StrInfo = string.Format(csHanGul.Get(csHanGul.List.MSG_GETTING_ITEM), 
			csHanGul.Get((csHanGul.List)nIdx), 
			_nNum);
	}
	else
	{
		//[단][pet_해]
		string StrFormat;	
		int nIdx_Type = 2;		//[pet_진].
		ItemCode Item_Code = ItemCode.PET_LG_0;		//[pet_진].
		if(_ItemCode < ItemCode.PET_RA_0)	{//단
			nIdx_Type = 0;
			Item_Code = ItemCode.PET_NM_0;
		}
		else if(_ItemCode < ItemCode.PET_LG_0) {//해
			nIdx_Type = 1;
			Item_Code = ItemCode.PET_RA_0;
		}
			
		// csDoc.Get_Inven_Pet takes the pet index first and the rank second. An awakened pet
		// switches the message to the level-up template.
		int nIdx_Pet = (int)_ItemCode-(int)Item_Code;
		
		//각성 메시지.
		if(csDoc.Get_Inven_Pet(nIdx_Pet, nIdx_Type).m_bIsAwake)
		{
			StrFormat = csHanGul.Get(csHanGul.List.MSG_GETTING_PET_LV_UP);
		}
		else {
			StrFormat = csHanGul.Get(csHanGul.List.MSG_GETTING_PET);
		}
		
		StrInfo = string.Format(StrFormat, 
			csHanGul.Get(csHanGul.List.PET_RANK_0+nIdx_Type) , 
			csHanGul.Get(csHanGul.List.PET_0+nIdx_Pet) );
	}
	
	return StrInfo;
}


//친구에게 받은 선물 메세지 따오기.
public static string GetMsg_RecvGift(string _strNickName,ItemCode _ItemCode, int _nNum)
{
	string StrInfo = string.Empty;
	
	if(_ItemCode == ItemCode.NONE || _ItemCode > ItemCode.PET_LG_4)
		return StrInfo;
	
	if(_ItemCode < ItemCode.PET_NM_0)
	{
		// The gift template takes the nickname as {0}, the goods name as {1} and the count as {2}.
		int nIdx = (int)csHanGul.List.ITEM_POPCORN + ((int)_ItemCode-(int)ItemCode.POPCORN);
		//[닉네임]님으로 부터 [재료]을(를) [개수]개 선물 받았습니다!
		StrInfo = string.Format(csHanGul.Get(csHanGul.List.MSG_GIFT_RECV_ITEM), 
			_strNickName,
			csHanGul.Get((csHanGul.List)nIdx), 
			_nNum);
	}
	else
	{
		//[단][pet_해]
		int nIdx_Type = 2;		//[pet_진].
		ItemCode Item_Code = ItemCode.PET_LG_0;		//[pet_진].
		if(_ItemCode < ItemCode.PET_RA_0)	{//단
			nIdx_Type = 0;
			Item_Code = ItemCode.PET_NM_0;
		}
		else if(_ItemCode < ItemCode.PET_LG_0) {//해
			nIdx_Type = 1;
			Item_Code = ItemCode.PET_RA_0;
		}
			
		// For pets, the gift template receives the nickname, the rank name and the pet name as {0}
		// to {2}.
		int nIdx_Pet = (int)_ItemCode-(int)Item_Code;
		
		//[닉네임]님으로 부터 [펫속성][펫종족] 펫을 선물 받았습니다!
		StrInfo = string.Format(csHanGul.Get(csHanGul.List.MSG_GIFT_RECV_PET), 
			_strNickName,
			csHanGul.Get(csHanGul.List.PET_RANK_0+nIdx_Type) , 
			csHanGul.Get(csHanGul.List.PET_0+nIdx_Pet) );						
	}
	return StrInfo;
}
}
