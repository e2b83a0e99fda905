/*
 * Reset picks a mission entry by category and index; a click claims its reward only after Reset
 * has run and while no pause, loading, popup or shop blocks input.
 */
using UnityEngine;

public class csBtn_MissionRewCompleted : MonoBehaviour
{
	public GameObject	m_objList_MissionItem;
	private csMissionMng.Data m_pData;

	public void Reset(csMissionMng.Category _Category, int _nIdxList)
	{
		m_pData = csMissionMng.m_AryCategoryList[(int)_Category].m_listData[_nIdxList];
	}

	void OnClick()
	{
		if( this.enabled && m_pData != null && !csAppMng.m_bIsPauseApp && !csAppMng.m_bIsLoading && !csPopupMng.m_bIsShow && !csShopMng.m_bIsOpen )
		{
			csAppMng.m_csMissionMng.NetReq_Reward_Item(m_objList_MissionItem, m_pData);
		}
	}
}
