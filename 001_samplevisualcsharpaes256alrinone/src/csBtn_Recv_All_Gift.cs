/*
 * Button that asks the gift manager to receive every pending gift at once. Clicks are blocked
 * while paused, loading, showing a popup or with the shop open.
 */
using UnityEngine;

public class csBtn_Recv_All_Gift : MonoBehaviour 
{
    private void OnClick()
    {
        
        if (   enabled
            && !csAppMng.m_bIsPauseApp
            && !csAppMng.m_bIsLoading
            && !csPopupMng.m_bIsShow
            && !csShopMng.m_bIsOpen
            )
        {
            csGiftMng.m_Inst.NetReq_Getting_All_GiftItem();
        }
    }
	
	
}
