/*
 * A click, while idle and with the equipped-pet cursor not -1, passes Get_Inven_Pet's result for
 * that cursor and m_RankIndex to Inven2Equip_Pet, then sets three reset flags.
 */
using UnityEngine;

public class csBtn_RankPet : MonoBehaviour
{
	public int m_RankIndex = 0;
	
	void OnClick()
	{
		if(enabled && !csAppMng.m_bIsPauseApp && !csAppMng.m_bIsLoading && 
		   !csPopupMng.m_bIsShow && !csShopMng.m_bIsOpen && csMenu_MyItem.m_EquipPet_Cursor != -1)
		{
			csDoc.Inven2Equip_Pet(csDoc.Get_Inven_Pet(csMenu_MyItem.m_EquipPet_Cursor, m_RankIndex));
			csMenu_MyItem.m_bIsResetLevel = csMenu_MyItem.m_bIsResetWnd = csMenu_MyItem.m_bIsResetPet = true;
		}
	}
}
