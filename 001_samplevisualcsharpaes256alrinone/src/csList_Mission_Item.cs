/*
 * Draws one mission row for a category and index into csMissionMng.m_AryCategoryList. It uses the
 * same trigger-based show and hide scheme as the invite rows, with one scroll-area collider and
 * one shown counter per category. Reset(category, index) stores the position, fetches the Data and
 * looks up the category's collider by tag on first need. Only while the row is shown does it then
 * refresh the background, title icon, texts and the reward panel for the mission status. Colliders
 * and counters are static arrays shared by all rows.
 */
using UnityEngine;

public class csList_Mission_Item : MonoBehaviour
{
	/// <summary>
	/// Element 0 is shown for completed missions and element 1 for all other statuses.
	/// </summary>
	public GameObject[] m_objAryBG = new GameObject[2];
	public GameObject[] m_objAryIconTitle = new GameObject[csMissionMng.MAX_CATEGORY];
	public GameObject	m_objUI;
	public GameObject	m_objRope;
	public GameObject	m_objName;
	public GameObject	m_objComment;

	public GameObject[] m_objAryReward = new GameObject[csMissionMng.MAX_TYPE_STATUS];
	public GameObject	m_objRewCompletedTxt;
	/// <summary>
	/// The four icons pair one to one with DATA_nAryItemIcon.
	/// </summary>
	public GameObject[] m_objAryRewCompletedIcon = new GameObject[4];
	public GameObject	m_objRewCompletedNum;

	public GameObject	m_objRewRunningTxt;
	public GameObject[] m_objAryRewRunningIcon = new GameObject[4];
	public GameObject	m_objRewRunningNum;

	private csMissionMng.Category m_Category;
	private int m_nIdxList;

	public csMissionMng.Data m_pData;
	
	private csBtn_MissionRewCompleted m_csBtn_MissionRewCompleted;

	/// <summary>
	/// Entry i is the item code whose icon is slot i in both reward icon arrays; a reward type
	/// matching none of them shows no icon.
	/// </summary>
	private readonly csCommon.ItemCode[] DATA_nAryItemIcon = { csCommon.ItemCode.POPCORN,
															   csCommon.ItemCode.GOLD,
															   csCommon.ItemCode.GGUM,
															   csCommon.ItemCode.COUPON
															 };
	// for optimize
	private static Collider[] m_collAryAreaScrollView = new Collider[csMissionMng.MAX_CATEGORY];
	public static int[] m_nAryShowCnt = new int[csMissionMng.MAX_CATEGORY];

	void Awake()
	{
		// Every new row clears all cached colliders, so the next Reset for each category looks its
		// collider up again by tag.
		for(int i=0;i<csMissionMng.MAX_CATEGORY;i++)
		{
			m_collAryAreaScrollView[i] = null;
		}
	}

	void OnEnable()
	{
		csUtil.SetActivate(m_objUI, false);
		for(int i=0;i<csMissionMng.MAX_CATEGORY;i++)
		{
			m_nAryShowCnt[i] = 0;
		}
		// Reward slot 0 must carry the completed-reward button, which Reset_Rew_Completed calls
		// into.
		m_csBtn_MissionRewCompleted = m_objAryReward[0].GetComponent<csBtn_MissionRewCompleted>();
	}

	void Update()
	{
		if(!enabled)	return;

	}

	void OnTriggerExit(Collider _Coll)
	{
		// Until Reset has looked up this category's collider, the slot is null and no trigger
		// matches.
		if(enabled && m_objUI.active && _Coll == m_collAryAreaScrollView[(int)m_Category] && m_nAryShowCnt[(int)m_Category] > csCommon.MAX_SHOW_SCROLLVIEW_LIST)
		{
			csUtil.SetActivate(m_objUI, false);
			m_nAryShowCnt[(int)m_Category]--;
		}
	}

