/*
 * Once the menu has finished its transition, a click starts a game from the item menu or switches
 * to the item menu from any other menu.
 */
using UnityEngine;

public class csBtn_Start : MonoBehaviour
{
	void OnClick() // NGUI Event
	{
		if (enabled && 
			csMenuMng.m_State == csMenuMng.STATE.COMPLETED && 
			!csAppMng.m_bIsPauseApp && 
			!csAppMng.m_bIsLoading && 
			!csPopupMng.m_bIsShow && 
			!csShopMng.m_bIsOpen)
		{
			if (csMenuMng.m_CurMenu == csMenuMng.MENU.MY_ITEM)
			{
				// A game needs at least one ggum and gold of at least Get_EquipItem_Price; each
				// shortfall offers the matching shop in a yes/no popup.
				if (csDoc.m_nGgum < 1)
				{
					csPopupMng.m_Inst.Set_Popup(true, csPopupMng.PopupType.YesNo,
						csHanGul.Get(csHanGul.List.ERROR_NET_NOT_ENOUGH_GGUM),
						string.Empty,
						string.Empty,
						csShopMng.m_Inst.Open_GgumShop,
						null,
						null);
				}
				else if (csDoc.m_nGold < csBalance.Get_EquipItem_Price())
				{
					csPopupMng.m_Inst.Set_Popup(true, csPopupMng.PopupType.YesNo,
						csHanGul.Get(csHanGul.List.ERROR_NET_NOT_ENOUGH_GOLD_START_GAME),
						string.Empty,
						string.Empty,
						csShopMng.m_Inst.Open_GoldShop,
						null,
						null);
				}
				else
				{
					// Reached only when both resource checks pass.
					csMenu_MyItem.m_Inst.NetReq_StartGame();
				}
			}
			else
			{
				csMenuMng.m_Inst.Change_Menu(csMenuMng.MENU.MY_ITEM);
			}
		}
	}
}
