/*
 * Drives the menu screens. Each MENU value owns a camera whose Anchor/Panel child is scaled in or
 * out along x, while the main button bar, free-trial and coupon panels slide or pop depending on
 * which menus are left and entered. Change_Menu starts a transition by shrinking the current panel
 * and setting HIDING. After fixed delays Update hides the old camera, shows m_DestMenu and then
 * marks COMPLETED, and on the following frame LateUpdate rebuilds that menu's scroll list. The
 * file also holds a menu-change click handler and a ggum regeneration countdown label.
 */
using UnityEngine;

public class csMenuMng : MonoBehaviour {
	/// <summary>
	/// Tween length in seconds; DELAY_START_MENU_ANI is the lead-in before a camera panel scales,
	/// so a hide ends after 0.3 + 0.1 = 0.4 s.
	/// </summary>
	private const float		DELAY_MENU_ANI		= 0.3f;
	private const float		DELAY_START_MENU_ANI= 0.1f;
	/// <summary>
	/// NONE and PREV are negative so they never index the per-menu arrays; MAX sizes those arrays
	/// and equals MENU_MAX, 9.
	/// </summary>
	public enum MENU {
		NONE = -2,
		PREV = -1,
		RANKING = 0,
		MY_ITEM,
		PET_SHOP,
		MY_INFO,
		MISSION,
		CHALLENGE,
		INVITE,
		GIFT,
		SETTING,
		MAX
	};
	public GameObject[] m_objAryCam		= new GameObject[(int)MENU.MAX];
	/// <summary>
	/// Filled in Start with each camera's Anchor/Panel child and left null where no camera is
	/// assigned, so Show_Cam and Hide_Cam need menus that have a camera.
	/// </summary>
	private GameObject[] m_objAryPanel	= new GameObject[(int)MENU.MAX];
	public enum STATE { HIDING, SHOWING, COMPLETED };
	/// <summary>
	/// HIDING after Change_Menu, SHOWING after Show_Cam, COMPLETED when Update's timer runs out;
	/// Change_Menu only acts in COMPLETED.
	/// </summary>
	public static STATE m_State			= STATE.SHOWING;
	public const int MENU_MAX			= 9;
	public const int MAX_INFO_TXT_LINE	= 2;
	private Vector3 SCALE_HIDE			= new Vector3( 0.002f, 1f, 1f );

	// 외부에서 접근할 수 있도록 하기 위해 static으로 선언함.
	public static csMenuMng m_Inst;

	// 지금 보여주고 있는 메뉴
	public static MENU m_CurMenu;		// 현재 화면에 표시되고 있는 Cam
	public static MENU m_PrevMenu;		// 이전 화면에 표시되고 있던 Cam (마이홈)
	public static MENU m_OldMenu;		// 이전 화면에 표시되고 있던 Cam (일반 메뉴)
	public static MENU m_StartingMenu;

	// 앞으로 변될 메뉴
	private MENU m_DestMenu;
	
	// 랭킹 메뉴
	private csKakaoMng m_csKakaoMng;
	public GameObject m_objGrid_List_Rank;
	private csList_Rank m_csList_Rank;

	// 초대 메뉴
	public GameObject m_objGrid_List_Invite;
	private csList_Invite m_csList_Invite;
	
	// 선물 메뉴
	public GameObject m_objGrid_List_Gift;
	public static csList_Gift m_csList_Gift;

	// 공통 메뉴
	public GameObject m_objCam_Basic;
	public GameObject m_objPanel_MainBtns;

	public GameObject m_objPanel_Reg_Coupon;
	public GameObject m_objPanel_FreeTrial;
	public GameObject m_objBtn_FreeTrial;
	public GameObject m_objPanel_RemainTime_FreeTrial;
	public GameObject m_objLbl_RemainTime_FreeTrial;
	private UILabel m_lblRemainTime_FreeTrial;
	private System.TimeSpan m_RemainTime_FreeTrial;

	/// <summary>
	/// World y of the main button bar when shown (read in Start) and when hidden; Show_Cam slides
	/// between the two.
	/// </summary>
	private float PANEL_MAIN_BTNS_SHOW_POS_Y;
	private float PANEL_MAIN_BTNS_HIDE_POS_Y;

