/*
 * When clicked while the app is idle, with no popup or shop open, switches the item menu to the
 * target window and cursor.
 */
using UnityEngine;

public class csBtn_EquipPetCursor : MonoBehaviour
{
	public csMenu_MyItem.Wnd m_TargetWnd;
	public int m_Index_TargetCursor = -1;
	
	void OnClick()
	{
		if(enabled && !csAppMng.m_bIsPauseApp && !csAppMng.m_bIsLoading && 
		   !csPopupMng.m_bIsShow && !csShopMng.m_bIsOpen)
		{
			csMenu_MyItem.Set_Wnd(m_TargetWnd, m_Index_TargetCursor);
		}
	}
}
