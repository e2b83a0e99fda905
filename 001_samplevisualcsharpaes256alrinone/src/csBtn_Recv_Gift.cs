/*
 * Receive button on a single gift row: a click asks the gift manager to receive the gift
 * identified by the row's mail ID.
 */
using UnityEngine;

public class csBtn_Recv_Gift : MonoBehaviour 
{
    // ------------------------------
    // Listbuttons
    // ------------------------------
    
    // Contents
    // ---------------------------Public Field
    #region Public_Field

   
    public GameObject m_objListItem;

    #endregion

    //------------------------------------------------------

    private void OnClick()
    {
        if (enabled
            && !csAppMng.m_bIsPauseApp
            && !csAppMng.m_bIsLoading
            && !csPopupMng.m_bIsShow
            && !csShopMng.m_bIsOpen
            )
        {
            // The mail ID is read from the row's csList_Gift_Item at click time, so the assigned
            // row object must already carry gift data.
            csGiftMng.m_Inst.NetReq_Getting_GiftItem(m_objListItem.GetComponent<csList_Gift_Item>().m_pGiftData.m_strMailID);
        }

    }
	
}
