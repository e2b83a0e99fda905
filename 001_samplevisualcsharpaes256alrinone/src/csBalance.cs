/*
 * Holds the game's balance numbers as static fields with built-in defaults, and static formulas
 * that turn them into pet attack power, stats, block bonus, level-up gold and friend score. The
 * singleton set in Awake runs a chain of server requests. NetReq_GetBalance_Game fetches pet and
 * match values, and its handler calls NetReq_GetCodeTable when the scene is TITLE. That handler
 * overwrites purchase, time and invite values, passes the root to the shop manager, then requests
 * the basic mission list. Both handlers swallow every exception, so fields assigned before a
 * failure keep their new values and the rest keep their old ones.
 */
using System;
using UnityEngine;

using SimpleJSON;

public partial class csBalance : MonoBehaviour {
	/// <summary>
	/// JSON keys for the server arrays that are copied element by element into the pet tables
	/// below.
	/// </summary>
	private	const string		STR_JSON_ROOT_LIST_PET_RANK_AP			= "m_nAryPet_Rank_AP";
	private	const string		STR_JSON_ROOT_LIST_PET_DIV_STAT			= "m_fAryPet_Div_Stat";
	private	const string		STR_JSON_ROOT_LIST_PET_BLOCK_BONUS_START= "m_nAryPet_Block_Bonus_Start";
	private	const string		STR_JSON_ROOT_LIST_PET_BLOCK_BONUS_GAP	= "m_nAryPet_Block_Bonus_Gap";
	private	const string		STR_JSON_ROOT_LIST_INVITE_REWARD 		= "InvitationRewardList";

	/// <summary>
	/// Assigned in Awake; only the network methods need the instance, while the formulas are
	/// static.
	/// </summary>
	public	static	csBalance	m_Inst;

	//============================================================
	// Count

	public	const	int			MAX_GGUM							= csCommon.MAX_UI_ICON_GGUM;	// 꾹 최대 갯수
	public	const	int			MAX_KIND_PET						= csCommon.MAX_BLOCK_TYPE;		// 등급별 펫 종류 (블럭 색)
	public	const	int			MAX_PET_RANK							= csCommon.MAX_PET_RANK;		// 펫 등급 수
	public	const	int			MAX_CNT_ITEMS						= csCommon.MAX_ITEM_TYPE;		// 아이템 종류
	public	const	int			MAX_PLAYER_ITEMS					= MAX_CNT_ITEMS;				// 게스트, 무료체험에 지급하는 아이템

	//============================================================
	// Pet

	private	static	int[]		m_nAryPet_Rank_AP 				= {	3	,	5	,	8	};
	/// <summary>
	/// Indexed by block type in GetPet_Stat, where AP is divided by the entry; the server can
	/// overwrite entries but never change the length of five.
	/// </summary>
	private	static	float[]		m_fAryPet_Div_Stat 				= {	1.6f,
																	30	,	//Pair
																	4.8f,
																	30	,	//Pair
																	1.2f};
	/// <summary>
	/// Start and gap are indexed by rank, so a rank's bonus begins at its start and rises by its
	/// gap per level.
	/// </summary>
	private	static	int[]		m_nAryPet_Block_Bonus_Start	 	= {	0	,	90	,	390	};
	private	static	int[]		m_nAryPet_Block_Bonus_Gap	 	= {	3	,	10	,	27	};


	//============================================================
	// Match Balance

	public	static	float		FRIEND_SCORE_RATIO					= 0.0025f;	//	( store )

	public	static	float		DELAY_CREATE_ITEM_BLOCK_KINGBOMB	= 60;
	public	static	float		DELAY_CREATE_ITEM_BLOCK_SAMEBLOCK	= 40;
	public	static	float		ITEM_SCORE_RATIO_SAMEBLOCK			= 2;

	public	static	float		DEFAULT_RADIUS_SCALE				= 1.1f;
	public	static	float		ITEM_MAGIC_FINGER_ADD_RADIUS_SCALE	= 1.3f;		//	Radius * nRadiusScale

