/*
 * Opens the URL set in the inspector with Application.OpenURL and ignores clicks while paused,
 * loading, showing a popup or with the shop open.
 */
using UnityEngine;

public class csBtn_OpenWeb : MonoBehaviour 
{
    public string m_strURL;

    void OnClick()
    {
        if (enabled
            && !csAppMng.m_bIsPauseApp
            && !csAppMng.m_bIsLoading
            && !csPopupMng.m_bIsShow
            && !csShopMng.m_bIsOpen
            )
        {
            Application.OpenURL(m_strURL); 
        }
    }
    
    
}
