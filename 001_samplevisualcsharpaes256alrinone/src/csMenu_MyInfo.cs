/*
 * Fills the profile panel with the player's picture, name, friend count, scores, play counts and
 * awake pets' levels. Enabling the panel sets a flag, and the next Update does the refresh once
 * and clears it, so the labels are rebuilt each time the panel is shown rather than every frame.
 */
using UnityEngine;

public class csMenu_MyInfo : MonoBehaviour
{
	public GameObject m_objTex2D_MyProfile;
	public GameObject m_objTxt_MyName;
	public GameObject m_objTxt_MyFriendCnt;
	public GameObject m_objTxt_WeeklyBestScore;
	public GameObject m_objTxt_BestScore;
	public GameObject m_objTxt_PlayCnt;
	public GameObject m_objTxt_WeeklyPlayCnt;

	public GameObject[] m_objAryTxt_PetLevel = new GameObject[csDefine.F_LIMIT_PET_NUM];

	private bool m_bIsReset;

	void OnEnable()
	{
		m_bIsReset = true;
	}

	void Update()
	{
		if(m_bIsReset)
		{
			Reset();
		}
	}

	private void Reset()
	{
		// Picture and nickname are only set when present, so a missing value leaves the previous
		// content in place.
		if(csKakaoMng.m_MyInfo.m_Tex2D != null)
		{
			csUtil.SetUITexture_Tex(m_objTex2D_MyProfile, csKakaoMng.m_MyInfo.m_Tex2D);
		}

		if(csKakaoMng.m_MyInfo.m_strNickname != null)
		{
			csUtil.SetUILabel_Txt(m_objTxt_MyName, csKakaoMng.m_MyInfo.m_strNickname);
		}

		csUtil.SetUILabel_Txt(m_objTxt_MyFriendCnt, string.Format("{0}{1}", csDoc.m_nNumAppFriend, csHanGul.Get(csHanGul.List.BUNDLE_PEOPLE)));
		csUtil.SetUILabel_Txt(m_objTxt_WeeklyBestScore, csDoc.m_nWeeklyBestScore.ToString("n0"));
		csUtil.SetUILabel_Txt(m_objTxt_BestScore, string.Format("{0}{1}", csDoc.m_nBestScore.ToString("n0"), csHanGul.Get(csHanGul.List.BUNDLE_POINT)));
		csUtil.SetUILabel_Txt(m_objTxt_PlayCnt, string.Format("{0}{1}", csDoc.m_nPlayCount.ToString("n0"), csHanGul.Get(csHanGul.List.BUNDLE_COUNT)));
		csUtil.SetUILabel_Txt(m_objTxt_WeeklyPlayCnt, string.Format("{0}{1}", csDoc.m_nWeeklyPlayCount.ToString("n0"), csHanGul.Get(csHanGul.List.BUNDLE_COUNT)));

		for(int i=0;i<csDefine.F_LIMIT_PET_NUM;++i)
		{
			// Pets that are not awake keep whatever label text they already had.
			if(csDoc.m_AryInvenPet[i].m_bIsAwake)
			{
				csUtil.SetUILabel_Txt(m_objAryTxt_PetLevel[i], string.Format("{0}{1}", csHanGul.Get(csHanGul.List.MARK_LV_2), csDoc.m_AryInvenPet[i].m_nLevel));
			}
		}

		m_bIsReset = false;
	}
}