	private float m_fFlowTime;
	public static bool m_bIsWorking;
	
	public GameObject m_objCam_Main;
	/// <summary>
	/// Handshake into LateUpdate: Update sets m_bIsCompleted when a transition ends, that frame's
	/// LateUpdate moves it to m_bIsCompleted_2, and the next frame's LateUpdate rebuilds the list.
	/// </summary>
	private bool m_bIsCompleted;
	private bool m_bIsCompleted_2;

	public GameObject m_objCam_Helper;
	public GameObject[] m_objAryGrid_List_Mission = new GameObject[csMissionMng.MAX_CATEGORY];
	public csList_Mission[] m_csAryList_Mission = new csList_Mission[csMissionMng.MAX_CATEGORY];
	private bool m_bIsFirstShowPopUp = true;
	public float m_Delay_FirstShowPopUp = 1f;

	void Awake() {
		m_Inst = this;
	}
	
	void Start () {
		// 친구 정보를 받아오기 위해 카카오 관리 스크립트에 접근
		GameObject objAppMng = GameObject.FindWithTag( "AppMng" );
		m_csKakaoMng = objAppMng.GetComponent<csKakaoMng>();

		// 랭킹
		m_csList_Rank = m_objGrid_List_Rank.GetComponent<csList_Rank>();

		// 초대
		m_csList_Invite = m_objGrid_List_Invite.GetComponent<csList_Invite>();

		// 선물
		m_csList_Gift = m_objGrid_List_Gift.GetComponent<csList_Gift>();

		// 미션
		for ( int i = 0; i < csMissionMng.MAX_CATEGORY; ++i ) {
			m_csAryList_Mission[i] = m_objAryGrid_List_Mission[i].GetComponent<csList_Mission>();
		}

		m_CurMenu		= MENU.RANKING;
		m_PrevMenu		= MENU.RANKING;
		m_OldMenu		= MENU.RANKING;

		PANEL_MAIN_BTNS_SHOW_POS_Y			= m_objPanel_MainBtns.transform.position.y;
		// The bar starts at the hidden height and slides up after a one-second delay.
		PANEL_MAIN_BTNS_HIDE_POS_Y			= PANEL_MAIN_BTNS_SHOW_POS_Y - 0.317596f;
		m_objPanel_MainBtns.transform.position = new Vector3(
		m_objPanel_MainBtns.transform.position.x,
		PANEL_MAIN_BTNS_HIDE_POS_Y,
		m_objPanel_MainBtns.transform.position.z );
		iTween.MoveTo( m_objPanel_MainBtns, iTween.Hash(
		"y",			PANEL_MAIN_BTNS_SHOW_POS_Y,
		"easeType",		iTween.EaseType.easeInQuad,
		"time",			DELAY_MENU_ANI,
		"delay",		1 ) );

		// Free-trial and coupon panels start almost invisible and pop in at 1.5 s and 2 s only
		// when the scene opens on RANKING; otherwise they pop in when Show_Cam later enters
		// RANKING.
		m_objPanel_FreeTrial.transform.localScale		= new Vector3( 0.01f, 0.01f, 1f );
		m_objPanel_Reg_Coupon.transform.localScale		= new Vector3( 0.01f, 0.01f, 1f );
		if ( m_StartingMenu == MENU.RANKING ) {
			iTween.ScaleTo(	m_objPanel_FreeTrial,	iTween.Hash(
			"x",			1,
			"y",			1,
			"easeType",		iTween.EaseType.easeOutBack,
			"time",			DELAY_MENU_ANI,
			"delay",		1.5f ) );
			iTween.ScaleTo(	m_objPanel_Reg_Coupon,	iTween.Hash(
			"x",			1,
			"y",			1,
			"easeType",		iTween.EaseType.easeOutBack,
			"time",			DELAY_MENU_ANI,
			"delay",		2 ) );
		}

		for ( int i = 0; i < (int)MENU.MAX; ++i ) {
			if ( m_objAryCam[i] != null ) {
				m_objAryPanel[i] = m_objAryCam[i].transform.Find( "Anchor/Panel" ).gameObject;
				Hide_Cam( (MENU)i );
			}
		}

		m_bIsWorking		= false;
		m_bIsCompleted		= m_bIsCompleted_2 = false;

		m_lblRemainTime_FreeTrial		= m_objLbl_RemainTime_FreeTrial.GetComponent<UILabel>();

		csDoc.Restore_OriginalEquip();
	}
	
