/*
 * When clicked with no menu transition, pause, loading, popup or open shop, moves the pet shop
 * cursor to m_Index_TargetCursor; other menus ignore the click.
 */
using UnityEngine;

public class csBtn_Cursor : MonoBehaviour
{
	public int m_Index_TargetCursor = -1;

	void OnClick() // NGUI Event
	{
		if (enabled &&
			!csMenuMng.m_bIsWorking && 
			!csAppMng.m_bIsPauseApp && 
			!csAppMng.m_bIsLoading && 
			!csPopupMng.m_bIsShow && 
			!csShopMng.m_bIsOpen)
		{
			switch (csMenuMng.m_CurMenu)
			{
			case csMenuMng.MENU.PET_SHOP:
				csMenu_PetShop.Set_Cursor(m_Index_TargetCursor);
				break;
			}
		}
	}
}
