/*
 * Unregister button that opens a Yes/No confirmation popup with a localized title and message.
 */
using UnityEngine;
using System.Collections.Generic;

public class csBtn_Unregist : MonoBehaviour 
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
            // The click itself sends nothing. The unregister network request runs only through the
            // popup's click callback when the user confirms.
            csAppMng.m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.YesNo, 
                                            csHanGul.Get(csHanGul.List.POPUP_CONTENTS_UNREGIST), 
                                            csHanGul.Get(csHanGul.List.POPUP_TITLE_UNREGIST), 
                                            string.Empty, 
                                            new csPopupMng.pBtn_ClickCB(csNetMng.m_Inst.NetReq_Unregist));
        }
    }
    
    
}
