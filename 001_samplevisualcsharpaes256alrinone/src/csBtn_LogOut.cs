/*
 * Logout button: when no pause, loading, popup or open shop blocks input, it sends the Logout
 * action request to the native helper.
 */
using UnityEngine;

public class csBtn_LogOut : MonoBehaviour 
{
    void OnClick()
    {
        if (   enabled
            && !csAppMng.m_bIsPauseApp
            && !csAppMng.m_bIsLoading
            && !csPopupMng.m_bIsShow
            && !csShopMng.m_bIsOpen
            )
        {
            NativeHelper.Instance.Request(eKakaoActionType.Logout);
        }
    }
	
	
}
