/*
 * Buy button for one row of the coin shop list: a click looks up that row's item in the COIN shop
 * table by the row's index and sends a purchase request for it.
 */
using UnityEngine;


public class csBtn_Buy_Ggum : MonoBehaviour 
{
    public GameObject      m_objListItem;
    
    private csList_Ggum_Item   m_csList_Ggum_Item;
    
    void Start() 
    {
        m_csList_Ggum_Item = m_objListItem.GetComponent<csList_Ggum_Item>();
    }

    void OnClick()
    {
        if (enabled
            && !csAppMng.m_bIsPauseApp
            && !csAppMng.m_bIsLoading
            && !csPopupMng.m_bIsShow
            )
        {
            // The row index must fall inside the COIN shop's item array, and Start must already
            // have cached the row component.
            csShopMng.ShopItem itemData = csShopMng.m_Inst.m_AryShop[(int)csCommon.ItemType.COIN].m_AryItem[m_csList_Ggum_Item.m_nIndex];

            csShopMng.m_Inst.NetReq_BuyCoinItem(itemData.m_ItemCode);
        }
    }
    
    
}
