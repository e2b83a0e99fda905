/*
 * When clicked, reads the selected pet from the item or pet shop menu, then either offers the
 * popcorn shop or sends the buy request.
 */
using UnityEngine;

public class csBtn_PetBuyNow : MonoBehaviour
{
	void OnClick() // NGUI Event
	{
		if (enabled &&
			!csAppMng.m_bIsPauseApp &&
			!csAppMng.m_bIsLoading &&
			!csPopupMng.m_bIsShow &&
			!csShopMng.m_bIsOpen)
		{
			int CurPetIndex1 = -1;
			int CurPetIndex2 = -1;
			switch (csMenuMng.m_CurMenu)
			{
			case csMenuMng.MENU.MY_ITEM:
				{
					CurPetIndex1 = csMenu_MyItem.m_InvenPet_Cursor;
					CurPetIndex2 = csMenu_MyItem.m_EquipPet_Cursor;
				}
				break;

			case csMenuMng.MENU.PET_SHOP:
				{
					// The pet shop cursor is a flat index over rows of five, so cursor 7 gives
					// indices 1 and 2.
					CurPetIndex1 = csMenu_PetShop.m_nCursor / 5;
					CurPetIndex2 = csMenu_PetShop.m_nCursor % 5;
				}
				break;
			}

			// Any other menu leaves both indices at -1, so the click does nothing.
			if (CurPetIndex1 != -1 || CurPetIndex2 != -1)
			{
				// The price is looked up by the pet's rank, and Get_Inven_Pet receives the second
				// index first.
				int NeedPopcorn = csBalance.m_nAryPopCorn_PetPrice[csDoc.Get_Inven_Pet(CurPetIndex2, CurPetIndex1).m_nRank];

				if (csDoc.m_nPopcorn < NeedPopcorn)
				{
					// Too little popcorn shows a yes/no popup whose yes action opens the popcorn
					// shop.
					csAppMng.m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.YesNo,
						csHanGul.Get(csHanGul.List.ERROR_NET_NOT_ENOUGH_POPCORN),
						string.Empty,
						string.Empty,
						csShopMng.m_Inst.Open_PopcornShop_My,
						null,
						null);
				}
				else
				{
					csDoc.m_Inst.NetReq_BuyPet(CurPetIndex1, CurPetIndex2);
				}
			}
		}
	}
}
