/*
 * Shows and hides one shared popup with title, contents and note labels, and stores the callbacks
 * that csPopupBtnClick runs when the buttons are pressed. Awake registers the instance in m_Inst
 * and caches the labels, so it must run before Set_Popup is called. Set_Popup sets visibility,
 * fills the labels and installs callbacks, using Close_Popup for any callback not given.
 * Close_Popup hides the popup by calling Set_Popup again.
 */
using UnityEngine;

public class csPopupMng : MonoBehaviour 
{
    public enum PopupType
    {
        YesNo,
        OK,        
    }

    public GameObject m_objPopup;
    public GameObject m_objLbl_Contents;
    public GameObject m_objLbl_Title;
    public GameObject m_objLbl_Note;
    public GameObject m_objBtn_Yes;
    public GameObject m_objBtn_No;
    public GameObject m_objBtn_Close;

    /// <summary>
    /// Static, so one visibility flag is shared by every instance; Set_Popup updates it on both
    /// show and hide.
    /// </summary>
    public static bool m_bIsShow;
    public static csPopupMng m_Inst = null;

    UILabel m_lblContents;
    UILabel m_lblTitle;
    UILabel m_lblNote;    

    public delegate void pBtn_ClickCB();
    public pBtn_ClickCB m_pBtnYes_ClickCB;
    public pBtn_ClickCB m_pBtnNo_ClickCB;
    public pBtn_ClickCB m_pBtnClose_ClickCB;

	void Awake () 
    {
        m_Inst = this;
        m_lblContents = m_objLbl_Contents.GetComponent<UILabel>();
        m_lblTitle = m_objLbl_Title.GetComponent<UILabel>();
        m_lblNote = m_objLbl_Note.GetComponent<UILabel>();
	}

    public void Set_Popup(bool _bIsShow = false, PopupType _PopupType = PopupType.YesNo, string _strContents = "", string _strTitle = "", string _strNote = "", pBtn_ClickCB _pBtnYes_ClickCB = null, pBtn_ClickCB _pBtnNo_ClickCB = null, pBtn_ClickCB _pBtnClose_ClickCB = null)
    {
        m_bIsShow = _bIsShow;
        csUtil.SetActivate(m_objPopup, _bIsShow);

        // On hide, the labels and the stored callbacks keep their previous values.
        if (_bIsShow)
        {
            m_lblContents.text = _strContents;
            m_lblTitle.text = _strTitle;
            m_lblNote.text = _strNote;

            // OK popups hide Yes and No and do not replace the Yes/No callbacks; only the Close
            // callback is reassigned below.
            if(_PopupType == PopupType.OK)
            {
                csUtil.SetActivate(m_objBtn_Yes, false);
                csUtil.SetActivate(m_objBtn_No, false);
            }
            else
            {
                m_pBtnYes_ClickCB = _pBtnYes_ClickCB != null ? _pBtnYes_ClickCB : new pBtn_ClickCB(Close_Popup);
                m_pBtnNo_ClickCB  = _pBtnNo_ClickCB != null  ? _pBtnNo_ClickCB  : new pBtn_ClickCB(Close_Popup);
            }

            m_pBtnClose_ClickCB = _pBtnClose_ClickCB != null ? _pBtnClose_ClickCB : new pBtn_ClickCB(Close_Popup);            
        }
    }

    public void Close_Popup()
    {
        Set_Popup(false, PopupType.YesNo, string.Empty, string.Empty, string.Empty, null, null, null);
    }	
}
