/*
 * Fills one popcorn list row from the CASH shop's item at the given index. It shows the matching
 * icon, a money price, the basic amount and an optional bonus amount, with no sale label. Reset
 * depends on csShopMng.m_Inst already holding the shop data.
 */
using UnityEngine;
using System.Collections.Generic;

public class csList_Popcorn_Item : MonoBehaviour
{
    public int       m_nIndex;
    // ------------------
    // GonverterListitem
    // ------------------
    
    public GameObject  m_objRope_Down;
    public GameObject  m_objLbl_Price_Basic;
    public GameObject  m_objLbl_Amount_Basic;
    public GameObject  m_objLbl_Amount_Bonus;
    public GameObject[] m_objAryIcon = new GameObject[(int)csShopMng.CounterMax_ItemList.Max];
    
    

    public void Reset(int _nIndex)
    {
        m_nIndex = _nIndex;

        // The index must be within the CASH shop's item array.
        csShopMng.ShopItem item = csShopMng.m_Inst.m_AryShop[(int)csCommon.ItemType.CASH].m_AryItem[m_nIndex];
        
        
        // ----------------
        // Reset Start!
        csUtil.SetActivate(m_objRope_Down, (m_nIndex == (int)csShopMng.CounterMax_ItemList.DOWN));

        // Exactly one icon shows when the index is below CounterMax_ItemList.Max, and none
        // otherwise.
        for (int i=0; i< (int)csShopMng.CounterMax_ItemList.Max; ++i)  
			csUtil.SetActivate(m_objAryIcon[i], (i == m_nIndex));

        string strPrice;
        if (csAppMng.m_nTypeOS == csAppMng.OS_TYPE_IOS)
            strPrice = string.Format(csHanGul.Get(csHanGul.List.PRICE_MONEY_KOR), item.m_nPrice);
        else
            strPrice = string.Format(csHanGul.Get(csHanGul.List.PRICE_MONEY_KOR), item.m_nPrice);

		// The price is passed to the PRICE_MONEY_KOR format as the raw m_nPrice integer.
		csUtil.SetUILabel_Txt(m_objLbl_Price_Basic, strPrice);

        csUtil.SetUILabel_Txt(m_objLbl_Amount_Basic, item.m_nAmount_Basic.ToString("n0"));

        // The bonus appears as "+ 1,000" style text only with the bonus event on and a positive
        // amount.
        if (item.m_bIsEvent_Bonus && item.m_nAmount_Bonus > 0)
            csUtil.SetUILabel_Txt(m_objLbl_Amount_Bonus, string.Format("+ {0:n0}",      item.m_nAmount_Bonus));
        else
            csUtil.SetUILabel_Txt(m_objLbl_Amount_Bonus, string.Empty);
    }
}