	void Update () {
		// Opening sequence: once loading is over the main and basic cameras are switched on, and
		// after the basic camera has been active for m_Delay_FirstShowPopUp seconds,
		// m_StartingMenu is shown and normal timing takes over.
		if ( m_bIsFirstShowPopUp ) {
			if ( m_objCam_Basic.active ) {
				m_fFlowTime	+= Time.deltaTime;
				if ( m_fFlowTime >= m_Delay_FirstShowPopUp ) {
					Show_Cam( m_StartingMenu );
					m_fFlowTime				= 0f;
					m_bIsFirstShowPopUp		= false;
				}
			}
			else if ( !csAppMng.m_bIsLoading && !Application.isLoadingLevel ) {
				csUtil.SetActivate( m_objCam_Main, true );
				csUtil.SetActivate( m_objCam_Basic, true );
			}
		}
		else {
			if ( m_State != STATE.COMPLETED ) {
				m_fFlowTime		+= Time.deltaTime;
				// The hide ends after 0.4 s, matching the panel shrink begun in Change_Menu;
				// showing m_DestMenu puts the state back to SHOWING.
				if ( m_State == STATE.HIDING && m_fFlowTime >= DELAY_MENU_ANI + DELAY_START_MENU_ANI ) {
					m_fFlowTime = 0f;
					
					m_OldMenu = m_CurMenu;
					Hide_Cam( m_CurMenu );
					Show_Cam( m_DestMenu );
					
					m_bIsCompleted = m_bIsCompleted_2 = false;
				}
				else if ( m_State == STATE.SHOWING && m_fFlowTime >= DELAY_MENU_ANI + DELAY_START_MENU_ANI + 0.1f ) {
					m_fFlowTime = 0f;
					
					m_bIsWorking	= false;
					m_State			= STATE.COMPLETED;
					m_bIsCompleted		= true;
					m_bIsCompleted_2	= false;
				}
			}

			// The free-trial countdown only runs while the ranking menu is current.
			if ( m_CurMenu == MENU.RANKING ) {
				Check_FreeTrial();
			}
		}
	}

	void LateUpdate () {
		// Exceptions are logged and not rethrown; if the rebuild throws, m_bIsCompleted_2 stays
		// true and the rebuild runs again next frame.
		try {
			if ( m_bIsCompleted == true ) {
				m_bIsCompleted_2		= true;
				m_bIsCompleted			= false;
			}
			else if ( m_bIsCompleted_2 == true ) {
				// Enables the grid that Show_Cam hid; this also empties the list before
				// Create_List refills it.
				Set_ScrollViewList( m_CurMenu, true );
				switch ( m_CurMenu ) {
					case MENU.RANKING :
					{
						csAppMng.m_csMissionMng.NetReq_List_My(-1);
						m_csList_Rank.Create_List();
						csKakaoFriends.Instance.Sort_Rank();
						m_csList_Rank.Reset_List();
					}
					break;
					case MENU.MISSION :
					{
						m_csAryList_Mission[(int)csMenu_Mission.m_CurTab].Create_List();
						m_csAryList_Mission[(int)csMenu_Mission.m_CurTab].Reset_List();
					}
					break;
					case MENU.INVITE :
					{
						m_csList_Invite.Create_List();
						m_csList_Invite.Reset_List();
						m_csKakaoMng.NetReq_Friends_ProfileImg();
					}
					break;
					case MENU.GIFT :
					{
						m_csList_Gift.Create_List();
						m_csList_Gift.Reset_List();
					}
					break;
				}
				m_bIsCompleted_2	= false;
			}
		}
		catch ( System.Exception _e ) {
			Debug.Log( _e.Message );
		}
	}
	
	private void Hide_Cam( MENU _Menu ) {
		int nMenu							= (int)_Menu;
		m_objAryPanel[nMenu].transform.localScale	= SCALE_HIDE;
		csUtil.SetActivate( m_objAryCam[nMenu], false );
	}
	