	public	static	int			MAX_BLOCK_NUM 						= 50;
	public	static	int			MIN_PRODUCT_NUM						= 1;

	public	static	float		MAX_PLAY_TIME_DEFAULT 				= 60f;
	public	static	float		ITEM_ADD_PLAY_TIME					= 20f;

	public	static	float		MAX_BOMB_GAGE_POINT					= 5000;
	public	static	float		BOMB_GAGE_POINT_BONUS				= 0.1f;

	public	static	float		SCORE_BLOCK							= 100;
	public	static	float		SCORE_BONUS							= 0.2f;

	public	static	float		SCORE_START_CREATE_COIN				= 3000f;
	public	static	float		SCORE_RATIO_CREATE_COIN				= 1.5f;

	public	static	float		ALLCLEAR_SCORE_RATIO				= 3;

	//============================================================
	// Purchase Balance

	// POPCORN
	public	static	int			MAX_PET_LEVEL						= 30;
	public	static	int[]		m_nAryPopCorn_PetPrice				= { 10, 30, 70 };

	public	static	int			PET_LV_UP_GOLD_GAP_LEVEL		= 200;		//	( store )
	public	static	int			PET_LV_UP_GOLD_GAP_RANK			= 50;		//	( store )
	

	// GOLD
	public	static	int[]		m_nAryItemPrice						= { 500, 300, 1200, 1500 };
	//					= { ENERGY , DROP	, MAGIC, MENTOS};
	public	static	int			ITEM_PRICE_CONTINUE					= 5;
	public	static	int			ITEM_PRICE_ALLCLEAR					= 2;
	public	static	int			GACHASHOP_PRICE_GOLD				= 500;

	// COUPON
	public	static	int			GACHASHOP_PRICE_COUPON				= 20;		//	( store )

	//============================================================
	// TIME

	public	static	TimeSpan	MAX_TIME_ENABLE_GIFT_GGUM 			= new TimeSpan(8, 0, 0);	
	public	static	TimeSpan	MAX_TIME_ENABLE_PESTER_GGUM 		= new TimeSpan(8, 0, 0);
	
	// Invite
	public	static	int[]		m_nAryInviteReward_Count 		=	{	5	,	10	,	15	,	20	,	30	,  40  }; 
	public	static	csCommon.ItemCode[] m_AryInviteReward_ItemCode 	= {	
		csCommon.ItemCode.COUPON,	// 5
		csCommon.ItemCode.GOLD	,	// 10
		csCommon.ItemCode.COUPON,	// 15
		csCommon.ItemCode.GOLD	,	// 20
		csCommon.ItemCode.POPCORN,	// 30
		csCommon.ItemCode.POPCORN	// 40
	};
	public	static	int[]		m_nAryInviteReward_ItemAmount =	{
		20	, 		// 5
		1250, 		// 10
		70	,		// 15
		3000,		// 20
		10	,		// 30
		20			// 40
	};
	public static int   MAX_INVITE_CNT_1DAY 				= 30;			// 1일 최대 초대 횟수
	public static int   INVITE_SAME_PEOPLE_DELAY			= 31;			// 같은 사람에게 초대하려는 경우 불가 지정 일수
	public	static	TimeSpan	MAX_TIME_REGEN_GGUM				= new TimeSpan(0, 20, 0);			// 소셜케어 -> 꾹 갯수 충전을 위한시간( Addded 2013. Dec. 02 )
	public	static	TimeSpan	MAX_TIME_REGEN_FREE_TRIAL_GAME = new TimeSpan(24, 0, 0);			// 매일 Free 팝콘 지급 ( Addded 2013. Dec. 02 )

	

	//============================================================



	void Awake()
	{
		m_Inst = this;
	}

	//============================================================
	// Function : Pet

