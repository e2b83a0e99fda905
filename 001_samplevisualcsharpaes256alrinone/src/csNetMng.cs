using UnityEngine;
using System.Collections;
using SimpleJSON;

/// <summary>
/// 
/// 게임 서버 통신 (AppMng 오브젝트에 붙음)
/// 
/// 모든 요청은 WWWForm POST, 응답은 JSON 이며 "Result" 가 0 일때만 성공.
/// 세션 : 응답 헤더 SET-COOKIE 의 ASP.NET_SessionId 쿠키를 저장해 요청 헤더 "Cookie" 로 돌려보냄.
///        m_Cookie.GetSessionCookie() 는 "ASP.NET_SessionId=<세션ID>" 문자열 (이름=값 그대로)을 돌려주며,
///        이 문자열이 AES256Cipher 의 키 (EndGame 의 score/gold, 상점의 itemCode 등 암호화).
/// 
/// </summary>
public class csNetMng : MonoBehaviour
{
	// 서버 주소 설정 파일 : Resources/ServerSetting.txt (한 줄, 예: http://localhost:8090)
	const string STR_RES_SERVER_SETTING = "ServerSetting";

	public static csNetMng m_Inst;
	public static string m_strServerURL;
	public static csSessionCookie m_Cookie = new csSessionCookie();

	public delegate void pOnCompleteCB( JSONNode root );
	public delegate void pOnErrorCB( ResultCode _Code );

	// 응답의 "Result" 값 (서버와 약속된 값). 0 외에는 모두 실패.
	public enum ResultCode
	{
		SUCCESS							= 0,
		NO_NET							= -1,		// 클라이언트 : 응답 없음 또는 JSON 아님
		BAD_REQUEST						= -100,
		DISCONNECT_SESSION				= -101,		// 세션 없음/만료
		ALREADY_RECEIVED_MAIL			= -102,		// 이미 받은 우편
		KAKAO_UNREGISTED				= -103,		// 가입 안 된 카카오 ID (/Member/Login -> /Member/Regist)
		NO_MAIL							= -104,		// 우편 없음
		KAKAO_UNAUTH_USER				= -105,
		KAKAO_AUTH_CHECK				= -106,
		NEED_CLIENT_UPDATE				= -107,		// appVersion < 서버 버전
		BLOCKED_USER					= -108,
		NOT_ENOUGH_GGUM					= -110,
		NOT_ENOUGH_GOLD					= -111,
		NOT_ENOUGH_POPCORN				= -112,
		NOT_ENOUGH_COUPON				= -113,
		NOT_ENOUGH_GOLD_START_GAME		= -114,
		NOT_ENOUGH_POPCORN_START_GAME	= -115,
		BAD_PET_EQUIP_START_GAME		= -116,
		COUPON_EXPIRE					= -120,
		COUPON_NONE_ID					= -121,
	};

	// 재접속용 마지막 요청.
	string m_strURL;
	WWWForm m_Form;
	pOnCompleteCB m_pOnCompleteCB;
	pOnErrorCB m_pOnErrorCB;
	string m_strLoadingMsg;
	string m_strErrorMsg;

	void Awake()
	{
		m_Inst = this;

		TextAsset txt = (TextAsset)Resources.Load( STR_RES_SERVER_SETTING, typeof(TextAsset) );
		m_strServerURL = txt.text.Trim();
	}

	//-------------------------------------------------------------------
	// _bIsReserved : 호출부 모두 false (사용 안 함)
	public void Connect( string _strURL, WWWForm _Form, pOnCompleteCB _pOnCompleteCB, pOnErrorCB _pOnErrorCB, string _strLoadingMsg = "", string _strErrorMsg = "", bool _bIsReserved = false )
	{
		m_strURL		= _strURL;
		m_Form			= _Form != null ? _Form : new WWWForm();
		m_pOnCompleteCB	= _pOnCompleteCB;
		m_pOnErrorCB	= _pOnErrorCB;
		m_strLoadingMsg	= _strLoadingMsg;
		m_strErrorMsg	= _strErrorMsg;

		StartCoroutine( Run_Connect( m_strURL, m_Form, m_pOnCompleteCB, m_pOnErrorCB, m_strLoadingMsg, m_strErrorMsg ) );
	}

