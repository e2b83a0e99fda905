/*
 * Button that calls csAppMng.Show_Tip(true, true) when no pause, loading, popup or open shop
 * blocks input.
 */
using UnityEngine;

public class csBtn_ShowTip : MonoBehaviour 
{
    void OnClick()
    {
        if (enabled
            && !csAppMng.m_bIsPauseApp
            && !csAppMng.m_bIsLoading
            && !csPopupMng.m_bIsShow
            && !csShopMng.m_bIsOpen
            )
        {
            csAppMng.m_Inst.Show_Tip(true, true);
        }
    }
    
    
}
