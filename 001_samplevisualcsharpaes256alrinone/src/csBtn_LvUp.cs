/*
 * A click while idle either offers the gold shop or requests a level-up for the pet at the
 * equipped-pet cursor.
 */
using UnityEngine;

public class csBtn_LvUp : MonoBehaviour
{
	void OnClick()
	{
		if(enabled && !csMenuMng.m_bIsWorking &&
		   !csAppMng.m_bIsPauseApp && !csAppMng.m_bIsLoading && 
		   !csPopupMng.m_bIsShow && !csShopMng.m_bIsOpen)
		{
			// Gold equal to the price is enough; only a shortfall shows a yes/no popup with
			// Open_GoldShop as its callback.
			if(csDoc.m_nGold < csMenu_MyItem.m_nPrice_Gold)
			{
				csAppMng.m_csPopupMng.Set_Popup(true, 
												csPopupMng.PopupType.YesNo, 
												csHanGul.Get(csHanGul.List.ERROR_NET_NOT_ENOUGH_GOLD),
												string.Empty, string.Empty,  
												csShopMng.m_Inst.Open_GoldShop, 
												null, null);
			}
			else
			{
				csDoc.m_Inst.NetReq_LvUpPet( 
					csDoc.m_AryEquipPet[csMenu_MyItem.m_EquipPet_Cursor].m_nRank,
					csMenu_MyItem.m_EquipPet_Cursor );
			}
		}
	}
}