	IEnumerator Run_Connect( string _strURL, WWWForm _Form, pOnCompleteCB _pOnCompleteCB, pOnErrorCB _pOnErrorCB, string _strLoadingMsg, string _strErrorMsg )
	{
		csAppMng.m_Inst.Set_Loading( true, _strLoadingMsg );

		Hashtable headers = _Form.headers;
		if( m_Cookie.SessionCookieIsSet ) {
			foreach( DictionaryEntry entry in m_Cookie.SessionCookie )
				headers[entry.Key] = entry.Value;
		}

		WWW www = new WWW( _strURL, _Form.data, headers );
		yield return www;

		// 콜백 전에 로딩 끔.
		csAppMng.m_Inst.Set_Loading( false, string.Empty );

		ResultCode Code = ResultCode.NO_NET;
		JSONNode root = null;
		if( string.IsNullOrEmpty( www.error ) ) {
			Save_Cookie( www );
			try {
				root = JSON.Parse( www.text );
				Code = (ResultCode)root["Result"].AsInt;
			}
			catch {}
		}

		if( Code == ResultCode.SUCCESS || Code == ResultCode.NO_MAIL )		// 우편 없음 : 빈 우편함의 응답 (csGiftMng 주석)
			_pOnCompleteCB( root );
		else if( _pOnErrorCB != null )
			_pOnErrorCB( Code );
		else if( Code == ResultCode.NO_NET )		// 응답 없음 : 다시 보내기
			ShowReconnectPopup( null, null, _strErrorMsg.Length > 0 ? _strErrorMsg : Get_ErrorMsg( Code ) );
		else		// 서버가 거절 : 다시 보내도 같음
			csAppMng.m_csPopupMng.Set_Popup( true, csPopupMng.PopupType.OK, Get_ErrorMsg( Code ) );
	}

	// SET-COOKIE 에서 ASP.NET_SessionId=... 만 보관.
	void Save_Cookie( WWW _www )
	{
		string strSetCookie;
		if( _www.responseHeaders.TryGetValue( csSessionCookie.KEY_SET_COOKIE, out strSetCookie ) ) {
			foreach( string str in strSetCookie.Split( ';', ',' ) ) {
				if( str.Trim().StartsWith( csSessionCookie.KEY_COOKIE_AUTH + "=" ) )
					m_Cookie.SetSessionCookie( str.Trim() );
			}
		}
	}

	//-------------------------------------------------------------------
	// 마지막 요청 다시 보내기.
	public void ReconnectCB()
	{
		csPopupMng.m_Inst.Close_Popup();
		StartCoroutine( Run_Connect( m_strURL, m_Form, m_pOnCompleteCB, m_pOnErrorCB, m_strLoadingMsg, m_strErrorMsg ) );
	}

	// 재접속 팝업 : Yes = 다시 보내기, No = _pBtnNo_ClickCB, 닫기 = _pBtnClose_ClickCB (없으면 No 와 같음)
	public void ShowReconnectPopup( csPopupMng.pBtn_ClickCB _pBtnNo_ClickCB, csPopupMng.pBtn_ClickCB _pBtnClose_ClickCB, string _strMsg )
	{
		bool bIsMsg = _strMsg.Length > 0;
		csAppMng.m_csPopupMng.Set_Popup( true, csPopupMng.PopupType.YesNo,
		                                 bIsMsg ? _strMsg : csHanGul.Get( csHanGul.List.ERROR_NET_BASIC_ASK_RECONN ),
		                                 csHanGul.Get( csHanGul.List.NET_ERROR_TITLE ),
		                                 bIsMsg ? csHanGul.Get( csHanGul.List.ERROR_NET_BASIC_ASK_RECONN ) : string.Empty,
		                                 ReconnectCB, _pBtnNo_ClickCB,
		                                 _pBtnClose_ClickCB != null ? _pBtnClose_ClickCB : _pBtnNo_ClickCB );
	}

