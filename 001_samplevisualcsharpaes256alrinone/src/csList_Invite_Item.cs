/*
 * Shows one friend row of the invite list and reacts to the outcome of an invite. A row fills its
 * contents only while its trigger overlaps the scroll-view area collider, which is found once by
 * tag and shared statically. A static counter tracks how many rows are shown, and a row hides on
 * exit only while that counter is above csCommon.MAX_SHOW_SCROLLVIEW_LIST. Each frame Check_Result
 * polls the shared csKakaoMng result, and the row whose list index matches the selected user takes
 * it, shows the matching popup and updates its button.
 */
using UnityEngine;

public class csList_Invite_Item : MonoBehaviour
{
	public csKakaoMng.KakaoUser m_pKakaoUser;
	
	public GameObject m_objRope;
	public GameObject m_objTexProfile;
	public GameObject m_objName;
	public GameObject m_objBtnInvite;
	public GameObject m_objWait;

	public GameObject m_objUI;

	// for optimize
	private static Collider m_collAreaScrollView = null;
	/// <summary>
	/// Shared by all rows; OnEnable of any row sets it back to zero.
	/// </summary>
	public static int m_nShowCnt;

	void Awake()
	{
		if(m_collAreaScrollView == null)
		{
			m_collAreaScrollView = GameObject.FindWithTag("Area_ScrollView_Invite").GetComponent<BoxCollider>();
		}
	}

	void OnEnable()
	{
		csKakaoMng.m_InviteResult = csKakaoMng.InviteResult.None;
		csUtil.SetActivate(m_objUI, false);
		m_nShowCnt = 0;
	}

	void Update()
	{
		if(!enabled)	return;

		Check_Result();
	}

	void OnTriggerExit(Collider _Coll)
	{
		// With the limit at N, once N+1 rows are shown, a row that leaves hides and decrements the
		// counter back to N; at N or below, rows stay visible after leaving.
		if(enabled && m_objUI.active && _Coll == m_collAreaScrollView && m_nShowCnt > csCommon.MAX_SHOW_SCROLLVIEW_LIST)
		{
			csUtil.SetActivate(m_objUI, false);
			m_nShowCnt--;
		}
	}

	void OnTriggerEnter(Collider _Coll)
	{
		if(enabled && !m_objUI.active && _Coll == m_collAreaScrollView)
		{
			csUtil.SetActivate(m_objUI, true);
			Reset(m_pKakaoUser);
			m_nShowCnt++;
		}
	}

	void OnTriggerStay(Collider _Coll)
	{
		// Repeats the Enter logic so that a row still inside the area while its UI is hidden is
		// shown on a later physics step.
		if(enabled && !m_objUI.active && _Coll == m_collAreaScrollView)
		{
			csUtil.SetActivate(m_objUI, true);
			Reset(m_pKakaoUser);
			m_nShowCnt++;
		}
	}

	public void Check_Result()
	{
		if(csKakaoMng.m_InviteResult != csKakaoMng.InviteResult.None && m_pKakaoUser.m_nIdxList == csKakaoMng.m_nIdxSelectedMsgUser)
		{
			// The shared result is cleared before it is handled, so no other row and no later
			// frame handles it again.
			csKakaoMng.InviteResult resultTmp = csKakaoMng.m_InviteResult;
			csKakaoMng.m_InviteResult = csKakaoMng.InviteResult.None;
			switch( resultTmp )
			{
				case csKakaoMng.InviteResult.Succ:
				{
					csKakaoMng.m_Inst.NetReq_InviteSend();
					m_pKakaoUser.m_bIsInvited = true;
				}
				break;

				case csKakaoMng.InviteResult.Warn_Block_Invite:
				{
					csAppMng.m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.OK, csHanGul.Get(csHanGul.List.POPUP_CONTENTS_INVITE_BLOCKED), string.Empty, string.Empty, null, null, null);
					m_pKakaoUser.m_bIsInvited = true;
				}
				break;

				case csKakaoMng.InviteResult.Warn_31_Day:
				{
					csAppMng.m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.OK, string.Format(csHanGul.Get(csHanGul.List.POPUP_CONTENTS_INVITE_WARN_LIMIT_31_DAY), csBalance.INVITE_SAME_PEOPLE_DELAY), string.Empty, string.Empty, null, null, null);
					m_pKakaoUser.m_bIsInvited = true;
				}
				break;

				case csKakaoMng.InviteResult.Warn_LIMIT_CNT_1DAY:
				{
					csAppMng.m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.OK, string.Format(csHanGul.Get(csHanGul.List.POPUP_CONTENTS_INVITE_WARN_LIMIT_20_MAN), csBalance.MAX_INVITE_CNT_1DAY), string.Empty, string.Empty, null, null, null);
					m_pKakaoUser.m_bIsInvited = true;
				}
				break;
				
				case csKakaoMng.InviteResult.Net_Err:
				{
					// A network error leaves m_bIsInvited unchanged, so the invite button stays
					// available for another try.
					csAppMng.m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.OK, csHanGul.Get(csHanGul.List.ERROR_NET_BASIC_ASK_RECONN), string.Empty, string.Empty, null, null, null);
				}
				break;
			}

			Reset_InviteBtn();
		}
	}

	public void Reset(csKakaoMng.KakaoUser _KakaoUser)
	{
		m_pKakaoUser = _KakaoUser;

		// While the row is hidden, only the user reference is stored; OnTriggerEnter or
		// OnTriggerStay fills the visuals when it calls Reset after showing the row.
		if(!m_objUI.active)	return;

		Reset_InviteBtn();
		
		// The rope graphic is hidden only for the row at list index 0.
		csUtil.SetActivate(m_objRope, (m_pKakaoUser.m_nIdxList > 0));
		Reset_ProfileTex();
		csUtil.SetUILabel_Txt(m_objName, m_pKakaoUser.m_strNickname);
	}

	private void Reset_InviteBtn()
	{
		csUtil.SetActivate(m_objBtnInvite, !m_pKakaoUser.m_bIsInvited);
		csUtil.SetActivate(m_objWait, m_pKakaoUser.m_bIsInvited);
	}

	public void Reset_ProfileTex()
	{
		// Falls back to the shared default texture while the user has no profile texture.
		if(m_pKakaoUser.m_Tex2D != null)
		{
			csUtil.SetUITexture_Tex(m_objTexProfile, m_pKakaoUser.m_Tex2D);
		}
		else
		{
			csUtil.SetUITexture_Tex(m_objTexProfile, csAppMng.m_csKakaoMng.m_texDefaultProfile);
		}
	}
}