	public	static	int 	GetPet_AP( int _nRank, int _nLevel )
	{
		// AP grows linearly with level, and rank indexes a three-entry table, so it must be 0 to
		// 2; e.g. rank 2, level 10 gives 8 * 10 = 80.
		return	m_nAryPet_Rank_AP[_nRank] * _nLevel;
	}
	public	static	float 	GetPet_Stat( int _nBlockType, int _nAP )
	{
		// Integer AP divided by a float gives a float; e.g. 15 AP on block type 0 gives 15 / 1.6 =
		// 9.375.
		return	(_nAP / m_fAryPet_Div_Stat[_nBlockType]);
	}
	public	static	float 	GetPet_Stat( int _nBlockType, int _nRank, int _nLevel )
	{
		// Same division with AP computed first; e.g. rank 0, level 4 gives AP 12, and on block
		// type 2 that is 12 / 4.8 = 2.5.
		return	(GetPet_AP(_nRank,_nLevel) / m_fAryPet_Div_Stat[_nBlockType]);
	}
	public	static	int 	GetPet_Block_Bonus( int _nRank, int _nLevel )
	{
		// E.g. rank 1, level 5 with the defaults gives 90 + 5 * 10 = 140.
		return	m_nAryPet_Block_Bonus_Start[ _nRank ] + ( _nLevel * m_nAryPet_Block_Bonus_Gap[ _nRank ] );
	}
	public	static	int 	GetGold_Pet_LvUp( int _nRank, int _nLevel )
	{
		// Cost scales with level and rises per rank; e.g. rank 1, level 3 gives 3 * (200 + 1 * 50)
		// = 750 with the defaults.
		return	_nLevel * ( PET_LV_UP_GOLD_GAP_LEVEL + _nRank * PET_LV_UP_GOLD_GAP_RANK );
	}

	//============================================================
	// Function : Balance

	public	static	float	Get_Friend_Score( float _fScore, int _nNumFriend )
	{
		// E.g. score 10000 with 4 friends gives 10000 * 4 * 0.0025 = 100.
		return	( _fScore * _nNumFriend * FRIEND_SCORE_RATIO );
	}

	//============================================================
	// Function : Purchase

	public	static	int		Get_EquipItem_Price( )
	{
		int		nRet = 0;

		// Sums prices of equipped items among the first four slots, matching the four prices; e.g.
		// slots 0 and 2 equipped give 500 + 1200 = 1700.
		for(int n=0; n<4; ++n)	{
			if( csDoc.m_bAryItemEquip[n] )
				nRet += m_nAryItemPrice[n];
		}

		return	nRet;
	}

	//============================================================
	// Function : Network