	private void Show_Cam( MENU _Menu ) {
		// The main button bar belongs to RANKING, MY_ITEM and PET_SHOP and slides only when
		// crossing between that group and the others: RANKING to MISSION hides it, MISSION to GIFT
		// leaves it alone.
		if ( _Menu == MENU.RANKING || _Menu == MENU.MY_ITEM || _Menu == MENU.PET_SHOP ) {
			if ( m_CurMenu != MENU.RANKING && m_CurMenu != MENU.MY_ITEM && m_CurMenu != MENU.PET_SHOP ) {
				iTween.MoveTo( m_objPanel_MainBtns, iTween.Hash(
				"y",			PANEL_MAIN_BTNS_SHOW_POS_Y,
				"easeType",		iTween.EaseType.easeInQuad,
				"time",			DELAY_MENU_ANI ) );
			}
		}
		else {
			if ( m_CurMenu == MENU.RANKING || m_CurMenu == MENU.MY_ITEM || m_CurMenu == MENU.PET_SHOP ) {
				iTween.MoveTo( m_objPanel_MainBtns, iTween.Hash(
				"y",			PANEL_MAIN_BTNS_HIDE_POS_Y,
				"easeType",		iTween.EaseType.easeOutQuad,
				"time",			DELAY_MENU_ANI ) );
			}
		}

		if ( _Menu == MENU.RANKING ) {
			if ( m_CurMenu != MENU.RANKING ) {
				iTween.ScaleTo(	m_objPanel_FreeTrial,	iTween.Hash(
				"x",			1,
				"y",			1,
				"easeType",		iTween.EaseType.easeOutBack,
				"time",			DELAY_MENU_ANI,
				"delay",		1.5f ) );
				iTween.ScaleTo(	m_objPanel_Reg_Coupon,	iTween.Hash(
				"x",			1,
				"y",			1,
				"easeType",		iTween.EaseType.easeOutBack,
				"time",			DELAY_MENU_ANI,
				"delay",		2 ) );
			}
		}
		else {
			if ( m_CurMenu == MENU.RANKING ) {
				iTween.ScaleTo(	m_objPanel_FreeTrial,	iTween.Hash(
				"x",			0.01f,
				"y",			0.01f,
				"easeType",		iTween.EaseType.easeInBack,
				"time",			DELAY_MENU_ANI ) );
				iTween.ScaleTo(	m_objPanel_Reg_Coupon,	iTween.Hash(
				"x",			0.01f,
				"y",			0.01f,
				"easeType",		iTween.EaseType.easeInBack,
				"time",			DELAY_MENU_ANI ) );
			}
		}

		// The checks above compare against the outgoing menu, so m_CurMenu may only change here,
		// after the tweens are chosen.
		m_CurMenu			= _Menu;
		if ( m_CurMenu == MENU.RANKING || m_CurMenu == MENU.MY_ITEM )
			m_PrevMenu		= m_CurMenu;
		int nMenu			= (int)m_CurMenu;
		csUtil.SetActivate( m_objAryCam[nMenu], true );
		// The list stays hidden while the panel grows; LateUpdate shows and rebuilds it once the
		// transition completes.
		Set_ScrollViewList( m_CurMenu, false );
		iTween.ScaleTo( m_objAryPanel[nMenu], iTween.Hash(
		"x",			1,	// 카메라를 끄기 때문에 z는 그대로 둔다..
		"easeType",		iTween.EaseType.easeInQuad,
		"time",			DELAY_MENU_ANI,
		"delay",		DELAY_START_MENU_ANI ) );
		m_State				= STATE.SHOWING;
	}
	
	public void Change_Menu( MENU _Menu ) {
		// Requests made during a transition, or for the menu already shown, are ignored.
		if ( m_State == STATE.COMPLETED && m_CurMenu != _Menu ) {
			csPopupMng.m_Inst.Close_Popup();
			csShopMng.m_Inst.Close();

			m_State					= STATE.HIDING;
			m_DestMenu				= _Menu;
			
			// 없어지기 시작하는 것..
			Set_ScrollViewList( m_CurMenu, false );
			// Shrinks the outgoing panel to x 0 over 0.3 s after a 0.1 s delay; Update waits the
			// same 0.4 s before swapping cameras.
			iTween.ScaleTo( m_objAryPanel[(int)m_CurMenu], iTween.Hash(
			"x",			0,
			"easeType",		iTween.EaseType.easeOutQuad,
			"time",			DELAY_MENU_ANI,
			"delay",		DELAY_START_MENU_ANI ) );
			// 여기까지
			
			m_fFlowTime				= 0f;
			m_bIsWorking			= true;
		}
	}

