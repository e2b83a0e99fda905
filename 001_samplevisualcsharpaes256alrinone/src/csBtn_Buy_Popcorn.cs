/*
 * Buy button for one row of the popcorn list: a click reads that row's item from the CASH shop
 * table and starts a cash trade for it.
 */
using UnityEngine;


public class csBtn_Buy_Popcorn : MonoBehaviour 
{
    public GameObject      m_objListItem;
    
    private csList_Popcorn_Item   m_csList_Popcorn_Item;
    
    void Start() 
    {
        m_csList_Popcorn_Item = m_objListItem.GetComponent<csList_Popcorn_Item>();
    }

    void OnClick()
    {
        // Unlike the other buy buttons, this one also waits until in-app purchase setup has
        // completed.
        if (enabled
            && csShopMng.m_bIsInApp_InitCompleted
            && !csAppMng.m_bIsPauseApp
            && !csAppMng.m_bIsLoading
            && !csPopupMng.m_bIsShow
            )
        {
            csShopMng.ShopItem itemData = csShopMng.m_Inst.m_AryShop[(int)csCommon.ItemType.CASH].m_AryItem[m_csList_Popcorn_Item.m_nIndex];
       
            csShopMng.m_Inst.NetReq_BeginCashTrade(itemData.m_ItemCode);
        }
    }
    
    
}