	// Result 값에 맞는 문구.
	public static string Get_ErrorMsg( ResultCode _Code )
	{
		switch( _Code ) {
		case ResultCode.NO_NET:							return csHanGul.Get( csHanGul.List.NO_NET );
		case ResultCode.DISCONNECT_SESSION:				return csHanGul.Get( csHanGul.List.DISCONNECT_SESSION );
		case ResultCode.KAKAO_UNREGISTED:				return csHanGul.Get( csHanGul.List.ERROR_NET_KAKAO_UNREGISTED );
		case ResultCode.KAKAO_UNAUTH_USER:				return csHanGul.Get( csHanGul.List.ERROR_NET_KAKAO_UNAUTH_USER );
		case ResultCode.KAKAO_AUTH_CHECK:				return csHanGul.Get( csHanGul.List.ERROR_NET_KAKAO_AUTH_CHECK );
		case ResultCode.NEED_CLIENT_UPDATE:				return csHanGul.Get( csHanGul.List.ERROR_NET_NEED_CLIENT_UPDATE );
		case ResultCode.BLOCKED_USER:					return csHanGul.Get( csHanGul.List.ERROR_NET_BLOCKED_USER );
		case ResultCode.NOT_ENOUGH_GGUM:				return csHanGul.Get( csHanGul.List.ERROR_NET_NOT_ENOUGH_GGUM );
		case ResultCode.NOT_ENOUGH_GOLD:				return csHanGul.Get( csHanGul.List.ERROR_NET_NOT_ENOUGH_GOLD );
		case ResultCode.NOT_ENOUGH_POPCORN:				return csHanGul.Get( csHanGul.List.ERROR_NET_NOT_ENOUGH_POPCORN );
		case ResultCode.NOT_ENOUGH_COUPON:				return csHanGul.Get( csHanGul.List.ERROR_NET_NOT_ENOUGH_COUPON );
		case ResultCode.NOT_ENOUGH_GOLD_START_GAME:		return csHanGul.Get( csHanGul.List.ERROR_NET_NOT_ENOUGH_GOLD_START_GAME );
		case ResultCode.NOT_ENOUGH_POPCORN_START_GAME:	return csHanGul.Get( csHanGul.List.ERROR_NET_NOT_ENOUGH_POPCORN_START_GAME );
		case ResultCode.BAD_PET_EQUIP_START_GAME:		return csHanGul.Get( csHanGul.List.ERROR_NET_BAD_PET_EQUIP_START_GAME );
		case ResultCode.COUPON_EXPIRE:					return csHanGul.Get( csHanGul.List.RESULT_MSG_COUPON_EXPIRE );
		case ResultCode.COUPON_NONE_ID:					return csHanGul.Get( csHanGul.List.RESULT_MSG_COUPON_NONE_ID );
		default:										return csHanGul.Get( csHanGul.List.ERROR_BAD_REQEST );
		}
	}

	//-------------------------------------------------------------------
	// 회원 탈퇴 (팝업 Yes) : 서버 탈퇴 후 카카오 로그아웃 -> 타이틀.
	public void NetReq_Unregist()
	{
		csPopupMng.m_Inst.Close_Popup();

		// /Member/Unregist  form: (없음)  reply: Result
		Connect( m_strServerURL + "/Member/Unregist", null, OnComplete_Unregist, null, string.Empty, string.Empty, false );
	}

	void OnComplete_Unregist( JSONNode root )
	{
		NativeHelper.Instance.Request( eKakaoActionType.Logout );
	}
}
