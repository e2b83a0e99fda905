/*
 * Buy button for one row of the gold shop list: a click looks up that row's item in the GOLD shop
 * table by the row's index.
 */
using UnityEngine;


public class csBtn_Buy_Gold : MonoBehaviour 
{
    public GameObject      m_objListItem;
    
    private csList_Gold_Item   m_csList_Gold_Item;
    
    void Start() 
    {
        m_csList_Gold_Item = m_objListItem.GetComponent<csList_Gold_Item>();
    }

    void OnClick()
    {
        if (enabled
            && !csAppMng.m_bIsPauseApp
            && !csAppMng.m_bIsLoading
            && !csPopupMng.m_bIsShow
            )
        {
            csShopMng.ShopItem itemData = csShopMng.m_Inst.m_AryShop[(int)csCommon.ItemType.GOLD].m_AryItem[m_csList_Gold_Item.m_nIndex];
       
            // A GOLD item is bought through the same coin purchase request as a COIN item; only
            // the shop table differs.
            csShopMng.m_Inst.NetReq_BuyCoinItem(itemData.m_ItemCode);
        }
    }
    
}
