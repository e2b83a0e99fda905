/*
 * A ranking tab button. Start caches the panel's csMenu_Ranking, and a click outside pause,
 * loading, popups or the shop switches to m_IdxTargetTab.
 */
using UnityEngine;

public class csBtn_RankingTab : MonoBehaviour {

	public GameObject m_objPanel;
	private csMenu_Ranking m_csMenu_Ranking;

	public int m_IdxTargetTab;
	
	void Start () {
		m_csMenu_Ranking	= m_objPanel.GetComponent<csMenu_Ranking>();
	}
	
	private void OnClick() {
		if ( enabled && !csAppMng.m_bIsPauseApp && !csAppMng.m_bIsLoading && !csPopupMng.m_bIsShow &&
		     !csShopMng.m_bIsOpen ) {
			m_csMenu_Ranking.Set_Tab( m_IdxTargetTab );
		}
	}
}
