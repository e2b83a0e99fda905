using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 
/// 카카오 관리 (AppMng 오브젝트에 붙음)
/// 카카오 로그인 -> 게임 서버 로그인(신규 가입) -> 타이틀 로딩 (밸런스 -> 코드테이블 -> 미션 -> 초대 수 -> 로비 -> 펫 -> csTitle HIDE)
/// 친구에게 메시지 (꿈 선물, 조르기, 팝콘 선물, 초대) : NativeHelper 로 카카오톡 메시지.
/// 
/// </summary>
public class csKakaoMng : MonoBehaviour
{
	/// <summary>
	/// One Kakao account, built from the login answer by New_User; the other fields start at their
	/// defaults until set elsewhere.
	/// </summary>
	public class KakaoUser
	{
		public string		m_strUserID;
		public string		m_strNickname;
		public string		m_strProfileImageURL;
		public Texture2D	m_Tex2D;					// 프로필 사진 (null 이면 기본 사진)
		/// <summary>
		/// Set just before the Add, so it equals the user's position in whichever list holds it.
		/// </summary>
		public int			m_nIdxList;					// 자기 리스트 안의 위치
		public int			m_nRank;					// 1 부터
		public int			m_nScore;					// 주간 최고 점수
		public int			m_nFriendCnt;
		public bool			m_bIsBlockedMsg_Game;		// 게임 메시지(선물) 거부
		public bool			m_bIsBlockedMsg_Kakao;		// 카카오톡 메시지 거부
		public bool			m_bIsInvited;
		public DateTime		m_RegenTime_GiftMsg;		// 꿈 선물 가능 시간
		public DateTime		m_RegenTime_PesterMsg;		// 조르기 가능 시간
	}

	public enum MsgType { Invite, GiftGgum, GiftPopcorn, PesterGgum };
	public enum InviteResult { None, Succ, Warn_Block_Invite, Warn_31_Day, Warn_LIMIT_CNT_1DAY, Net_Err };

	public static csKakaoMng m_Inst;
	public static bool m_bIsKakaoLogIn = false;

	public static KakaoUser m_MyInfo = new KakaoUser();
	public static List<KakaoUser> m_listAppFriends = new List<KakaoUser>();		// 게임하는 친구 (나 포함)
	public static List<KakaoUser> m_listFriends = new List<KakaoUser>();		// 초대할 친구 (게임 안하는 친구)

	// 메시지 보낼 친구.
	public static KakaoUser m_pSelectedFriend;
	public static csList_Rank_Item m_Selected_List_Rank_Item;
	public static MsgType m_CurMsgType;
	public static int m_nIdxSelectedMsgUser;
	public static string m_strSelectedMsgUserID;
	public static string m_strSelectedMsgUserName;
	public static InviteResult m_InviteResult = InviteResult.None;

	public Texture2D m_texDefaultProfile;

	bool m_bIsNetReq_MsgBlocked;

	void Awake()
	{
		m_Inst = this;
	}

	//=================================================================================
	//   K A K A O   :   NativeHelper 응답
	//=================================================================================
	public void OnKakao_Login( JSONNode root )
	{
		// The loading indicator is cleared before the result is checked, so a failed login doesn't
		// leave it showing.
		csAppMng.m_Inst.Set_Loading( false, string.Empty );
		if( root["result"].AsInt != 0 ) {
			csPopupMng.m_Inst.Set_Popup( true, csPopupMng.PopupType.OK, csHanGul.Get( csHanGul.List.ERROR_NET_KAKAO_AUTH_CHECK ) );
			return;
		}

		// Both lists are cleared before refilling, so a repeated login doesn't duplicate friends.
		m_MyInfo = New_User( root );
		m_listAppFriends.Clear();
		m_listFriends.Clear();
		// My own entry always comes first in the app-friend list, which is why the count below
		// subtracts 1.
		m_listAppFriends.Add( m_MyInfo );

		JSONNode JsonNode_Friends = root["friends"];
		for( int i = 0; i < JsonNode_Friends.Count; i++ ) {
			KakaoUser csUser = New_User( JsonNode_Friends[i] );
			// The appUser flag decides the list: players go to m_listAppFriends, everyone else to
			// the invite list.
			List<KakaoUser> list = JsonNode_Friends[i]["appUser"].AsBool ? m_listAppFriends : m_listFriends;
			csUser.m_nIdxList = list.Count;
			list.Add( csUser );
		}
		// Minus 1 excludes my own entry; with no playing friends this is 0.
		csDoc.m_nNumAppFriend = m_MyInfo.m_nFriendCnt = m_listAppFriends.Count - 1;

		// The image loads run as coroutines and don't hold up the server login that follows.
		NetReq_Friends_ProfileImg();
		// If this ID isn't registered, OnError_Login retries on /Member/Regist.
		NetReq_Login( "/Member/Login", csHanGul.List.LOADING_GAMESERVER_LOGIN );
	}