	/// <summary>
	/// Toggles the given menu's grid and always empties its list, whether showing or hiding; menus
	/// without a list are ignored. For MISSION only the current tab's grid is toggled, but every
	/// tab is emptied.
	/// </summary>
	private void Set_ScrollViewList( MENU _Menu, bool _bShow ) {
		switch ( _Menu ) {
			case MENU.RANKING :
			{
				csUtil.SetActivate( m_objGrid_List_Rank, _bShow );
				m_csList_Rank.Remove_ListAll();
			}
			break;
			case MENU.MISSION :
			{
				csUtil.SetActivate( m_objAryGrid_List_Mission[(int)csMenu_Mission.m_CurTab], _bShow );
				for ( int i = 0; i < csMissionMng.MAX_CATEGORY; ++i ) {
					m_csAryList_Mission[i].Remove_ListAll();
				}
			}
			break;
			case MENU.INVITE :
			{
				csUtil.SetActivate( m_objGrid_List_Invite, _bShow );
				m_csList_Invite.Remove_ListAll();
			}
			break;
			case MENU.GIFT :
			{
				csUtil.SetActivate( m_objGrid_List_Gift, _bShow );
				m_csList_Gift.Remove_ListAll();
			}
			break;
		}
	}

	/// <summary>
	/// Fills three pet info labels. String ids come in pairs per block type: PET_0_INFO_0 + type *
	/// 2 is the title and the next id is the level suffix, so type 2 uses ids +4 and +5.
	/// </summary>
	public static void Reset_InfoWindow_PetSkill_Txt( GameObject[] _objAryTxt_Info, int _nBlockType, int _nRank ) {
		csHanGul.List nHanGul		= csHanGul.List.PET_0_INFO_0 + _nBlockType * 2;
		csUtil.SetUILabel_Txt( _objAryTxt_Info[0], csHanGul.Get( nHanGul ) );
		
		csPet pInven				= csDoc.Get_Inven_Pet( _nBlockType, _nRank );
		float fValue				= csBalance.GetPet_Stat( _nBlockType, _nRank, pInven.m_nLevel );
		string strCurLV				= pInven.m_nLevel + csHanGul.Get( nHanGul + 1 );
		// The unit depends on the block type. ATK at level 3 with 12.34 shows 3, the suffix, 12.3
		// and the percent mark. WAIT and FALL get two decimals and seconds, ITEM gets no unit, and
		// other types leave the label unchanged.
		switch ( _nBlockType ) {
			case (int)csCommon.BlockType.ATK:
			case (int)csCommon.BlockType.MORE:
				csUtil.SetUILabel_Txt( _objAryTxt_Info[1], string.Format( "{0}{1:F1}{2}",
				                                                         strCurLV, fValue,
				                                                         csHanGul.Get( csHanGul.List.MARK_PERCENT ) ) );
				break;
			case (int)csCommon.BlockType.WAIT:
			case (int)csCommon.BlockType.FALL:
				csUtil.SetUILabel_Txt( _objAryTxt_Info[1], string.Format( "{0}{1:F2}{2}",
				                                                         strCurLV, fValue,
				                                                         csHanGul.Get( csHanGul.List.BUNDLE_SEC ) ) );
				break;
			case (int)csCommon.BlockType.ITEM:
				csUtil.SetUILabel_Txt( _objAryTxt_Info[1], string.Format( "{0}{1:F1}", strCurLV, fValue ) );
				break;
		}
		// A rank of -1 on the inventory pet clears the bonus line; otherwise the colour string for
		// the block type comes before the bonus.
		if ( pInven.m_nRank != -1 ) {
			csUtil.SetUILabel_Txt( _objAryTxt_Info[2], string.Format( "{0} {1}{2}",
			                                         csHanGul.Get( csHanGul.List.COLOR_RED + _nBlockType ),
			                                         csHanGul.Get( csHanGul.List.PET_INFO_BLOCK_BONUS ),
			                                         csBalance.GetPet_Block_Bonus( pInven.m_nRank, pInven.m_nLevel ) ) );
		}
		else {
			csUtil.SetUILabel_Txt( _objAryTxt_Info[2], string.Empty );
		}
	}