	public	void		NetReq_GetBalance_Game()
	{
		// Clears any open popup before the request starts.
		csPopupMng.m_Inst.Close_Popup();

		string strURL = csNetMng.m_strServerURL + "/Precheck/GetBalanceData";

		// OnComplete_GetBalance_Game is passed as the callback that receives the parsed JSON root.
		csNetMng.m_Inst.Connect(strURL, null, OnComplete_GetBalance_Game, null);
	}
	private	void		OnComplete_GetBalance_Game( JSONNode root )
	{
		try{
			JSONNode xAryNode;
			int nNum;

			// Data From Server
			if( root[STR_JSON_ROOT_LIST_PET_RANK_AP] != null ){
				xAryNode = root[STR_JSON_ROOT_LIST_PET_RANK_AP];

				// Taking the smaller length keeps the copy inside both arrays: a longer server
				// list is cut off, and a shorter one leaves the trailing defaults in place.
				nNum = Mathf.Min( m_nAryPet_Rank_AP.Length, xAryNode.Count );
				for(int n=0; n<nNum; ++n){
					m_nAryPet_Rank_AP[ n ] = xAryNode[n].AsInt;	
				}
			}
			if( root[STR_JSON_ROOT_LIST_PET_DIV_STAT] != null ){
				xAryNode = root[STR_JSON_ROOT_LIST_PET_DIV_STAT];

				nNum = Mathf.Min( m_fAryPet_Div_Stat.Length, xAryNode.Count );
				for(int n=0; n<nNum; ++n){
					m_fAryPet_Div_Stat[ n ] = xAryNode[n].AsFloat;	
				}
			}
			if( root[STR_JSON_ROOT_LIST_PET_BLOCK_BONUS_START] != null ){
				xAryNode = root[STR_JSON_ROOT_LIST_PET_BLOCK_BONUS_START];

				nNum = Mathf.Min( m_nAryPet_Block_Bonus_Start.Length, xAryNode.Count );
				for(int n=0; n<nNum; ++n){
					m_nAryPet_Block_Bonus_Start[ n ] = xAryNode[n].AsInt;	
				}
			}
			if( root[STR_JSON_ROOT_LIST_PET_BLOCK_BONUS_GAP] != null ){
				xAryNode = root[STR_JSON_ROOT_LIST_PET_BLOCK_BONUS_GAP];

				nNum = Mathf.Min( m_nAryPet_Block_Bonus_Gap.Length, xAryNode.Count );
				for(int n=0; n<nNum; ++n){
					m_nAryPet_Block_Bonus_Gap[ n ] = xAryNode[n].AsInt;	
				}
			}

			// Unlike the arrays above, these scalars have no presence check, so each takes
			// whatever AsFloat or AsInt yields for its key.
			FRIEND_SCORE_RATIO 					= root["m_FRIEND_SCORE_RATIO"].AsFloat;
			DELAY_CREATE_ITEM_BLOCK_KINGBOMB	= root["m_DELAY_CREATE_ITEM_BLOCK_KINGBOMB"].AsFloat;
			DELAY_CREATE_ITEM_BLOCK_SAMEBLOCK	= root["m_DELAY_CREATE_ITEM_BLOCK_SAMEBLOCK"].AsFloat;
			ITEM_SCORE_RATIO_SAMEBLOCK			= root["m_ITEM_SCORE_RATIO_SAMEBLOCK"].AsFloat;
			DEFAULT_RADIUS_SCALE				= root["m_DEFAULT_RADIUS_SCALE"].AsFloat;
			ITEM_MAGIC_FINGER_ADD_RADIUS_SCALE	= root["m_ITEM_MAGIC_FINGER_ADD_RADIUS_SCALE"].AsFloat;
			MAX_BLOCK_NUM 						= root["m_MAX_BLOCK_NUM"].AsInt;
			MIN_PRODUCT_NUM						= root["m_MIN_PRODUCT_NUM"].AsInt;
			MAX_PLAY_TIME_DEFAULT				= root["m_MAX_PLAY_TIME_DEFAULT"].AsFloat;
			ITEM_ADD_PLAY_TIME					= root["m_ITEM_ADD_PLAY_TIME"].AsFloat;
			MAX_BOMB_GAGE_POINT					= root["m_MAX_BOMB_GAGE_POINT"].AsFloat;
			BOMB_GAGE_POINT_BONUS				= root["m_BOMB_GAGE_POINT_BONUS"].AsFloat;
			SCORE_BLOCK							= root["m_SCORE_BLOCK"].AsFloat;
			SCORE_BONUS							= root["m_SCORE_BONUS"].AsFloat;
			SCORE_START_CREATE_COIN				= root["m_SCORE_START_CREATE_COIN"].AsFloat;
			SCORE_RATIO_CREATE_COIN				= root["m_SCORE_RATIO_CREATE_COIN"].AsFloat;
			ALLCLEAR_SCORE_RATIO				= root["m_ALLCLEAR_SCORE_RATIO"].AsFloat;
		}
		catch{}
		finally{
			// The finally block runs even after a swallowed exception, so the code table is
			// requested whether or not parsing succeeded, but only from the title scene.
			if( csAppMng.m_Cur_Scene == csAppMng.Scene.TITLE ){
				NetReq_GetCodeTable();
			}
		}
	}