	/// <summary>
	/// Only ID, nickname, image URL and the Kakao block flag come from the node; rank, score, game
	/// block and regen times keep their defaults.
	/// </summary>
	KakaoUser New_User( JSONNode _Node )
	{
		KakaoUser csUser = new KakaoUser();
		csUser.m_strUserID				= _Node["userID"].Value;
		csUser.m_strNickname			= _Node["nickname"].Value;
		csUser.m_strProfileImageURL		= _Node["profileImageURL"].Value;
		csUser.m_bIsBlockedMsg_Kakao	= _Node["messageBlocked"].AsBool;
		return csUser;
	}

	// 로그아웃 (탈퇴 후에도) : 로그아웃 상태로 타이틀.
	public void OnKakao_Logout()
	{
		m_bIsKakaoLogIn = false;
		// The session cookie is dropped so later server calls don't carry the old session.
		csNetMng.m_Cookie.ClearSessionCookie();
		m_MyInfo = new KakaoUser();
		m_listAppFriends.Clear();
		m_listFriends.Clear();
		csAppMng.m_Inst.GoScene_Title();
	}

	// 꿈 선물, 조르기, 팝콘 선물 메시지 결과.
	public void OnKakao_SendMessage( int _nResult )
	{
		csAppMng.m_Inst.Set_Loading( false, string.Empty );
		// Any non-zero result picks its text by whether the friend blocks Kakao messages, so
		// m_pSelectedFriend must be set before the request.
		if( _nResult != 0 ) {
			csPopupMng.m_Inst.Set_Popup( true, csPopupMng.PopupType.OK, csHanGul.Get( m_pSelectedFriend.m_bIsBlockedMsg_Kakao ? csHanGul.List.RESULT_MSG_GAME_ALLOW_KAKAO_BLOCKED : csHanGul.List.RESULT_SEND_NOT_KAKAO_MSG ) );
		}
		else if( m_CurMsgType == MsgType.GiftPopcorn ) {
			csPopupMng.m_Inst.Set_Popup( true, csPopupMng.PopupType.OK, string.Format( csHanGul.Get( csHanGul.List.RESULT_MSG_COMPLETE_GIFT_POPCORN ), m_strSelectedMsgUserName, csShopMng.m_nGiftPopcornAmount ) );
		}
	}

	// 초대 메시지 결과 (csList_Invite_Item 이 m_InviteResult 를 봄) : 0 -> Succ, 1 -> Warn_Block_Invite, 2 -> Warn_31_Day, 3 -> Warn_LIMIT_CNT_1DAY
	public void OnKakao_SendInviteMessage( int _nResult )
	{
		csAppMng.m_Inst.Set_Loading( false, string.Empty );
		// None is 0, so the result is shifted by 1, e.g. 2 -> 3 = Warn_31_Day; anything outside
		// 0..3, such as -1, becomes Net_Err.
		m_InviteResult = ( _nResult >= 0 && _nResult <= 3 ) ? (InviteResult)( _nResult + 1 ) : InviteResult.Net_Err;
	}

