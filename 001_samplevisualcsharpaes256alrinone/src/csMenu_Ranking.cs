/*
 * Holds the ranking menu's current tab (0 send GGUM, 1 send popcorn, 2 pester) in a static
 * instance that rank rows read. Set_Tab and OnEnable both redraw the tab buttons and then refresh
 * the rows' buttons.
 */
using UnityEngine;

public class csMenu_Ranking : MonoBehaviour
{
	public const int TAB_GGUM_SEND = 0;
	public const int TAB_POPCORN_SEND = 1;
	public const int TAB_GGUM_PESTER = 2;
	public const int MAX_TAB = 3;
	
	public static csMenu_Ranking m_Inst;
	
	[HideInInspector]public int m_nTab;
	
	public GameObject m_objPanel_Tab;
	public GameObject[] m_objAryTabDisable = new GameObject[MAX_TAB];
	public GameObject[] m_objAryTabEnable = new GameObject[MAX_TAB];
	
	// Use this for initialization
	void Awake()
	{
		m_Inst = this;
	}
	
	void OnEnable()
	{
		Reset_Tab();
	}

	// Use this for initialization
	void Start()
	{		
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	void Reset_Tab()
	{
		// Either the check flag or iOS alone hides the whole tab panel, while rows hide their
		// buttons only when both hold.
		if(csAppMng.m_bIsChecked || csAppMng.m_nTypeOS == csAppMng.OS_TYPE_IOS)
		{
			csUtil.SetActivate(m_objPanel_Tab, false);
		}
		else
		{
			for(int i=0; i<MAX_TAB; ++i)
			{
				if(i == m_nTab)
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
			
			// Runs after the tab visuals so that rows read the new m_nTab.
			csList_Rank.m_Inst.Reset_List_SendBtn();
		}
	}
	
	public void Set_Tab(int _nTab)
	{
		// Not range-checked: a value outside 0–2 leaves every tab shown as disabled.
		m_nTab = _nTab;
		Reset_Tab();
	}
}
