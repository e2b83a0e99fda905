/*
 * When the app is idle, a click passes the item index and m_IsEquip to csDoc.Equip_Item.
 */
using UnityEngine;

public class csBtn_Item : MonoBehaviour
{
	public int m_Index_TargetItem = 0;
	public bool m_IsEquip = false;
	
	void OnClick()
	{
		if(enabled && !csAppMng.m_bIsPauseApp && !csAppMng.m_bIsLoading && 
		   !csPopupMng.m_bIsShow && !csShopMng.m_bIsOpen)
		{
			csDoc.Equip_Item(m_Index_TargetItem, m_IsEquip);
			csMenu_MyItem.m_Item_Cursor = m_Index_TargetItem;
			// Both flags share one chained assignment.
			csMenu_MyItem.m_bIsResetItem = csMenu_MyItem.m_bIsResetWnd = true;
		}
	}
}
