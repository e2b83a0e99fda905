/*
 * Controls the mission menu's category tabs: which tab is highlighted and which tabs show a
 * completed mark. On enable, it picks the first category in enum order that has a completed
 * mission. If there is none, it picks the first of Daily, Weekly, SEvent and Basic whose finished
 * count is below its total, and otherwise falls back to Daily. The current tab is static and is
 * set to None on Awake and OnDisable.
 */
using UnityEngine;

public class csMenu_Mission : MonoBehaviour
{
	public static csMenu_Mission m_Inst;
	public GameObject[] m_objAryTabDisable = new GameObject[csMissionMng.MAX_CATEGORY];
	public GameObject[] m_objAryTabEnable = new GameObject[csMissionMng.MAX_CATEGORY];
	public GameObject[] m_objAryMarkCompeleted = new GameObject[csMissionMng.MAX_CATEGORY];

	/// <summary>
	/// Static, so other classes can read the selected tab without a reference to the menu.
	/// </summary>
	public static csMissionMng.Category m_CurTab = csMissionMng.Category.Daily;

	private readonly csMissionMng.Category[] DATA_AryTabOrderRank = { csMissionMng.Category.Daily,
																	  csMissionMng.Category.Weekly,
																	  csMissionMng.Category.SEvent, 
																	  csMissionMng.Category.Basic
																	};

	void Awake()
	{
		m_Inst = this;
		Set_Tab(csMissionMng.Category.None);
	}

	void OnEnable()
	{
		Check_Completed_Tab();
		Reset_Mark_Completed();
	}

	void OnDisable()
	{
		Set_Tab(csMissionMng.Category.None);
	}

	void Reset()
	{
	}

	private void Check_Completed_Tab()
	{
		// A category with completed missions wins over one that only has unfinished missions.
		if(csMissionMng.m_nTotalNumCompletedData > 0)
		{
			for(int i=0;i<(int)csMissionMng.Category.Max;++i)
			{
				if(csMissionMng.m_AryCategoryList[i].m_nNumCompleted > 0)
				{
					Set_Tab((csMissionMng.Category)i);
					break;
				}
			}
		}
		else
		{
			for(int i=0;i<(int)csMissionMng.Category.Max;++i)
			{
				int nTabIdx = (int)DATA_AryTabOrderRank[i];
				// A tab is picked while fewer of its missions are finished than it holds.
				if(csMissionMng.m_AryCategoryList[nTabIdx].m_nNumFinished < csMissionMng.m_AryCategoryList[nTabIdx].m_nNum)
				{
					Set_Tab((csMissionMng.Category)nTabIdx);
					return;
				}
			}

			Set_Tab(csMissionMng.Category.Daily);
		}
	}

	/// <summary>
	/// -1 refreshes every mark; any other value refreshes only that tab and must be a valid
	/// category index.
	/// </summary>
	public void Reset_Mark_Completed(int _nIdxTab = -1)
	{
		if(_nIdxTab == -1)
		{
			for(int i=0;i<(int)csMissionMng.Category.Max;++i)
			{			
				csUtil.SetActivate(m_objAryMarkCompeleted[i], (csMissionMng.m_AryCategoryList[i].m_nNumCompleted > 0));
			}
		}
		else
		{
			csUtil.SetActivate(m_objAryMarkCompeleted[_nIdxTab], (csMissionMng.m_AryCategoryList[_nIdxTab].m_nNumCompleted > 0));
		}
	}

	private void Reset_Tab()
	{
		for(int i=0;i<(int)csMissionMng.Category.Max;++i)
		{
			// Only the tab whose index equals m_CurTab gets the enabled look; all others get the
			// disabled look.
			if(i == (int)m_CurTab)
			{
				csUtil.SetActivate(m_objAryTabDisable[i], false);
				csUtil.SetActivate(m_objAryTabEnable[i], true);
			}
			else
			{
				csUtil.SetActivate(m_objAryTabDisable[i], true);
				csUtil.SetActivate(m_objAryTabEnable[i], false);
			}
		}
	}

	public void Set_Tab(csMissionMng.Category _Category)
	{
		m_CurTab = _Category;
		Reset_Tab();
	}
}