	public	void		NetReq_GetCodeTable()
	{
		csPopupMng.m_Inst.Close_Popup();

		string strURL = csNetMng.m_strServerURL + "/Precheck/GetCodeTableData";

		csNetMng.m_Inst.Connect(strURL, null, OnComplete_GetCodeTable, null);
	}

    public void OnComplete_GetCodeTable(JSONNode root)
    {
		try{
			// Code Table 을 통한 밸런스 조절 
			MAX_PET_LEVEL					= root["MaxPetLevel"].AsInt;
			// These feed GetGold_Pet_LvUp, so a change here changes every later level-up price.
			PET_LV_UP_GOLD_GAP_LEVEL		= root["PetLevelupPrice"].AsInt;
			PET_LV_UP_GOLD_GAP_RANK			= root["PetLevelupRank"].AsInt;
			GACHASHOP_PRICE_GOLD			= root["GachaPriceForGold"].AsInt;
			GACHASHOP_PRICE_COUPON			= root["GachaPriceForCoupon"].AsInt;
			// Units differ: the gift, pester and free-trial delays are read as hours, and social
			// coin regen as minutes; e.g. a value of 8 becomes eight hours here.
			MAX_TIME_ENABLE_GIFT_GGUM		= TimeSpan.FromHours( root["SendSocialCoinDelay"].AsDouble );
			MAX_TIME_ENABLE_PESTER_GGUM		= TimeSpan.FromHours( root["PesterSocialCoinDelay"].AsDouble );
			MAX_TIME_REGEN_GGUM				= TimeSpan.FromMinutes( root["NextGenTimeForSocialCoin"].AsDouble );		// 소셜케어 -> 꾹 갯수 충전을 위한시간( Addded 2013. Dec. 02 )
			MAX_TIME_REGEN_FREE_TRIAL_GAME	= TimeSpan.FromHours( root["NextGenTimeForFreeTrialGame"].AsDouble );		// 매일 Free 팝콘 지급 ( Addded 2013. Dec. 02 )
			INVITE_SAME_PEOPLE_DELAY		= root["InvitationDelay"].AsInt;											// 같은 사람에게 초대하려는 경우 불가 지정 일수
			MAX_INVITE_CNT_1DAY				= root["InvitationLimitPerDay"].AsInt;										// 1일 최대 초대 횟수	

			// ShopItem
			if( root[STR_JSON_ROOT_LIST_INVITE_REWARD] != null ){
				JSONNode	xAryNode = root[STR_JSON_ROOT_LIST_INVITE_REWARD];
				// Only the count array's length bounds the loop, and all three reward arrays start
				// with six entries, so a longer server list is cut off after six.
				int		nNum = Mathf.Min( m_nAryInviteReward_Count.Length, xAryNode.Count );
				JSONNode	xNode;
				for(int n=0; n<nNum; ++n){
					xNode											= xAryNode[n];
					m_nAryInviteReward_Count[n]						= xNode["InvitationCount"].AsInt;
					// A C# enum cast accepts any int, so an unknown reward code is stored as it
					// is.
					m_AryInviteReward_ItemCode[n]					= ( csCommon.ItemCode )xNode["RewardItemCode"].AsInt;
					m_nAryInviteReward_ItemAmount[n]				= xNode["RewardItemAmount"].AsInt;
				}
			}

			// Gacha Shop Item Code
			csShopMng.m_Inst.Reset_ShopInfo( root );
		}
		catch{}
		finally{
			// 임시 미션 코드 - PM 이 미션에 대한 UI 를 기한내에 못주므로, 급한대로 우선은 타이틀 진입 후 요청하도록 하겠다
			if( csAppMng.m_Cur_Scene == csAppMng.Scene.TITLE ){
				// Ends the request chain started by NetReq_GetBalance_Game; it also runs after a
				// failure, and only while still on the title scene.
				csAppMng.m_csMissionMng.NetReq_List_Basic();
			}
		}
    }





	//============================================================


}
