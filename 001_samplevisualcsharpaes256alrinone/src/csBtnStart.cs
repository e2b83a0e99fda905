/*
 * Handles the gacha start button: each click compares the player's stock of the configured price
 * item with a fixed price, then either sends the gacha network request or shows a popup about the
 * shortfall.
 */
using UnityEngine;
using System.Collections.Generic;

public class csBtnStart : MonoBehaviour 
{
   
	private int             m_nPrice;
   
    public csCommon.ItemCode m_PriceItemCode;

    // Use this for initialization
    void Start() 
	{
		// The price is set once at start. GOLD uses the gold price constant, and any other item
		// code uses the coupon price, so changing m_PriceItemCode later does not update it.
		m_nPrice		= m_PriceItemCode == csCommon.ItemCode.GOLD ? csBalance.GACHASHOP_PRICE_GOLD : csBalance.GACHASHOP_PRICE_COUPON;
	}

	void OnClick()
    {
        if (enabled
            && !csAppMng.m_bIsPauseApp
            && !csAppMng.m_bIsLoading
            && !csPopupMng.m_bIsShow
            && !csShopMng.m_bIsOpen
            )
        {
            // 비용 모자른경우
            if (csDoc.Get_ItemNum(m_PriceItemCode) < m_nPrice)
            {
                // Only a gold shortfall shows a Yes/No popup whose callback opens the gold shop. A
                // coupon shortfall shows a plain OK message.
                if (m_PriceItemCode == csCommon.ItemCode.GOLD)
                {
                    // 골드샵
                    csAppMng.m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.YesNo, csHanGul.Get(csHanGul.List.ERROR_NET_NOT_ENOUGH_GOLD),
                                                        string.Empty, string.Empty, 
                                                        new csPopupMng.pBtn_ClickCB(csShopMng.m_Inst.Open_GoldShop));
                }
                else
                {
                    // 동전부족
                    csAppMng.m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.OK, csHanGul.Get(csHanGul.List.ERROR_NET_NOT_ENOUGH_COUPON));
                }
            }
            else
            {
                // 뽑기시도
                csGachaShopMng.m_Inst.NetReq_GachaShop(m_PriceItemCode);
            }
        }

	}


}
