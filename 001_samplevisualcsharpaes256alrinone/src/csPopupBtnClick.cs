/*
 * Sends a popup button's click to the Yes, No or Close callback that csPopupMng currently holds,
 * unless this component is disabled or the app is loading.
 */
using UnityEngine;

public class csPopupBtnClick : MonoBehaviour 
{
    public enum BtnType
    {
        Yes,
        No,
        Close
    };
    public BtnType m_BtnType;

    void OnClick()
    {
        if(enabled)
        {
            if(!csAppMng.m_bIsLoading)
            {
                switch(m_BtnType)
                {
                    // The callbacks are called without a null check, so Set_Popup must have
                    // assigned the one for this button before it is clicked.
                    case BtnType.Yes:  csAppMng.m_csPopupMng.m_pBtnYes_ClickCB();     break;
                    case BtnType.No:   csAppMng.m_csPopupMng.m_pBtnNo_ClickCB();      break;
                    case BtnType.Close:csAppMng.m_csPopupMng.m_pBtnClose_ClickCB();   break;
                }
            }  
        }
    }
}
