/*
 * Shows a coupon popup where the player types a coupon number and posts it to the server. When the
 * server answers, it clears the field and shows a confirmation whose OK button closes that popup
 * and reloads the gift list through csGiftMng. Start keeps the input label's placeholder text;
 * Show and Reset_InputText restore it, and NetReq_RegCoupon compares against it to tell a real
 * entry from the placeholder.
 */
using UnityEngine;

public class csCouponPopup : MonoBehaviour {
    // Singleton
    public static csCouponPopup m_Inst;

    // Root
    public GameObject m_objRoot;

    // Input
    public GameObject m_objInput;
    private UIInput m_uiInput;
    /// <summary>
    /// Placeholder captured in Start; Show must not run before Start has filled it and m_uiInput.
    /// </summary>
    private static string m_strDftText;

    //
    public static bool m_bIsShow;
    private const string STR_REQ_REG_COUPON = "/Event/RequestCouponItem";

    // Methods
    private void Awake() {
        m_Inst = this;
        m_bIsShow = false;
    }

    void Start() {
        m_uiInput = m_objInput.GetComponent<UIInput>();
        m_strDftText = m_uiInput.label.text;
    }

    public void Show(bool _bIsShow) {
        m_bIsShow = _bIsShow;

        csUtil.SetActivate(m_objRoot, m_bIsShow);

        m_uiInput.text = string.Empty;
        m_uiInput.label.text = m_strDftText;
    }

    public void NetReq_RegCoupon() {

        // An empty field or a label still equal to the placeholder counts as no coupon, so an OK
        // popup asks for a number instead of sending a request.
        if (m_uiInput.text.Length > 0 && m_uiInput.label.text != m_strDftText) {
            string strURL = csNetMng.m_strServerURL + STR_REQ_REG_COUPON;

            #region [ * POST Data init * ]
            WWWForm mPostData = new WWWForm();
            mPostData.AddField("couponNum", m_uiInput.text);
            #endregion

            csAppMng.m_csNetMng.Connect(strURL, mPostData, OnComplete_RegCoupon, null, csHanGul.Get(csHanGul.List.LOADING_GET_LOBBY), string.Empty, false);

        } else {
            // 쿠폰 번호 입력하세요 팝업.
            csAppMng.m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.OK, csHanGul.Get(csHanGul.List.MSG_NONE_COUPON_NUMBER));
        }
    }

    public void Reset_InputText() {
        m_uiInput.text = string.Empty;
        m_uiInput.label.text = m_strDftText;
    }

    private void OnComplete_RegCoupon(SimpleJSON.JSONNode root) {
        Reset_InputText();
        csPopupMng.m_Inst.Set_Popup(true, csPopupMng.PopupType.OK, csHanGul.Get(csHanGul.List.RESULT_MSG_COUPON_COMPLETE), string.Empty, string.Empty, null, null, delegate { csPopupMng.m_Inst.Close_Popup(); csGiftMng.m_Inst.NetReq_List_Gift(); });
    }
}
