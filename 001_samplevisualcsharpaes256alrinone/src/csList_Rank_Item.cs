/*
 * A ranking-list row that shows one user's rank, profile picture, medal, nickname, friend count,
 * score, and the buttons for the current ranking tab. Reset binds a user and redraws the row, but
 * only while m_objUI is active. The trigger callbacks check against the shared scroll-area
 * collider, toggle m_objUI, and call Reset, and they count visible rows in the static m_nShowCnt.
 * Update refreshes the countdown labels every frame for the tab held by csMenu_Ranking.m_Inst, so
 * that instance must exist before rows update.
 */
using UnityEngine;
using System;

public class csList_Rank_Item : MonoBehaviour
{
	/// <summary>
	/// Sizes the medal arrays and is the cutoff for medal display: any rank of 3 or less, including
	/// 0 or negative, takes the medal branch in Reset.
	/// </summary>
	public const int RANK_BEST_3 = 3;
	
	public csKakaoMng.KakaoUser m_pKakaoUser;
	
	public GameObject m_objRope;
	public GameObject m_objTexProfile;
	public GameObject m_objMedal;
	public GameObject m_objName;
	public GameObject m_objFriendCntBG;
	public GameObject m_objFriendCnt;
	public GameObject m_objLblRemainTime_SendGgum;
	public GameObject m_objLblRemainTime_PesterGgum;
	
	/// <summary>
	/// Index 0 is the background for other users' rows, and index 1 is the background for the local
	/// user's row.
	/// </summary>
	public GameObject[] m_objArySpr_BG = new GameObject[2];
	public GameObject[] m_objAryMedal = new GameObject[RANK_BEST_3];
	/// <summary>
	/// Index 0 shows the formatted score when it is positive, and index 1 is shown in its place
	/// otherwise.
	/// </summary>
	public GameObject[] m_objAryScore = new GameObject[2];
	public GameObject[] m_objAryPanel_SendBtns = new GameObject[csMenu_Ranking.MAX_TAB];
	public GameObject[] m_objAryBtn_SendGgum = new GameObject[4];
	public GameObject[] m_objAryBtn_SendPopcorn = new GameObject[3];
	public GameObject[] m_objAryBtn_PesterGgum = new GameObject[3];
	/// <summary>
	/// Index 0 is the numeric rank label used above rank 3, and index 1 is shown instead for the
	/// top three.
	/// </summary>
	public GameObject[] m_objAryRank = new GameObject[2];
	public GameObject[] m_objAryRankBest3 = new GameObject[RANK_BEST_3];
	
	/// <summary>
	/// Static, so it is shared by every row and looked up only once, by tag, in the first Awake;
	/// the trigger callbacks compare the entering collider against it.
	/// </summary>
	static Collider m_collAreaScrollView = null;
	private UILabel m_lblRemainTime_SendGgum;
	private UILabel m_lblRemainTime_PesterGgum;
	
	public GameObject m_objUI;
	
	/// <summary>
	/// Shared count of rows whose UI is shown. Every row's OnEnable resets it to 0, and
	/// OnTriggerExit compares it with csCommon.MAX_SHOW_SCROLLVIEW_LIST.
	/// </summary>
	public static int m_nShowCnt;
	/// <summary>
	/// Set in Reset to the row that is currently showing the local user.
	/// </summary>
	public static csList_Rank_Item m_csListItem;
	
	
	// Use this for initialization
	void Awake()
	{
		if(m_collAreaScrollView == null)
		{
			m_collAreaScrollView = GameObject.FindWithTag("Area_ScrollView_Rank").GetComponent<BoxCollider>();
		}
		
		m_lblRemainTime_SendGgum = m_objLblRemainTime_SendGgum.GetComponent<UILabel>();
		m_lblRemainTime_PesterGgum = m_objLblRemainTime_PesterGgum.GetComponent<UILabel>();
	}
	
	void OnEnable()
	{
		// Rows start hidden. The scroll-area triggers activate them again and redraw them.
		csUtil.SetActivate(m_objUI, false);
		m_nShowCnt = 0;
	}
	