	void OnTriggerEnter(Collider _Coll)
	{
		if(enabled && !m_objUI.active && _Coll == m_collAryAreaScrollView[(int)m_Category])
		{
			csUtil.SetActivate(m_objUI, true);
			Reset(m_Category, m_nIdxList);
			m_nAryShowCnt[(int)m_Category]++;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if(enabled && !m_objUI.active && other == m_collAryAreaScrollView[(int)m_Category])
		{
			csUtil.SetActivate(m_objUI, true);
			Reset(m_Category, m_nIdxList);
			m_nAryShowCnt[(int)m_Category]++;
		}
	}

	public void Reset()
	{
		Reset(m_Category, m_nIdxList);
	}

	public void Reset(csMissionMng.Category _Category, int _nIdxList)
	{
		m_Category = _Category;
		m_nIdxList = _nIdxList;
		// This runs even while the row is hidden, so m_pData follows the latest category and
		// index; the index must be within that category's list.
		m_pData = csMissionMng.m_AryCategoryList[(int)m_Category].m_listData[m_nIdxList];

		// The tagged scroll-area object for the category must exist the first time a row of that
		// category is reset.
		if(m_collAryAreaScrollView[(int)m_Category] == null)
		{
			switch( _Category )
			{
				case csMissionMng.Category.SEvent:
				{
					m_collAryAreaScrollView[(int)m_Category] = GameObject.FindWithTag("Area_ScrollView_Mission_Event").GetComponent<BoxCollider>();
				}
				break;

				case csMissionMng.Category.Weekly:
				{
					m_collAryAreaScrollView[(int)m_Category] = GameObject.FindWithTag("Area_ScrollView_Mission_Weekly").GetComponent<BoxCollider>();
				}
				break;
	
				case csMissionMng.Category.Daily:
				{
					m_collAryAreaScrollView[(int)m_Category] = GameObject.FindWithTag("Area_ScrollView_Mission_Daily").GetComponent<BoxCollider>();
				}
				break;

				case csMissionMng.Category.Basic:
				{
					m_collAryAreaScrollView[(int)m_Category] = GameObject.FindWithTag("Area_ScrollView_Mission_Basic").GetComponent<BoxCollider>();
				}
				break;
			}
		}

		// A hidden row stops here after updating its data and collider; the visuals wait until a
		// trigger shows it.
		if(!m_objUI.active)	return;

		Reset_BG();
		csUtil.SetActivate(m_objRope, (_nIdxList > 0));
		Reset_IconTitle();
		csUtil.SetUILabel_Txt(m_objName, m_pData.m_strName);
		csUtil.SetUILabel_Txt(m_objComment, m_pData.m_strComment);

		Reset_Reward();
	}

	private void Reset_BG()
	{
		bool flgIsCompleted = (m_pData.m_nStatus == (int)csMissionMng.Status.Completed);
		csUtil.SetActivate(m_objAryBG[0], flgIsCompleted);
		csUtil.SetActivate(m_objAryBG[1], !flgIsCompleted);
	}

	private void Reset_IconTitle()
	{
		for(int i=0;i<csMissionMng.MAX_CATEGORY;++i)
		{
			csUtil.SetActivate(m_objAryIconTitle[i], i == (int)m_Category);
		}
	}

	private void Reset_Reward()
	{
		// Example: status value 1 shows only reward slot 1 and hides the others; a status with no
		// case below only switches slots.
		for(int i=0;i<csMissionMng.MAX_TYPE_STATUS;++i)
		{
			csUtil.SetActivate(m_objAryReward[i], i == (int)m_pData.m_nStatus);
		}

		switch((csMissionMng.Status)m_pData.m_nStatus)
		{
		case csMissionMng.Status.Completed:
			{
				Reset_Rew_Completed();
			}
			break;

		case csMissionMng.Status.Running:
			{
				Reset_Rew_Running();
			}
			break;
		}
	}

	private void Reset_Rew_Completed()
	{
		csUtil.SetUILabel_Txt(m_objRewCompletedTxt, csHanGul.Get(csHanGul.List.MISSION_COMPLETE));
		for(int i=0;i<4;++i)
		{
			csUtil.SetActivate(m_objAryRewCompletedIcon[i], m_pData.m_nRewItemType == (int)DATA_nAryItemIcon[i]);
		}
		// Codes below PET_NM_0 are counted goods shown as a number with group separators, such as
		// 12000 as "12,000" in an en-US culture; higher codes are pets shown by name.
		if(m_pData.m_nRewItemType < (int)csCommon.ItemCode.PET_NM_0)
		{
			csUtil.SetUILabel_Txt(m_objRewCompletedNum, m_pData.m_nRewItemNum.ToString("n0"));
		}
		else
		{
			csUtil.SetUILabel_Txt(m_objRewCompletedNum, csCommon.Get_PetNameByItemCode((csCommon.ItemCode)m_pData.m_nRewItemType));
		}

		// The button gets this row's category and index so it acts on this mission.
		m_csBtn_MissionRewCompleted.Reset(m_Category, m_nIdxList);
	}

	private void Reset_Rew_Running()
	{
		// The format string gets the current and target points.
		csUtil.SetUILabel_Txt(m_objRewRunningTxt, string.Format(csHanGul.Get(csHanGul.List.MISSION_REW_RUNNING), m_pData.m_nCurPoint, m_pData.m_nDestPoint));
		for(int i=0;i<4;++i)
		{
			csUtil.SetActivate(m_objAryRewRunningIcon[i], m_pData.m_nRewItemType == (int)DATA_nAryItemIcon[i]);
		}
		if(m_pData.m_nRewItemType < (int)csCommon.ItemCode.PET_NM_0)
		{
			csUtil.SetUILabel_Txt(m_objRewRunningNum, m_pData.m_nRewItemNum.ToString("n0"));
		}
		else
		{
			csUtil.SetUILabel_Txt(m_objRewRunningNum, csCommon.Get_PetNameByItemCode((csCommon.ItemCode)m_pData.m_nRewItemType));
		}
	}
}