	//=================================================================================
	//   N E T W O R K   :   로그인
	//=================================================================================
	// /Member/Login   form: kakaoID, appVersion (csAppMng.APP_VERSION_CODE), osType (1 Android, 2 iOS)
	//                 reply: Result (0, 가입 안 된 ID 는 KAKAO_UNREGISTED -103, 낮은 버전은 NEED_CLIENT_UPDATE -107), SET-COOKIE ASP.NET_SessionId
	// /Member/Regist  form: 같음   reply: Result, SET-COOKIE ASP.NET_SessionId
	void NetReq_Login( string _strPath, csHanGul.List _Loading )
	{
		WWWForm form = new WWWForm();
		form.AddField( "kakaoID", m_MyInfo.m_strUserID );
		form.AddField( "appVersion", csAppMng.APP_VERSION_CODE );
		form.AddField( "osType", csAppMng.m_nTypeOS );

		csAppMng.m_csNetMng.Connect( csNetMng.m_strServerURL + _strPath, form, OnComplete_Login, OnError_Login, csHanGul.Get( _Loading ), string.Empty, false );
	}

	void OnError_Login( csNetMng.ResultCode _Code )
	{
		// The retry sends the same fields, so a new member is registered without any user step.
		if( _Code == csNetMng.ResultCode.KAKAO_UNREGISTED )
			NetReq_Login( "/Member/Regist", csHanGul.List.LOADING_GAMESERVER_NEW_MEMBER );
		else
			csAppMng.m_csNetMng.ShowReconnectPopup( null, null, csNetMng.Get_ErrorMsg( _Code ) );
	}

	// 타이틀 로딩 시작 (-> csBalance -> csMissionMng -> NetReq_GetInviteCount -> csDoc).
	void OnComplete_Login( JSONNode root )
	{
		csBalance.m_Inst.NetReq_GetBalance_Game();
	}

	//=================================================================================
	//   N E T W O R K   :   초대
	//=================================================================================
	// /Friend/GetInvitationCount  form: (없음)  reply: Result, InvitationCount
	public void NetReq_GetInviteCount()
	{
		csAppMng.m_csNetMng.Connect( csNetMng.m_strServerURL + "/Friend/GetInvitationCount", null, OnComplete_GetInviteCount, null, string.Empty, string.Empty, false );
	}

	void OnComplete_GetInviteCount( JSONNode root )
	{
		csDoc.m_nCntInviteFriends = root["InvitationCount"].AsInt;

		// The lobby request continues the chain only during title loading; outside the title only
		// the count is updated.
		if( csAppMng.m_Cur_Scene == csAppMng.Scene.TITLE )
			csDoc.m_Inst.NetReq_GetMyLobbyData();
	}

	// /Friend/SendInvitation  form: friendID  reply: Result, InvitationCount
	public void NetReq_InviteSend()
	{
		WWWForm form = new WWWForm();
		form.AddField( "friendID", m_strSelectedMsgUserID );

		csAppMng.m_csNetMng.Connect( csNetMng.m_strServerURL + "/Friend/SendInvitation", form, OnComplete_InviteSend, null, string.Empty, string.Empty, false );
	}

	void OnComplete_InviteSend( JSONNode root )
	{
		csDoc.m_nCntInviteFriends = root["InvitationCount"].AsInt;
		csPopupMng.m_Inst.Set_Popup( true, csPopupMng.PopupType.OK, csHanGul.Get( csHanGul.List.POPUP_CONTENTS_INVITE_SUCC ) );
	}

	//=================================================================================
	//   N E T W O R K   :   꿈 선물, 조르기
	//=================================================================================
	// /Friend/SendSocialCoin  form: friendID  reply: Result
	public void NetReq_SendGiftGgum()
	{
		NetReq_Friend( "/Friend/SendSocialCoin", csHanGul.List.LOADING_SEND_GIFT_GGUM );
	}

	// /Friend/PesterSocialCoin  form: friendID  reply: Result
	public void NetReq_PesterGgum()
	{
		NetReq_Friend( "/Friend/PesterSocialCoin", csHanGul.List.LOADING_PESTER_GGUM );
	}