	/// <summary>
	/// Shows either the free-trial button or its countdown. Once the regen time has passed, the
	/// remainder is clamped to zero and the trial is enabled, so the button appears on the next
	/// call.
	/// </summary>
	private void Check_FreeTrial() {
		csUtil.SetActivate( m_objBtn_FreeTrial, csDoc.m_bIsEnable_FreeTrialGame );
		csUtil.SetActivate( m_objPanel_RemainTime_FreeTrial, !csDoc.m_bIsEnable_FreeTrialGame );
		if ( !csDoc.m_bIsEnable_FreeTrialGame ) {
			m_RemainTime_FreeTrial		= csDoc.m_Time_RegenFreeTrialGame - System.DateTime.Now;
			if ( m_RemainTime_FreeTrial <= System.TimeSpan.Zero ) {
				m_RemainTime_FreeTrial			= System.TimeSpan.Zero;
				csDoc.m_bIsEnable_FreeTrialGame  = true;
			}
			m_lblRemainTime_FreeTrial.text	= string.Format( "{0:00}:{1:00}:{2:00}", m_RemainTime_FreeTrial.Hours,
			                                                                         m_RemainTime_FreeTrial.Minutes,
			                                                                         m_RemainTime_FreeTrial.Seconds );
		}
	}
}

/// <summary>
/// Switches to m_TargetMenu on click, under the usual guards; the default PREV goes back to
/// m_PrevMenu, the last RANKING or MY_ITEM shown.
/// </summary>
public class csOnClick_Change_Menu : MonoBehaviour {
	public csMenuMng.MENU m_TargetMenu		= csMenuMng.MENU.PREV;
	
	private void OnClick() {
		if ( enabled && !csAppMng.m_bIsPauseApp && !csAppMng.m_bIsLoading && !csPopupMng.m_bIsShow &&
		     !csShopMng.m_bIsOpen ) {
			GameObject objMng		= GameObject.FindWithTag( "MenuMng" );
			csMenuMng.MENU targetMenu	= m_TargetMenu == csMenuMng.MENU.PREV ? csMenuMng.m_PrevMenu
			                                                                  : m_TargetMenu;
			csMenuMng menuMng		= objMng.GetComponent<csMenuMng>();
			menuMng.Change_Menu( targetMenu );
		}
	}
}

/// <summary>
/// While csDoc.m_nGgum is below MAX_GGUM, counts down to m_Time_RegenGgum and calls csDoc.Take_Item
/// for one GGUM when it is reached. The label shows MM:SS, so 90 s reads 01:30, and it is empty at
/// the cap.
/// </summary>
public class csUILbl_RegenGgumTime : MonoBehaviour {
	private UILabel m_lblTime;
	
	private System.TimeSpan m_RemainTime;
	
	void Start () {
		m_lblTime		= GetComponent<UILabel>();
	}
	
	void Update () {
		Check_Time();
		Reset_Time();
	}
	
	public void Check_Time() {
		if ( csDoc.m_nGgum < csBalance.MAX_GGUM ) {
			m_RemainTime		= csDoc.m_Time_RegenGgum - System.DateTime.Now;
			if ( m_RemainTime <= System.TimeSpan.Zero ) {
				csDoc.Take_Item( csCommon.ItemCode.GGUM, 1, false, true );
				m_RemainTime		= System.TimeSpan.Zero;
			}
		}
	}
	
	public void Reset_Time() {
		if ( csDoc.m_nGgum < csBalance.MAX_GGUM ) {
			m_lblTime.text		= string.Format( "{0:00}:{1:00}", m_RemainTime.Minutes,
			                                                          m_RemainTime.Seconds );
		}
		else {
			m_lblTime.text		= string.Empty;
		}
	}
}
