/*
 * Holds the player's game state in static fields: score records, play counts, currency balances,
 * item equip flags, equipped and inventory pets, and refill timers. It keeps that state in step
 * with the game server. Awake allocates every pet object and Start calls Init, so the objects
 * exist before any reset writes into them. Take_Item is the shared path for granting or spending
 * currency and for awakening or levelling pets, and the pet-shop callbacks send server results
 * through it. On the title scene the lobby-data callback chains into the pet-list request, whose
 * callback hides the title. Free-trial mode backs up the real equipment before overwriting it, and
 * Restore_OriginalEquip puts it back.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class csDoc : MonoBehaviour
{
	/// <summary>
	/// Set to the active component in Awake. All game state here is static, so only the network
	/// request and callback methods need an instance.
	/// </summary>
	public static csDoc m_Inst = null;

	// 펫 = 블럭 종류 (빨강, 분홍, 노랑, 초록, 파랑)
	public enum ePET { ANGELA, BROTHERHOOD, JACK, DORA, HANS };

	//=================================================================================
	//  J S O N   key
	//=================================================================================
	public static string m_strScoreID = null;
	/// <summary>
	/// Keys read from the lobby-data response. The remaining-time keys hold objects whose Ticks
	/// field gives a span relative to the moment the response is parsed.
	/// </summary>
	const string STR_BEST_SCORE								= "BestScore";
	const string STR_WEEKLY_BEST_SCORE						= "RankScore";

	const string STR_TOTAL_PLAY_CNT							= "TotalPlayCount";
	const string STR_WEEKLY_PLAY_CNT						= "RankPlayCount";

	const string STR_KAKAO_MSG_BLOCKED						= "MessageBlocked";

	const string STR_NUM_POPCORN							= "CashCoin";
	const string STR_NUM_GOLD								= "GoldCoin";
	const string STR_NUM_GGUM								= "SocialCoin";
	const string STR_NUM_COUPON								= "CouponCoin";

	const string STR_REMAIN_TIME_REGEN_GGUM					= "NextGenTimeForSocialCoin";
	const string STR_REMAIN_TIME_REGEN_FREE_TRIAL_GAME		= "NextGenTimeForFreeTrialGame";
	const string STR_REMAIN_TIME_WEEKLY_RANK				= "RemainingRankTime";

	const string STR_JSON_ROOT_LIST_FRIEND_MSG_BLOCKED		= "FriendMessageBlockList";
	const string STR_JSON_ROOT_LIST_FRIEND_SCORE			= "FriendScoreList";

	const string STR_JSON_ROOT_LIST_FRIEND_GIFT_GGUM		= "SentSocialCoinList";
	const string STR_JSON_ROOT_LIST_FRIEND_PESTER_GGUM		= "PesterSocialCoinList";

	const string STR_JSON_ROOT_LIST_FRIEND_CNT_FRIEND		= "FriendCountList";

	const string STR_JSON_ROOT_LIST_PET						= "PetList";
	const string STR_JSON_ROOT_PET_INFO						= "PetInfo";
	const string STR_PET_CODE								= "PetCode";
	const string STR_PET_LEVEL								= "Level";
	const string STR_PET_IS_EQUIP							= "IsSelected";
	const string STR_PET_COIN_AMOUNT						= "CoinAmount";

	/// <summary>
	/// Friend-list keys as named in the friend-info response, which differ from the lobby
	/// response's names above.
	/// </summary>
	const string STR_JSON_ROOT_LIST_FRIEND_MSG_BLOCKED_1	= "MessageBlockList";
	const string STR_JSON_ROOT_LIST_FRIEND_SCORE_1			= "ScoreList";
	const string STR_JSON_ROOT_LIST_FRIEND_CNT_FRIEND_1		= "CountList";

	//=================================================================================
	//  S E T T I N G S
	//=================================================================================
	public static bool[] m_bAryItemEquip	= new bool[csBalance.MAX_CNT_ITEMS];
	/// <summary>
	/// Per-item counts derived from the equip flags by Reset_Item: 1 when equipped, 0 otherwise.
	/// </summary>
	public static int[] m_nAryItem			= new int[csBalance.MAX_CNT_ITEMS];
	/// <summary>
	/// One equipped pet per kind, indexed by block type.
	/// </summary>
	public static csPet[] m_AryEquipPet		= new csPet[csBalance.MAX_KIND_PET];
	/// <summary>
	/// Inventory pets laid out rank-major, at index rank * MAX_KIND_PET + block. Awake fills
	/// MAX_KIND_PET * MAX_PET_RANK entries.
	/// </summary>
	public static csPet[] m_AryInvenPet		= new csPet[csCommon.MAX_PET_TYPE];

	/// <summary>
	/// Snapshot of the four arrays above, taken by Backup_OriginalEquip when free-trial mode starts
	/// and read back by Restore_OriginalEquip.
	/// </summary>
	public static bool[] m_bAryBackup_ItemEquip	= new bool[csBalance.MAX_CNT_ITEMS];
	public static int[] m_nAryBackup_Item		= new int[csBalance.MAX_CNT_ITEMS];
	public static csPet[] m_AryBackup_EquipPet	= new csPet[csBalance.MAX_KIND_PET];
	public static csPet[] m_AryBackup_InvenPet	= new csPet[csCommon.MAX_PET_TYPE];

	//=================================================================================
	//   R E S O U R C E S
	//=================================================================================
	public static int m_nWeeklyBestScore	= 0;
	public static int m_nBestScore			= 0;
	public static int m_nWeeklyPlayCount	= 0;
	public static int m_nPlayCount			= 0;
	public static int m_nNumAppFriend		= 0;
	public static int m_nCntInviteFriends	= 0;
	/// <summary>
	/// Starts at the maximum until the lobby data or the coin-info response replaces it.
	/// </summary>
	public static int m_nGgum				= csBalance.MAX_GGUM;
	public static int m_nGold				= 0;
	public static int m_nPopcorn			= 0;
	public static int m_nCoupon				= 0;

	public static System.DateTime m_Time_RegenGgum				= System.DateTime.Now; // 선물 OR 퍼주기 받은 꾸미 리필 시간
	public static System.DateTime m_Time_ExpireWeeklyRank		= System.DateTime.Now; // 타임어택 주간 랭킹 만료 시간
	public static bool m_bIsEnable_FreeTrialGame				= true;
	public static System.DateTime m_Time_RegenFreeTrialGame		= System.DateTime.Now; // 무료 게임플레이 리필 시간
	public static bool m_bIsFreeTrialGame						= false; // 무료 게임플레이 모드

	//-------------------------------------------------------------------
	void Awake()
	{
		m_Inst = this;

		// Pet objects are created only here. Every later reset, backup and restore writes into
		// them through Set instead of replacing them, so they must exist before Start runs Init.
		for( int i = 0; i < csBalance.MAX_KIND_PET; i++ )
			m_AryEquipPet[i] = new csPet();

		for( int i = 0; i < (csBalance.MAX_KIND_PET * csBalance.MAX_PET_RANK); i++ )
			m_AryInvenPet[i] = new csPet();

		for( int i = 0; i < csBalance.MAX_KIND_PET; i++ )
			m_AryBackup_EquipPet[i] = new csPet();

		for( int i = 0; i < (csBalance.MAX_KIND_PET * csBalance.MAX_PET_RANK); i++ )
			m_AryBackup_InvenPet[i] = new csPet();
	}

	//-------------------------------------------------------------------
	void Start()
	{
		// Unity runs all Awake calls before Start, so the pet arrays are already populated when
		// Init resets them.
		Init();
	}

	//=================================================================================
	//   I N I T
	//=================================================================================
	//-------------------------------------------------------------------
	public static void Init()
	{
		// Clearing the flags first makes Reset_Item set every count to 0. The equipped slots then
		// get rank -1, and every inventory pet is set back to unawakened at level 1.
		for( int i = 0; i < csBalance.MAX_CNT_ITEMS; i++ )
			m_bAryItemEquip[i] = false;

		Reset_Item();
		Reset_Equip_Pet();
		Reset_Inven_Pet();
	}

	//-------------------------------------------------------------------
	// [일반 모드] - 게스트 계정에 지급 초기화
	public static void Reset_GuestData()
	{
		// Equips the first MAX_PLAYER_ITEMS items and gives them a count of 1. Unlike the
		// free-trial reset it does not call Init, so other flags and pets keep their values.
		for( int i = 0; i < csBalance.MAX_PLAYER_ITEMS; i++ )
			Equip_Item( i, true );
		Reset_Item();

		int n_Rank, n_Level, nRand;
		for( int i = 0; i < csBalance.MAX_KIND_PET; i++ ) {
			// Range(0, 100) yields 0..99. 0..79 gives normal rank (80%), 80..94 gives rare (15%),
			// and 95..99 gives legend (5%).
			nRand = UnityEngine.Random.Range( 0, 100 );
			if( nRand < 80 )
				n_Rank = csCommon.PET_RANK_NORMAL;
			else if( nRand < 95 )
				n_Rank = csCommon.PET_RANK_RARE;
			else
				n_Rank = csCommon.PET_RANK_LEGEND;
			// The upper bound is exclusive, so the level is 10..20.
			n_Level = UnityEngine.Random.Range( 10, 21 );
			// Awakens one pet per kind with the auto-equip default, so each kind's equipped slot
			// takes that pet.
			Awake_Inven_Pet( i, n_Rank, n_Level );
		}
	}

	//-------------------------------------------------------------------
	// [무료체험 모드] - 게스트 계정에 지급 초기화
	public static void Reset_FreeTrialGameData()
	{
		// The backup must come before Init. Otherwise it would save the cleared state, and
		// Restore_OriginalEquip would bring back nothing of the player's own setup.
		Backup_OriginalEquip();
		Init();

		for( int i = 0; i < csBalance.MAX_PLAYER_ITEMS; i++ )
			Equip_Item( i, true );
		Reset_Item();

		// Awakens rank 2, the top of the 0..2 range given in the inventory section, at maximum
		// level for each of the first five kinds.
		for( int i = 0; i < 5; i++ )
			Awake_Inven_Pet( i, 2, csBalance.MAX_PET_LEVEL );
	}

	//-------------------------------------------------------------------
	// [무료체험 모드] - 원래 장비 백업
	static void Backup_OriginalEquip()
	{
		// This flag gates Restore_OriginalEquip, so the backup is written back at most once per
		// trial.
		m_bIsFreeTrialGame = true;

		for( int i = 0; i < csBalance.MAX_CNT_ITEMS; i++ ) {
			m_bAryBackup_ItemEquip[i]	= m_bAryItemEquip[i];
			m_nAryBackup_Item[i]		= m_nAryItem[i];
		}
		// Values go into the backup objects allocated in Awake through Set, rather than by sharing
		// the live objects.
		for( int i = 0; i < csBalance.MAX_KIND_PET; i++ )
			m_AryBackup_EquipPet[i].Set( m_AryEquipPet[i] );
		for( int i = 0; i < (csBalance.MAX_KIND_PET * csBalance.MAX_PET_RANK); i++ )
			m_AryBackup_InvenPet[i].Set( m_AryInvenPet[i] );
	}

	//-------------------------------------------------------------------
	public static void Restore_OriginalEquip()
	{
		// A second call, or a call outside free-trial mode, changes nothing.
		if( m_bIsFreeTrialGame ) {
			m_bIsFreeTrialGame = false;
			for( int i = 0; i < csBalance.MAX_CNT_ITEMS; i++ ) {
				m_bAryItemEquip[i]	= m_bAryBackup_ItemEquip[i];
				m_nAryItem[i]		= m_nAryBackup_Item[i];
			}
			for( int i = 0; i < csBalance.MAX_KIND_PET; i++ )
				m_AryEquipPet[i].Set( m_AryBackup_EquipPet[i] );
			for( int i = 0; i < (csBalance.MAX_KIND_PET * csBalance.MAX_PET_RANK); i++ )
				m_AryInvenPet[i].Set( m_AryBackup_InvenPet[i] );
		}
	}

	//=================================================================================
	//   I T E M
	//=================================================================================
	//-------------------------------------------------------------------
	/// <param name="_nNum">
	/// 음수일 때는 무시한다.
	/// </param>
	public static void Set_ItemNum( csCommon.ItemCode _ItemCode, int _nNum = 0 )
	{
		// Codes up to 1000 are currencies. Pet codes are larger and are ignored here.
		if( (int)_ItemCode <= 1000 ) { // 아이템이라면
			// Zero is accepted. For -1, -1 + 1 = 0 ≤ 0, so the call returns without change.
			if( _nNum + 1 <= 0 )
				return;

			switch( _ItemCode ) {
			case csCommon.ItemCode.POPCORN:
				m_nPopcorn = _nNum;
				break;
			case csCommon.ItemCode.GOLD:
				m_nGold = _nNum;
				break;
			case csCommon.ItemCode.GGUM:
				m_nGgum = _nNum;
				break;
			case csCommon.ItemCode.COUPON:
				m_nCoupon = _nNum;
				break;
			}
		}
	}

	//-------------------------------------------------------------------
	public static int Get_ItemNum( csCommon.ItemCode _ItemCode )
	{
		// Pet codes and codes not in the switch return 0.
		if( (int)_ItemCode <= 1000 ) { // 아이템이라면
			switch( _ItemCode ) {
			case csCommon.ItemCode.POPCORN:
				return m_nPopcorn;
			case csCommon.ItemCode.GOLD:
				return m_nGold;
			case csCommon.ItemCode.GGUM:
				return m_nGgum;
			case csCommon.ItemCode.COUPON:
				return m_nCoupon;
			}
		}

		return 0;
	}

	//-------------------------------------------------------------------
	public static bool Take_Item( csCommon.ItemCode _ItemCode, int _nNum = 0, bool _bIsShowPopup = true, bool _bIsInitRegenGgumTime = false )
	{
		// Rejects NONE and any code beyond the last pet code.
		if( _ItemCode == csCommon.ItemCode.NONE ) return false;
		if( _ItemCode > csCommon.ItemCode.PET_LG_4 ) return false;

		bool	bRlt = true;
		// The message is built from the requested amount before any balance changes.
		string	strMsg = csCommon.GetMsg_GettingItem( _ItemCode, _nNum );

		if( (int)_ItemCode <= 1000 ) { // 아이템이라면
			switch( _ItemCode ) {
			case csCommon.ItemCode.POPCORN:
				m_nPopcorn += _nNum;
				// A negative amount spends. If the balance would go below zero, the change is
				// undone and false is returned. For example, 30 gold with _nNum -50 gives -20,
				// which is reverted to 30.
				if( m_nPopcorn < 0 ) {
					m_nPopcorn -= _nNum;
					bRlt = false;
				}
				break;
			case csCommon.ItemCode.GOLD:
				m_nGold += _nNum;
				if( m_nGold < 0 ) {
					m_nGold -= _nNum;
					bRlt = false;
				}
				break;
			case csCommon.ItemCode.GGUM:
				int nGgum = m_nGgum;
				m_nGgum += _nNum;
				// Receiving refill currency restarts the refill timer only when the caller asks
				// for it. A spend that leaves a negative balance restores the saved value.
				if( _nNum > 0 && _bIsInitRegenGgumTime ) { // 받았는데...
					m_Time_RegenGgum = System.DateTime.Now.Add( csBalance.MAX_TIME_REGEN_GGUM );
				}
				else if( _nNum < 0 ) { // 꾸미를 사용한 거라면
					if( m_nGgum < 0 ) {
						m_nGgum = nGgum;
						bRlt = false;
					}
					else if( m_nGgum + 1 == csBalance.MAX_GGUM ) { // 사용했는데 최대치가 됐을 경우
						m_Time_RegenGgum = System.DateTime.Now.Add( csBalance.MAX_TIME_REGEN_GGUM );
					}
				}
				break;
			case csCommon.ItemCode.COUPON:
				m_nCoupon += _nNum;
				if( m_nCoupon < 0 ) {
					m_nCoupon -= _nNum;
					bRlt = false;
				}
				break;
			}
		}
		else {
			// A pet code encodes (rank + 1) * 1000 + (block + 1). For example, 3005 gives rank 2
			// and block 4.
			int nRankAdder = 1000;
			int nRank = ((int)_ItemCode / nRankAdder) - 1;
			int n_Block = ((int)_ItemCode % nRankAdder) - 1;

			int nIdx = (nRank * csBalance.MAX_KIND_PET) + n_Block;
			// An already awakened pet is levelled up: _nNum > 0 sets that level, otherwise the
			// level goes up by one. Otherwise the pet is awakened at level max(1, _nNum) and
			// auto-equipped.
			if( m_AryInvenPet[nIdx].m_bIsAwake )	LvUp_Pet( n_Block, nRank, _nNum );
			else									Awake_Inven_Pet( n_Block, nRank, _nNum );

			// Raises refresh flags so an open item or pet-shop menu redraws with the new pet.
			if( csAppMng.m_Cur_Scene == csAppMng.Scene.MENU ) {
				switch( csMenuMng.m_CurMenu ) {
				case csMenuMng.MENU.MY_ITEM:
					csMenu_MyItem.m_bIsResetLevel	= true;
					csMenu_MyItem.m_bIsResetWnd		= true;
					csMenu_MyItem.m_bIsResetPet		= true;
					break;
				case csMenuMng.MENU.PET_SHOP:
					csMenu_PetShop.m_bIsReset = true;
					break;
				}
			}

			csAppMng.m_csSoundMng.Play( csSoundMng.List.SND_VOICE_WOW );
			// The pet voice is picked by offsetting the first pet voice by the block index.
			csAppMng.m_csSoundMng.Play( csSoundMng.List.SND_VOICE_PET_0 + n_Block );
		}

		// Negative amounts never show a popup, so spending is silent.
		if( _bIsShowPopup && _nNum >= 0 )
			csAppMng.m_csPopupMng.Set_Popup( true, csPopupMng.PopupType.OK, strMsg );

		return bRlt;
	}

	//=================================================================================
	//   E Q U I P M E N T
	//=================================================================================
	//-------------------------------------------------------------------
	public static void Equip_Item( int _nIdxItem, bool _bIsEquip )
	{
		// Only the flag changes. Counts follow only after Reset_Item is called.
		m_bAryItemEquip[_nIdxItem] = _bIsEquip;
	}

	//-------------------------------------------------------------------
	public static void Reset_Item()
	{
		for( int i = 0; i < csBalance.MAX_CNT_ITEMS; i++ )
			m_nAryItem[i] = m_bAryItemEquip[i] ? 1 : 0;
	}

	//-------------------------------------------------------------------
	static void Reset_Equip_Pet()
	{
		// Each slot keeps its own block type and gets rank -1.
		for( int i = 0; i < csBalance.MAX_KIND_PET; i++ )
			m_AryEquipPet[i].Set( true, i, -1, 0 );
	}

	//-------------------------------------------------------------------
	static void Reset_Inven_Pet()
	{
		// The loop runs rank-major, so nIdx equals block + rank * MAX_KIND_PET, the same index
		// Get_Inven_Pet computes.
		int nIdx = 0;
		for( int n_Rank = 0; n_Rank < csBalance.MAX_PET_RANK; n_Rank++ ) {
			for( int n_Block = 0; n_Block < csBalance.MAX_KIND_PET; n_Block++ ) {
				m_AryInvenPet[nIdx].Set( false, n_Block, n_Rank, 1 );
				nIdx++;
			}
		}
	}

	//-------------------------------------------------------------------
	public static void Inven2Equip_Pet( int _nBlockType, int _nRank )
	{
		// A rank of -1 is ignored.
		if( _nRank != -1 ) {
			m_AryEquipPet[_nBlockType].Set( Get_Inven_Pet(_nBlockType, _nRank) );
		}
	}

	//-------------------------------------------------------------------
	public static void Inven2Equip_Pet( csPet _csPet )
	{
		// Skipped when the pet is not awakened or when the same rank of that kind is already
		// equipped.
		if( _csPet.m_bIsAwake && _csPet.m_nRank != m_AryEquipPet[_csPet.m_nBlockType].m_nRank )
			Inven2Equip_Pet( _csPet.m_nBlockType, _csPet.m_nRank );
	}

	//-------------------------------------------------------------------
	public static void Awake_Inven_Pet( int _nBlockType, int _nRank, int _nLevel = 1, bool _bIsAutoEquip = true )
	{
		if( _nRank != -1 ) {
			csPet csPet = Get_Inven_Pet( _nBlockType, _nRank );
			csPet.m_bIsAwake = true;
			// The level is clamped to at least 1, so a level of 0 or less becomes 1.
			csPet.m_nLevel = Mathf.Max( 1, _nLevel );

			// Auto-equip writes this pet into its kind's equipped slot. The pet-list callback
			// passes the server's selected flag instead.
			if( _bIsAutoEquip )
				m_AryEquipPet[_nBlockType].Set( csPet );
		}
	}

	//-------------------------------------------------------------------
	public static void LvUp_Pet( int _nBlockType, int _nRank, int _nLevel = 0 )
	{
		if( _nRank != -1 ) {
			csPet csPet = Get_Inven_Pet( _nBlockType, _nRank );
			// A pet at MAX_PET_LEVEL is left unchanged, even if a level is passed.
			if( csPet.m_nLevel < csBalance.MAX_PET_LEVEL ) {
				// A positive level is applied as given, not added. This is how server-reported
				// levels arrive through Take_Item.
				if( _nLevel > 0 )	csPet.m_nLevel = _nLevel;
				else				csPet.m_nLevel++;

				// The equipped slot is refreshed only when it holds this same rank. Otherwise the
				// equipped pet keeps its values.
				if( _nBlockType == m_AryEquipPet[_nBlockType].m_nBlockType
				 && _nRank == m_AryEquipPet[_nBlockType].m_nRank )
					m_AryEquipPet[_nBlockType].Set( csPet );
			}
		}
	}

	//=====================================================================================================
	//   I N V E N   P E T
	//	nRank		: [0~2]
	//	n_Block		: [0~4]
	//=====================================================================================================
	//-------------------------------------------------------------------
	public static csPet Get_Inven_Pet( int _nBlockType, int _nRank )
	{
		// Rank-major index. With five kinds, rank 2 and block 4 gives 4 + 2 * 5 = 14.
		return m_AryInvenPet[_nBlockType + (_nRank * csBalance.MAX_KIND_PET)];
	}

	//=====================================================================================================
	//   U P D A T E
	//=====================================================================================================
	//-------------------------------------------------------------------
	public static bool UpdateDoc( int _nScore = -1, int _nAddGold = -1 )
	{
		// The record check ignores the score's sign. For example, weekly 100, overall 150 and
		// score 120 give weekly 120, overall 150, and a return of true. The default -1 never sets
		// a record when the weekly best is 0 or more.
		bool bIsBestRecord = (_nScore > m_nWeeklyBestScore);
		if( _nScore >= 0 && bIsBestRecord ) {
			csKakaoMng.m_MyInfo.m_nScore = m_nWeeklyBestScore = _nScore;
			if( m_nWeeklyBestScore > m_nBestScore )
				m_nBestScore = m_nWeeklyBestScore;
		}

		// The player's own friend-list score is always synced to the weekly best, even without a
		// new record.
		csKakaoMng.m_MyInfo.m_nScore = m_nWeeklyBestScore;

		// Zero or negative gold is ignored.
		if( _nAddGold > 0 )
			m_nGold += _nAddGold;

		return bIsBestRecord;
	}

	//-------------------------------------------------------------------
	public static void Add_PlayCnt()
	{
		m_nWeeklyPlayCount++;
		m_nPlayCount++;
	}

	//=====================================================================================================
	//   N E T W O R K   :   K A K A O
	//=====================================================================================================
	//-------------------------------------------------------------------
	public void NetReq_GetFriendInfo()
	{
		// The request sends the ID of each app friend except the player, all under the same
		// repeated field name "friendsID".
		string strUrl = csNetMng.m_strServerURL + "/Friend/GetFrinedInfo";

		WWWForm form = new WWWForm();
		foreach( csKakaoMng.KakaoUser csInfo in csKakaoMng.m_listAppFriends ) {
			if( csInfo.m_strUserID != csKakaoMng.m_MyInfo.m_strUserID ) {
				form.AddField( "friendsID", csInfo.m_strUserID );
			}
		}

		// The server reply is handed as parsed JSON to OnComplete_GetFriendInfo.
		csAppMng.m_csNetMng.Connect
		( strUrl, form
		, new csNetMng.pOnCompleteCB( OnComplete_GetFriendInfo )
		, null, "Connecting...", string.Empty, false );
	}

	//-------------------------------------------------------------------
	void OnComplete_GetFriendInfo( JSONNode root )
	{
		try {
			string		strUserId;
			JSONNode	JsonNode_Friends;
			JSONNode	JsonNode_Friend;
			int			nFriendsCnt;

			//================================================================================
			//   P A R S I N G	:	[JSON VALUE]
			//================================================================================
			// 메세지 차단을 하지 않은 게임 친구들
			if( root[STR_JSON_ROOT_LIST_FRIEND_MSG_BLOCKED_1] != null ) {
				// Each entry is matched by ID against the app friends, and only the first match is
				// updated. IDs not in the list are skipped. Any exception ends parsing, and
				// updates already made stay.
				JsonNode_Friends = root[STR_JSON_ROOT_LIST_FRIEND_MSG_BLOCKED_1];
				nFriendsCnt = JsonNode_Friends.Count;
				for( int i = 0; i < nFriendsCnt; i++ ) {
					JsonNode_Friend = JsonNode_Friends[i];

					strUserId = JsonNode_Friend["KakaoID"].Value.ToString();
					foreach( csKakaoMng.KakaoUser csInfo in csKakaoMng.m_listAppFriends ) {
						if( string.Compare( csInfo.m_strUserID, strUserId ) == 0 ) {
							csInfo.m_bIsBlockedMsg_Game = JsonNode_Friend[STR_KAKAO_MSG_BLOCKED].AsBool;
							break;
						}
					}
				}
			}

			if( root[STR_JSON_ROOT_LIST_FRIEND_SCORE_1] != null ) {
				JsonNode_Friends = root[STR_JSON_ROOT_LIST_FRIEND_SCORE_1];
				nFriendsCnt = JsonNode_Friends.Count;
				for( int i = 0; i < nFriendsCnt; i++ ) {
					JsonNode_Friend = JsonNode_Friends[i];

					strUserId = JsonNode_Friend["KakaoID"].Value.ToString();
					foreach( csKakaoMng.KakaoUser csInfo in csKakaoMng.m_listAppFriends ) {
						if( string.Compare( csInfo.m_strUserID, strUserId ) == 0 ) {
							csInfo.m_nScore = JsonNode_Friend["Score"].AsInt;
							break;
						}
					}
				}
			}

			if( root[STR_JSON_ROOT_LIST_FRIEND_CNT_FRIEND_1] != null ) {
				JsonNode_Friends = root[STR_JSON_ROOT_LIST_FRIEND_CNT_FRIEND_1];
				nFriendsCnt = JsonNode_Friends.Count;
				for( int i = 0; i < nFriendsCnt; i++ ) {
					JsonNode_Friend = JsonNode_Friends[i];

					strUserId = JsonNode_Friend["KakaoID"].Value.ToString();
					foreach( csKakaoMng.KakaoUser csInfo in csKakaoMng.m_listAppFriends ) {
						if( string.Compare( csInfo.m_strUserID, strUserId ) == 0 ) {
							csInfo.m_nFriendCnt = JsonNode_Friend["Count"].AsInt;
							break;
						}
					}
				}
			}
		}
		catch {}
		finally {}
	}

	//=====================================================================================================
	//   N E T W O R K   :   L O B B Y   :   M A I N	D A T A
	//=====================================================================================================
	//-------------------------------------------------------------------
	public void NetReq_GetMyLobbyData()
	{
		string strUrl = csNetMng.m_strServerURL + "/Lobby/GetLobbyInfo";

		WWWForm form = new WWWForm();
		foreach( csKakaoMng.KakaoUser csInfo in csKakaoMng.m_listAppFriends )
			if( csInfo.m_strUserID != csKakaoMng.m_MyInfo.m_strUserID )
				form.AddField( "friendsID", csInfo.m_strUserID );

		csAppMng.m_csNetMng.Connect
		( strUrl, form
		, new csNetMng.pOnCompleteCB( OnComplete_GetMyLobbyData )
		, null, csHanGul.Get(csHanGul.List.LOADING_GET_LOBBY), string.Empty, false );
	}

	//-------------------------------------------------------------------
	void OnComplete_GetMyLobbyData( JSONNode root )
	{
		try {
			string		strUserId;
			JSONNode	JsonNode_Friends;
			JSONNode	JsonNode_Friend;
			int			nFriendsCnt;
			// The current time is taken once, so every remaining-time span in this response is
			// converted to an absolute time from the same base.
			System.DateTime dtNow = System.DateTime.Now;

			//================================================================================
			//   P A R S I N G	:	[JSON VALUE]
			//================================================================================
			m_nBestScore				= root[STR_BEST_SCORE].AsInt;
			// The weekly best also becomes the player's own score in the friend list.
			csKakaoMng.m_MyInfo.m_nScore = m_nWeeklyBestScore = root[STR_WEEKLY_BEST_SCORE].AsInt;

			m_nPlayCount				= root[STR_TOTAL_PLAY_CNT].AsInt;
			m_nWeeklyPlayCount			= root[STR_WEEKLY_PLAY_CNT].AsInt;

			csKakaoMng.m_MyInfo.m_bIsBlockedMsg_Game = root[STR_KAKAO_MSG_BLOCKED].AsBool;
			// The message setting is 0 when game messages are blocked and 1 otherwise.
			csAppMng.m_nArySetting[(int)csAppMng.Setting.MSG] = csKakaoMng.m_MyInfo.m_bIsBlockedMsg_Game ? 0 : 1;

			m_nPopcorn	= root[STR_NUM_POPCORN].AsInt;
			m_nGold		= root[STR_NUM_GOLD].AsInt;
			m_nGgum		= root[STR_NUM_GGUM].AsInt;
			m_nCoupon	= root[STR_NUM_COUPON].AsInt;

			// Defaults to now when the span is absent.
			m_Time_RegenGgum = System.DateTime.Now;
			JSONNode JsonNode_RemTime = root[STR_REMAIN_TIME_REGEN_GGUM];
			if( JsonNode_RemTime != null && JsonNode_RemTime["Ticks"] != null ) // json format
				m_Time_RegenGgum = dtNow.Add( new System.TimeSpan(JsonNode_RemTime["Ticks"].AsLong) );

			m_Time_RegenFreeTrialGame = System.DateTime.Now;
			JsonNode_RemTime = root[STR_REMAIN_TIME_REGEN_FREE_TRIAL_GAME];
			if( JsonNode_RemTime != null && JsonNode_RemTime["Ticks"] != null ) // json format
				m_Time_RegenFreeTrialGame = dtNow.Add( new System.TimeSpan(JsonNode_RemTime["Ticks"].AsLong) );

			// Free trial is enabled when its refill time is not in the future, which includes a
			// missing or zero span.
			m_bIsEnable_FreeTrialGame = (m_Time_RegenFreeTrialGame - System.DateTime.Now) <= System.TimeSpan.Zero;

			JsonNode_RemTime = root[STR_REMAIN_TIME_WEEKLY_RANK];
			// The weekly expiry changes only when the node is present. Otherwise the previous
			// expiry is kept.
			if( JsonNode_RemTime != null ) { // json format
				m_Time_ExpireWeeklyRank = dtNow.Add( new System.TimeSpan(JsonNode_RemTime["Ticks"].AsLong) );
			}

			// 메세지 차단을 하지 않은 게임 친구들
			if( root[STR_JSON_ROOT_LIST_FRIEND_MSG_BLOCKED] != null ) {
				JsonNode_Friends = root[STR_JSON_ROOT_LIST_FRIEND_MSG_BLOCKED];
				nFriendsCnt = JsonNode_Friends.Count;
				for( int i = 0; i < nFriendsCnt; i++ ) {
					JsonNode_Friend = JsonNode_Friends[i];

					strUserId = JsonNode_Friend["KakaoID"].Value.ToString();
					foreach( csKakaoMng.KakaoUser csInfo in csKakaoMng.m_listAppFriends ) {
						if( string.Compare( csInfo.m_strUserID, strUserId ) == 0 ) {
							csInfo.m_bIsBlockedMsg_Game = JsonNode_Friend[STR_KAKAO_MSG_BLOCKED].AsBool;
							break;
						}
					}
				}
			}

			if( root[STR_JSON_ROOT_LIST_FRIEND_SCORE] != null ) {
				JsonNode_Friends = root[STR_JSON_ROOT_LIST_FRIEND_SCORE];
				nFriendsCnt = JsonNode_Friends.Count;
				for( int i = 0; i < nFriendsCnt; i++ ) {
					JsonNode_Friend = JsonNode_Friends[i];

					strUserId = JsonNode_Friend["KakaoID"].Value.ToString();
					foreach( csKakaoMng.KakaoUser csInfo in csKakaoMng.m_listAppFriends ) {
						if( string.Compare( csInfo.m_strUserID, strUserId ) == 0 ) {
							csInfo.m_nScore = JsonNode_Friend["Score"].AsInt;
							break;
						}
					}
				}
			}

			if( root[STR_JSON_ROOT_LIST_FRIEND_GIFT_GGUM] != null ) {
				JsonNode_Friends = root[STR_JSON_ROOT_LIST_FRIEND_GIFT_GGUM];
				nFriendsCnt = JsonNode_Friends.Count;
				for( int i = 0; i < nFriendsCnt; i++ ) {
					JsonNode_Friend = JsonNode_Friends[i];

					strUserId = JsonNode_Friend["KakaoID"].Value.ToString();
					foreach( csKakaoMng.KakaoUser csInfo in csKakaoMng.m_listAppFriends ) {
						if( string.Compare( csInfo.m_strUserID, strUserId ) == 0 ) {
							// A missing delay sets the friend's gift time to now.
							JSONNode node = JsonNode_Friend["RemainingDelay"];
							if( node != null )	csInfo.m_RegenTime_GiftMsg = dtNow.Add( new System.TimeSpan(node["Ticks"].AsLong) );
							else				csInfo.m_RegenTime_GiftMsg = System.DateTime.Now;
							break;
						}
					}
				}
			}

			if( root[STR_JSON_ROOT_LIST_FRIEND_PESTER_GGUM] != null ) {
				JsonNode_Friends = root[STR_JSON_ROOT_LIST_FRIEND_PESTER_GGUM];
				nFriendsCnt = JsonNode_Friends.Count;
				for( int i = 0; i < nFriendsCnt; i++ ) {
					JsonNode_Friend = JsonNode_Friends[i];

					// Pester entries identify the friend under "PesterID" rather than the ID key
					// used by the other lists.
					strUserId = JsonNode_Friend["PesterID"].Value.ToString();
					foreach( csKakaoMng.KakaoUser csInfo in csKakaoMng.m_listAppFriends ) {
						if( string.Compare( csInfo.m_strUserID, strUserId ) == 0 ) {
							JSONNode node = JsonNode_Friend["RemainingDelay"];
							if( node != null )	csInfo.m_RegenTime_PesterMsg = dtNow.Add( new System.TimeSpan(node["Ticks"].AsLong) );
							else				csInfo.m_RegenTime_PesterMsg = System.DateTime.Now;
							break;
						}
					}
				}
			}

			if( root[STR_JSON_ROOT_LIST_FRIEND_CNT_FRIEND] != null ) {
				JsonNode_Friends = root[STR_JSON_ROOT_LIST_FRIEND_CNT_FRIEND];
				nFriendsCnt = JsonNode_Friends.Count;
				for( int i = 0; i < nFriendsCnt; i++ ) {
					JsonNode_Friend = JsonNode_Friends[i];

					strUserId = JsonNode_Friend["KakaoID"].Value.ToString();
					foreach( csKakaoMng.KakaoUser csInfo in csKakaoMng.m_listAppFriends ) {
						if( string.Compare( csInfo.m_strUserID, strUserId ) == 0 ) {
							csInfo.m_nFriendCnt = JsonNode_Friend["Count"].AsInt;
							break;
						}
					}
				}
			}
		}
		catch {}
		finally {
			//================================================================================
			if( csAppMng.m_Cur_Scene == csAppMng.Scene.TITLE ) {
				// This runs from finally, so the pet-list request follows even when parsing threw.
				NetReq_GetPetList();
			}
			else if( csAppMng.m_Cur_Scene == csAppMng.Scene.MENU && csMenuMng.m_CurMenu == csMenuMng.MENU.MY_INFO )
				csList_Rank_Item.m_csListItem.Reset_SendBtn();
		}
	} // OnComplete_GetMyLobbyData()

	//=====================================================================================================
	//   N E T W O R K   :   L O B B Y   :   P E T
	//=====================================================================================================
	//-------------------------------------------------------------------
	public void NetReq_GetPetList()
	{
		// Equipped and inventory pets are reset before the request, so after the reply only the
		// pets the server lists are awakened.
		csPopupMng.m_Inst.Close_Popup();

		Reset_Equip_Pet();
		Reset_Inven_Pet();

		string strUrl = csNetMng.m_strServerURL + "/Pet/GetPetList";

		// The request has no form fields.
		csAppMng.m_csNetMng.Connect
		( strUrl, null
		, new csNetMng.pOnCompleteCB( OnComplete_GetPetList )
		, null, csHanGul.Get(csHanGul.List.LOADING_GET_PET_LIST), string.Empty, false );
	}

	//-------------------------------------------------------------------
	void OnComplete_GetPetList( JSONNode root )
	{
		try {
			if( root[STR_JSON_ROOT_LIST_PET] != null ) {
				csCommon.ItemCode	Item;
				JSONNode			JsonNode_Pet;
				int					nLevel;
				bool				bIsEquip, bIsExit;

				JSONNode JsonNode_Pets = root[STR_JSON_ROOT_LIST_PET];
				int nListCnt = JsonNode_Pets.Count;
				for( int i = 0; i < nListCnt; i++ ) {
					JsonNode_Pet = JsonNode_Pets[i];

					// Each entry gives a pet code, a level and a selected flag.
					Item	= (csCommon.ItemCode)JsonNode_Pet[STR_PET_CODE].AsInt;
					nLevel	= JsonNode_Pet[STR_PET_LEVEL].AsInt;
					bIsEquip= JsonNode_Pet[STR_PET_IS_EQUIP].AsBool;

					bIsExit = false;
					// Finds the first rank and block whose table code equals the pet code, then
					// leaves both loops. Codes not in the table are ignored.
					for( int n_Rank = 0; n_Rank < csBalance.MAX_KIND_PET; n_Rank++ ) {
						for( int n_Block = 0; n_Block < csBalance.MAX_KIND_PET; n_Block++ ) {
							if( csCommon.m_AryAryPetInven_ItemCode[n_Rank, n_Block] == Item ) {
								// A pet is equipped only when the server marks it as selected.
								Awake_Inven_Pet( n_Block, n_Rank, nLevel, bIsEquip );
								bIsExit = true;
								break;
							}
						}
						if( bIsExit ) break;
					}
				}
			}
		}
		catch {}
		finally {
			// The title is hidden after the pets load or fail to parse, because this is in
			// finally.
			if( csAppMng.m_Cur_Scene == csAppMng.Scene.TITLE )
				csTitle.m_Inst.Set_State( csTitle.STATE.HIDE );
		}
	} // OnComplete_GetPetList()
	//---------------------------------------------------------------
	public void NetReq_BuyPet( int _nRank, int _nType )
	{
		string strUrl = csNetMng.m_strServerURL + "/Pet/BuyPet";

		WWWForm form = new WWWForm();
		// The pet code is looked up from the rank and type table, the same table the pet-list
		// callback searches.
		form.AddField( "petCode", (int)csCommon.m_AryAryPetInven_ItemCode[_nRank, _nType] );

		csAppMng.m_csNetMng.Connect
		( strUrl, form
		, new csNetMng.pOnCompleteCB( OnComplete_BuyPet )
		, null, "Connecting...", string.Empty, false );
	}

	//-------------------------------------------------------------------
	void OnComplete_BuyPet( JSONNode root )
	{
		try {
			// The buy response reports the new popcorn balance under CoinAmount.
			m_nPopcorn = root[STR_PET_COIN_AMOUNT].AsInt;

			JSONNode JsonNode_Pet = root[STR_JSON_ROOT_PET_INFO];
			if( JsonNode_Pet != null ) {
				csCommon.ItemCode Item = (csCommon.ItemCode)JsonNode_Pet[STR_PET_CODE].AsInt;
				int nLevel = JsonNode_Pet[STR_PET_LEVEL].AsInt;
				// Take_Item awakens a new pet, or sets an owned pet to this level, and shows a
				// popup.
				Take_Item( Item, nLevel, true ); // 패킷으로 넘어온 레벨로 지급
			}
		}
		catch {}
		finally {}
	} // OnComplete_BuyPet()

	//--------------------------------------------------------------------------------------------
	public void NetReq_LvUpPet( int _nRank, int _nType )
	{
		string strUrl = csNetMng.m_strServerURL + "/Pet/PetLevelUp";

		WWWForm form = new WWWForm();
		form.AddField( "petCode", (int)csCommon.m_AryAryPetInven_ItemCode[_nRank, _nType] );

		csAppMng.m_csNetMng.Connect
		( strUrl, form
		, new csNetMng.pOnCompleteCB( OnComplete_LvUpPet )
		, null, "Connecting...", string.Empty, false );
	}

	//-------------------------------------------------------------------
	void OnComplete_LvUpPet( JSONNode root )
	{
		try {
			// The same key carries the gold balance in the level-up response.
			m_nGold = root["CoinAmount"].AsInt;

			JSONNode JsonNode_Pet = root[STR_JSON_ROOT_PET_INFO];
			if( JsonNode_Pet != null ) {
				csCommon.ItemCode Item = (csCommon.ItemCode)JsonNode_Pet[STR_PET_CODE].AsInt;
				int nLevel = JsonNode_Pet[STR_PET_LEVEL].AsInt;
				// Same path as buying, but with no popup.
				Take_Item( Item, nLevel, false ); // 패킷으로 넘어온 레벨로 지급
			}
		}
		catch {}
		finally {}
	} // OnComplete_LvUpPet()

	//=====================================================================================================
	//   N E T W O R K   :   L O B B Y   :   I T E M
	//=====================================================================================================
	public void NetReq_GetGgumInfo()
	{
		string strUrl = csNetMng.m_strServerURL + "/Item/GetSocialCoinInfo";
		
		csAppMng.m_csNetMng.Connect
		( strUrl, null
		, new csNetMng.pOnCompleteCB( OnComplete_GetGgumInfo )
		, null, "Connecting...", string.Empty, false );
	}

	//-------------------------------------------------------------------
	void OnComplete_GetGgumInfo( JSONNode root )
	{
		try {
			// The coin count is replaced by the server value.
			m_nGgum = root["ItemAmount"].AsInt;

			JSONNode JsonNode_RemTime = root[STR_REMAIN_TIME_REGEN_GGUM];
			// The refill time changes only when a Ticks value is present. Otherwise the previous
			// time is kept.
			if( JsonNode_RemTime != null && JsonNode_RemTime["Ticks"] != null ) { // json format
				m_Time_RegenGgum = System.DateTime.Now.Add( new System.TimeSpan(JsonNode_RemTime["Ticks"].AsLong) );
			}
		}
		catch {}
		finally {}
	}
} // class csDoc()