	void Update()
	{
		// Only rows with a bound user refresh. The popcorn tab has no countdown, so it has no case
		// here.
		if(enabled && m_pKakaoUser != null)
		{
			switch(csMenu_Ranking.m_Inst.m_nTab)
			{
				case csMenu_Ranking.TAB_GGUM_SEND :
					if(!m_pKakaoUser.m_bIsBlockedMsg_Game) // 편지 기능을 거부한 유저가 아니면
					{ Reset_RemainTime_SendGgum(); }
					break;
					
				case csMenu_Ranking.TAB_GGUM_PESTER :
					if(!m_pKakaoUser.m_bIsBlockedMsg_Kakao) // 카카오 메시지를 거부한 유저가 아니면
					{ Reset_RemainTime_PesterGgum(); }
					break;
			}
		}
	}
	
	void OnTriggerExit(Collider _Coll)
	{
		// A row that leaves the scroll area is hidden only while more than the limit are shown.
		// For example, with a limit of 10 and a count of 10, the row stays visible.
		if(enabled && m_objUI.active && _Coll == m_collAreaScrollView)
		{
			if(m_nShowCnt > csCommon.MAX_SHOW_SCROLLVIEW_LIST)
			{
				csUtil.SetActivate(m_objUI, false);
				--m_nShowCnt;
			}
		}
	}
	
	void OnTriggerEnter(Collider _Coll)
	{
		// A row becomes visible when it enters the scroll area and its UI is hidden.
		if(enabled && !m_objUI.active && _Coll == m_collAreaScrollView)
		{
			csUtil.SetActivate(m_objUI, true);
			// Reset must come after the activation, because Reset returns early while m_objUI is
			// inactive.
			Reset(m_pKakaoUser);
			++m_nShowCnt;
		}
	}
	
	void OnTriggerStay(Collider _Coll)
	{
		// Stay also re-shows rows that are already overlapping the area while hidden, for instance
		// after OnEnable hid them, since no new enter event fires for those.
		if(enabled && !m_objUI.active && _Coll == m_collAreaScrollView)
		{
			csUtil.SetActivate(m_objUI, true);
			Reset(m_pKakaoUser);
			++m_nShowCnt;
		}
	}
	
	public void Reset(csKakaoMng.KakaoUser _KakaoUser)
	{
		// The user is stored even when the row is hidden, so a later trigger can redraw it with
		// the same user.
		m_pKakaoUser = _KakaoUser;
		
		if(!m_objUI.active || m_pKakaoUser == null) { return; }
		
		// bIsMyRank is reused for three different flags in turn: own row, top-three rank, and
		// positive score.
		bool bIsMyRank = (m_pKakaoUser.m_strUserID == csKakaoMng.m_MyInfo.m_strUserID) ? true : false;
		
		csUtil.SetActivate(m_objArySpr_BG[0], !bIsMyRank);
		csUtil.SetActivate(m_objArySpr_BG[1], bIsMyRank);
		
		if(bIsMyRank){ m_csListItem = gameObject.GetComponent<csList_Rank_Item>(); }
		
		Reset_SendBtn();
		
		// The rope is shown for every list index above 0, which leaves the first row without it.
		csUtil.SetActivate(m_objRope, (m_pKakaoUser.m_nIdxList>0));
		
		if(m_pKakaoUser.m_Tex2D != null)
		{ csUtil.SetUITexture_Tex(m_objTexProfile, m_pKakaoUser.m_Tex2D); }
		else
		{ csUtil.SetUITexture_Tex(m_objTexProfile, csAppMng.m_csKakaoMng.m_texDefaultProfile); }
		
		// For example, rank 2 activates the medal and leaves only m_objAryMedal[1] and
		// m_objAryRankBest3[1] shown inside the loop.
		bIsMyRank = (m_pKakaoUser.m_nRank <= RANK_BEST_3) ? true : false;
		
		csUtil.SetActivate(m_objMedal, bIsMyRank);
		csUtil.SetActivate(m_objAryRank[0], !bIsMyRank);
		csUtil.SetActivate(m_objAryRank[1],  bIsMyRank);
		
		if(!bIsMyRank)
		{ csUtil.SetUILabel_Txt(m_objAryRank[0], m_pKakaoUser.m_nRank.ToString()); }
		else
		{
			for(int i=0; i<RANK_BEST_3; ++i)
			{
				bool bIsShow = (i+1 == m_pKakaoUser.m_nRank) ? true : false;
				csUtil.SetActivate(m_objAryMedal[i], bIsShow);
				csUtil.SetActivate(m_objAryRankBest3[i], bIsShow);
			}
		}
		
		csUtil.SetUILabel_Txt(m_objName, m_pKakaoUser.m_strNickname);
		
		// The friend count is hidden only when the check flag and iOS both hold; Reset_SendBtn
		// hides every button under the same condition.
		if(csAppMng.m_bIsChecked && csAppMng.m_nTypeOS == csAppMng.OS_TYPE_IOS)
		{
			csUtil.SetActivate(m_objFriendCntBG, false);
			csUtil.SetActivate(m_objFriendCnt, false);
		}
		else
		{
			csUtil.SetActivate(m_objFriendCntBG, true);
			csUtil.SetActivate(m_objFriendCnt, true);
			
			// Count followed by the localized unit text, such as 12 and the BUNDLE_PEOPLE string.
			csUtil.SetUILabel_Txt(m_objFriendCnt, 
				string.Format("{0}{1}", 
					m_pKakaoUser.m_nFriendCnt,
					csHanGul.Get(csHanGul.List.BUNDLE_PEOPLE)
				)
			);
		}
		
		bIsMyRank = (m_pKakaoUser.m_nScore > 0) ? true : false;
		
		csUtil.SetActivate(m_objAryScore[0], bIsMyRank);
		csUtil.SetActivate(m_objAryScore[1],!bIsMyRank);
		// "n0" groups thousands with no decimals in the current culture, so 1234567 becomes
		// "1,234,567".
		if(bIsMyRank){ csUtil.SetUILabel_Txt(m_objAryScore[0], m_pKakaoUser.m_nScore.ToString("n0")); }
	}
	
