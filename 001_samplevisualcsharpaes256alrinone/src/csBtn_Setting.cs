/*
 * Settings toggle button that passes its setting index and an on/off value to the settings menu.
 */
using UnityEngine;

public class csBtn_Setting : MonoBehaviour 
{
    public csAppMng.Setting     m_SettingIndex;
    public bool                 m_bIsOn;

    void OnClick()
    {
        if (enabled
            && !csAppMng.m_bIsPauseApp
            && !csAppMng.m_bIsLoading
            && !csPopupMng.m_bIsShow
            && !csShopMng.m_bIsOpen
            )
        {
            // A button with m_bIsOn set sends 0, and any other sends 1. For example, an "on"
            // button calls Set_BtnItem(index, 0).
            csMenu_Setting.m_Inst.Set_BtnItem( (int)m_SettingIndex, (m_bIsOn ? 0 : 1));
        }

    }


    
}
