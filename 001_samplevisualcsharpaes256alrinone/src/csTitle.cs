using UnityEngine;

/// <summary>
/// 
/// 타이틀 관리
/// LOGIN		: 로그인 버튼 (약관 동의 후 카카오 또는 게스트)
/// COMPLETED	: 로딩 끝, 푸시 등록 중 (카카오 로그인만. csGCM.OnEnd_Regist 가 HIDE 로)
/// HIDE		: 메뉴로 (게스트는 게스트 아이템, 펫 지급)
/// 
/// </summary>
public class csTitle : MonoBehaviour
{
	public enum STATE { LOGIN, COMPLETED, HIDE };

	public static csTitle m_Inst;
	public static bool m_bIsCheckAgree = false;			// 약관 동의

	public STATE m_State = STATE.LOGIN;

	void Awake()
	{
		m_Inst = this;
	}

	void Start()
	{
		csAppMng.m_Inst.Play_Sound( csSoundMng.List.SND_VOICE_TITLE );
	}

	public void Set_State( STATE _State )
	{
		// 카카오 로그인은 푸시 등록 (COMPLETED) 을 거쳐서 HIDE.
		if( _State == STATE.HIDE && csKakaoMng.m_bIsKakaoLogIn && m_State != STATE.COMPLETED )
			_State = STATE.COMPLETED;

		m_State = _State;

		switch( m_State ) {
		case STATE.COMPLETED:
			if( csKakaoMng.m_bIsKakaoLogIn )
				csGCM.Instance.Regist_GCMHub();
			else
				m_State = STATE.LOGIN;		// 로그인 전 (모두닫기) : 등록할 것이 없음
			break;

		case STATE.HIDE:
			if( !csKakaoMng.m_bIsKakaoLogIn )
				csDoc.Reset_GuestData();
			csAppMng.m_Inst.Change_Scene( csAppMng.Scene.MENU, true, true );
			break;
		}
	}
}
