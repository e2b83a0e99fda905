using UnityEngine;
using SimpleJSON;

// 카카오 SDK (Android) 호출.
// Java : UnityPlayer.currentActivity 의 메서드 (인자는 모두 String)
//   KakaoLogin()                                         -> OnKakaoLogin
//   KakaoLogout()                                        -> OnKakaoLogout
//   KakaoSendMessage(receiverID, message)                -> OnKakaoSendMessage        (꿈 선물, 조르기, 팝콘 선물)
//   KakaoSendInviteMessage(receiverID, message)          -> OnKakaoSendInviteMessage  (초대)
//   KakaoEndGame(score, message)                         (응답 없음. 주간 최고 점수 자랑)
// 응답 : UnitySendMessage("NativeHelper", 메서드, JSON 문자열)
//   OnKakaoLogin   {"result":0,"userID":"..","nickname":"..","profileImageURL":"..","messageBlocked":false,
//                   "friends":[{"userID":"..","nickname":"..","profileImageURL":"..","appUser":true,"messageBlocked":false}, ...]}
//                  appUser : 이 게임을 하는 친구, messageBlocked : 카카오톡 메시지 수신 거부
//   그 외          {"result":N}  N = 0 성공, 1 받는 친구가 메시지/초대 거부, 2 같은 친구를 INVITE_SAME_PEOPLE_DELAY(31)일 안에 다시 초대,
//                  3 하루 초대 한도(MAX_INVITE_CNT_1DAY) 초과, 그 밖의 값 실패
public enum eKakaoActionType
{
	Login,
	Logout,
	SendMessage,
	SendInviteMessage,
	EndGame,
}

public class NativeHelper : MonoBehaviour {
	private static NativeHelper m_Inst;
	public static NativeHelper Instance {
		get {
			if (m_Inst == null) {
				m_Inst = FindObjectOfType(typeof(NativeHelper)) as NativeHelper;
				if (m_Inst == null) {
					m_Inst = new GameObject("NativeHelper").AddComponent<NativeHelper>();
					DontDestroyOnLoad(m_Inst);
				}
			}
			return m_Inst;
		}
	}

	// csKakaoMng.MsgType 순서 { Invite, GiftGgum, GiftPopcorn, PesterGgum } 의 메시지 ({0}: 내 닉네임, {1}: 팝콘 수)
	static readonly csHanGul.List[] m_AryMsg = {
		csHanGul.List.STR_KAKAO_MSG_DEFAULT_INVITE, csHanGul.List.STR_KAKAO_MSG_DEFAULT_GIFT_GGUM,
		csHanGul.List.STR_KAKAO_MSG_DEFAULT_GIFT_POPCORN, csHanGul.List.STR_KAKAO_MSG_DEFAULT_PESTER_GGUM };

	public void Request(eKakaoActionType _Type) {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		string strNickname = csKakaoMng.m_MyInfo.m_strNickname;

		switch (_Type) {
		case eKakaoActionType.Login:
			csAppMng.m_Inst.Set_Loading(true, csHanGul.Get(csHanGul.List.LOADING_KAKAO_LOGIN));
			jo.Call("KakaoLogin");
			break;
		case eKakaoActionType.Logout:
			csAppMng.m_Inst.Set_Loading(true, string.Empty);
			jo.Call("KakaoLogout");
			break;
		case eKakaoActionType.SendMessage:
		case eKakaoActionType.SendInviteMessage:
			csAppMng.m_Inst.Set_Loading(true, string.Empty);
			jo.Call(_Type == eKakaoActionType.SendMessage ? "KakaoSendMessage" : "KakaoSendInviteMessage", csKakaoMng.m_strSelectedMsgUserID,
			        string.Format(csHanGul.Get(m_AryMsg[(int)csKakaoMng.m_CurMsgType]), strNickname, csShopMng.m_nGiftPopcornAmount));
			break;
		case eKakaoActionType.EndGame:
			jo.Call("KakaoEndGame", csDoc.m_nWeeklyBestScore.ToString(),
			        string.Format(csHanGul.Get(csHanGul.List.STR_KAKAO_MSG_DEFAULT_BOAST), strNickname, csDoc.m_nWeeklyBestScore));
			break;
		}
	}

	void OnKakaoLogin(string _strParam) {
		csKakaoMng.m_Inst.OnKakao_Login(JSON.Parse(_strParam));
	}

	void OnKakaoLogout(string _strParam) {
		csKakaoMng.m_Inst.OnKakao_Logout();
	}

	void OnKakaoSendMessage(string _strParam) {
		csKakaoMng.m_Inst.OnKakao_SendMessage(JSON.Parse(_strParam)["result"].AsInt);
	}

	void OnKakaoSendInviteMessage(string _strParam) {
		csKakaoMng.m_Inst.OnKakao_SendInviteMessage(JSON.Parse(_strParam)["result"].AsInt);
	}
}
