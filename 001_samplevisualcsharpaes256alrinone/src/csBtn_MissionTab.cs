/*
 * On an unblocked click, switches the mission menu to this button's category and refreshes the
 * mission list.
 */
using UnityEngine;

public class csBtn_MissionTab : MonoBehaviour
{
	public GameObject	m_objPanel;
	private csMenu_Mission m_csMenu_Mission;

	public GameObject	m_objList_Mission;
	private csList_Mission m_csList_Mission;

	public csMissionMng.Category m_TargetCategoryTab;
	
	void Start()
	{
		m_csMenu_Mission = m_objPanel.GetComponent<csMenu_Mission>();
		m_csList_Mission = m_objList_Mission.GetComponent<csList_Mission>();
	}

	void OnClick()
	{
		if( this.enabled && !csAppMng.m_bIsPauseApp && !csAppMng.m_bIsLoading && !csPopupMng.m_bIsShow && !csShopMng.m_bIsOpen )
		{
			m_csMenu_Mission.Set_Tab( m_TargetCategoryTab );
			// Create_List must run before Reset_List so there is one item object for each mission
			// to bind.
			m_csList_Mission.Create_List();
			m_csList_Mission.Reset_List();
		}
	}
}