	void NetReq_Friend( string _strPath, csHanGul.List _Loading )
	{
		WWWForm form = new WWWForm();
		form.AddField( "friendID", m_strSelectedMsgUserID );

		csAppMng.m_csNetMng.Connect( csNetMng.m_strServerURL + _strPath, form, OnComplete_Friend, null, csHanGul.Get( _Loading ), string.Empty, false );
	}

	// 다시 보낼 수 있는 시간 설정 후 카카오톡 메시지.
	void OnComplete_Friend( JSONNode root )
	{
		// Any type other than GiftGgum is treated as a pester.
		if( m_CurMsgType == MsgType.GiftGgum )
			m_pSelectedFriend.m_RegenTime_GiftMsg = DateTime.Now.Add( csBalance.MAX_TIME_ENABLE_GIFT_GGUM );
		else
			m_pSelectedFriend.m_RegenTime_PesterMsg = DateTime.Now.Add( csBalance.MAX_TIME_ENABLE_PESTER_GGUM );
		// The send buttons are reset after the regen time is set, so they see the new cooldown.
		m_Selected_List_Rank_Item.Reset_SendBtn();

		// The Kakao message goes out only after the server accepted; its answer arrives in
		// OnKakao_SendMessage.
		NativeHelper.Instance.Request( eKakaoActionType.SendMessage );
	}

	//=================================================================================
	//   N E T W O R K   :   메시지 차단
	//=================================================================================
	// 차단 (팝업 Yes)
	public void Do_NetReq_SetMsgBlocked()
	{
		NetReq_SetMsgBlocked( true );
	}

	// /Friend/SetMessageBlock  form: messageBlocked ("True" | "False")  reply: Result
	public void NetReq_SetMsgBlocked( bool _bIsBlocked )
	{
		csPopupMng.m_Inst.Close_Popup();
		// The reply carries only Result, so the requested value is kept here and applied on
		// completion; a second request before the reply overwrites it.
		m_bIsNetReq_MsgBlocked = _bIsBlocked;

		WWWForm form = new WWWForm();
		// bool.ToString() gives "True" or "False", as the server expects.
		form.AddField( "messageBlocked", _bIsBlocked.ToString() );

		csAppMng.m_csNetMng.Connect( csNetMng.m_strServerURL + "/Friend/SetMessageBlock", form, OnComplete_SetMsgBlocked, null, string.Empty, string.Empty, false );
	}

	void OnComplete_SetMsgBlocked( JSONNode root )
	{
		m_MyInfo.m_bIsBlockedMsg_Game = m_bIsNetReq_MsgBlocked;
		// The setting is the inverse of the flag: 1 means messages on, 0 means blocked.
		csAppMng.m_nArySetting[(int)csAppMng.Setting.MSG] = m_bIsNetReq_MsgBlocked ? 0 : 1;

		// Either menu may not be open, hence the null checks.
		if( csMenu_Setting.m_Inst != null )
			csMenu_Setting.m_Inst.Reset_Btn_MsgOnOff();
		if( csList_Rank.m_Inst != null )
			csList_Rank.m_Inst.Reset_List_SendBtn();
	}

	//=================================================================================
	//   프로필 사진
	//=================================================================================
	public void NetReq_Friends_ProfileImg()
	{
		// The two lists load in parallel, each one image at a time.
		StartCoroutine( Load_ProfileImg( m_listAppFriends ) );
		StartCoroutine( Load_ProfileImg( m_listFriends ) );
	}

	IEnumerator Load_ProfileImg( List<KakaoUser> _list )
	{
		for( int i = 0; i < _list.Count; i++ ) {
			KakaoUser csUser = _list[i];
			// Users that already have a texture or have no URL are skipped, so a repeated call
			// fetches only what is missing.
			if( csUser.m_Tex2D == null && csUser.m_strProfileImageURL.Length > 0 ) {
				WWW www = new WWW( csUser.m_strProfileImageURL );
				yield return www;
				// A failed download leaves m_Tex2D null, so the default picture is shown and a
				// later call tries again.
				if( string.IsNullOrEmpty( www.error ) )
					csUser.m_Tex2D = www.texture;
			}
		}
	}
}