	/// <summary>
	/// Dereferences m_pKakaoUser without a null check, so a user must already be bound. Reset calls
	/// it only after its null check.
	/// </summary>
	public void Reset_SendBtn()
	{
		if(csAppMng.m_bIsChecked && csAppMng.m_nTypeOS == csAppMng.OS_TYPE_IOS)
		{
			for(int i=0; i<4; ++i)
			{
				csUtil.SetActivate(m_objAryBtn_SendGgum[i], false);
			}
			
			for(int i=0; i<3; ++i)
			{
				csUtil.SetActivate(m_objAryBtn_SendPopcorn[i], false);
			}
			
			for(int i=0; i<3; ++i)
			{
				csUtil.SetActivate(m_objAryBtn_PesterGgum[i], false);
			}
			
			for(int i=0; i<csMenu_Ranking.MAX_TAB; ++i)
			{
				csUtil.SetActivate(m_objAryPanel_SendBtns[i], false);
			}
		}
		else
		{
			for(int nTab=0; nTab<csMenu_Ranking.MAX_TAB; ++nTab)
			{
				// Only the panel of the current tab is active, and the switch below sets the
				// buttons inside it.
				csUtil.SetActivate(m_objAryPanel_SendBtns[nTab], (nTab == csMenu_Ranking.m_Inst.m_nTab) ? true : false);
			}
			
			switch(csMenu_Ranking.m_Inst.m_nTab)
			{
				case csMenu_Ranking.TAB_GGUM_SEND :
					// For a user who blocks game messages, send buttons 0 and 1 are hidden; index
					// 3 is shown on the local user's own row and index 2 on others.
					if(m_pKakaoUser.m_bIsBlockedMsg_Game) // 편지 기능을 거부한 유저
					{
						csUtil.SetActivate(m_objAryBtn_SendGgum[0], false);
						csUtil.SetActivate(m_objAryBtn_SendGgum[1], false);
						
						bool bIsMyRank = (m_pKakaoUser.m_strUserID == csKakaoMng.m_MyInfo.m_strUserID) ? true : false;
						csUtil.SetActivate(m_objAryBtn_SendGgum[2], !bIsMyRank);
						csUtil.SetActivate(m_objAryBtn_SendGgum[3],  bIsMyRank);
					}
					else // 편지 보내기 버튼 갱신
					{
						// The countdown helper chooses between button 0 (ready) and button 1
						// (waiting).
						Reset_RemainTime_SendGgum();
						
						csUtil.SetActivate(m_objAryBtn_SendGgum[2], false);
						csUtil.SetActivate(m_objAryBtn_SendGgum[3], false);
					}
					break;
					
				case csMenu_Ranking.TAB_POPCORN_SEND :
					if(m_pKakaoUser.m_bIsBlockedMsg_Game) // 편지 기능을 거부한 유저
					{
						csUtil.SetActivate(m_objAryBtn_SendPopcorn[0], false);
						
						bool bIsMyRank = (m_pKakaoUser.m_strUserID == csKakaoMng.m_MyInfo.m_strUserID) ? true : false;
						csUtil.SetActivate(m_objAryBtn_SendPopcorn[1], !bIsMyRank);
						csUtil.SetActivate(m_objAryBtn_SendPopcorn[2],  bIsMyRank);
					}
					else
					{
						csUtil.SetActivate(m_objAryBtn_SendPopcorn[0], true);
						csUtil.SetActivate(m_objAryBtn_SendPopcorn[1], false);
						csUtil.SetActivate(m_objAryBtn_SendPopcorn[2], false);
					}
					break;
					
				case csMenu_Ranking.TAB_GGUM_PESTER :
					// On the local user's own row, all three pester buttons are hidden.
					if(m_pKakaoUser.m_strUserID != csKakaoMng.m_MyInfo.m_strUserID) // 내 랭크가 아니면
					{
						if(m_pKakaoUser.m_bIsBlockedMsg_Kakao) // 카카오 메시지를 거부한 유저
						{
							csUtil.SetActivate(m_objAryBtn_PesterGgum[0], false);
							csUtil.SetActivate(m_objAryBtn_PesterGgum[1], false);
							csUtil.SetActivate(m_objAryBtn_PesterGgum[2],  true);
						}
						else // 조르기 버튼 갱신
						{
							Reset_RemainTime_PesterGgum();
							
							csUtil.SetActivate(m_objAryBtn_PesterGgum[2], false);
						}
					}
					else // 내 랭크면
					{
						for(int i=0; i<3; ++i)
						{ csUtil.SetActivate(m_objAryBtn_PesterGgum[i], false); }
					}
					break;
			}
		}
	}
	
	public void Reset_RemainTime_SendGgum()
	{
		TimeSpan remainTime = m_pKakaoUser.m_RegenTime_GiftMsg - System.DateTime.Now;
		// A negative span means the regen time has already passed, so it is treated as zero and
		// the button is ready.
		if(remainTime < TimeSpan.Zero)
		{ remainTime = TimeSpan.Zero; }
		
		// The local user's own row never shows the countdown, so button 0 stays active there.
		bool bIsRemain = (m_pKakaoUser.m_strUserID != csKakaoMng.m_MyInfo.m_strUserID &&
						  remainTime > TimeSpan.Zero)
						 ? true : false;
		
		csUtil.SetActivate(m_objAryBtn_SendGgum[0], !bIsRemain);
		csUtil.SetActivate(m_objAryBtn_SendGgum[1], bIsRemain);
		
		if(bIsRemain)
		{
			// Only hours and minutes are shown. A span of 1 day, 2 h and 5 min shows "02:05", and
			// 45 seconds left shows "00:00" while button 1 is active.
			m_lblRemainTime_SendGgum.text = 
				string.Format("{0:00}:{1:00}", remainTime.Hours, remainTime.Minutes);
		}
	}
	
	public void Reset_RemainTime_PesterGgum()
	{
		// Same countdown logic as Reset_RemainTime_SendGgum, but on the local user's own row every
		// pester button is hidden instead.
		if(m_pKakaoUser.m_strUserID != csKakaoMng.m_MyInfo.m_strUserID)
		{
			TimeSpan remainTime = m_pKakaoUser.m_RegenTime_PesterMsg - System.DateTime.Now;
			if(remainTime < TimeSpan.Zero)
			{ remainTime = TimeSpan.Zero; }
			
			bool bIsRemain = (remainTime > TimeSpan.Zero) ? true : false;
			
			csUtil.SetActivate(m_objAryBtn_PesterGgum[0], !bIsRemain);
			csUtil.SetActivate(m_objAryBtn_PesterGgum[1], bIsRemain);
			
			if(bIsRemain)
			{
				m_lblRemainTime_PesterGgum.text = 
					string.Format("{0:00}:{1:00}", remainTime.Hours, remainTime.Minutes);
			}
		}
		else
		{
			for(int i=0; i<3; ++i)
			{ csUtil.SetActivate(m_objAryBtn_PesterGgum[i], false); }
		}
	}
}
