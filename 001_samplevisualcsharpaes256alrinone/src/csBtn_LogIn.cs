using UnityEngine;

/// <summary>
/// 
/// 로 그 인 버튼
/// 
/// </summary>
public class csBtn_LogIn : MonoBehaviour {

  public bool m_bIsKakaoLogIn = false;
  
  void OnClick() {
    if (!enabled)
      return;
    
    if (csAppMng.m_bIsPauseApp || csAppMng.m_bIsLoading || csPopupMng.m_bIsShow || csShopMng.m_bIsOpen)
      return;
    
    // 검사 항목이 확인 되어 있으면
    if (csTitle.m_bIsCheckAgree) {
      // The choice is copied into the shared manager before branching, so later login steps can
      // read which path the user took.
      csKakaoMng.m_bIsKakaoLogIn = m_bIsKakaoLogIn;
      
      if (csKakaoMng.m_bIsKakaoLogIn)
        NativeHelper.Instance.Request(eKakaoActionType.Login);
      else
        csTitle.m_Inst.Set_State(csTitle.STATE.HIDE);
    } else { // 검사 항목 확인 해야 됨
      csPopupMng.m_Inst.Set_Popup(true, csPopupMng.PopupType.OK, csHanGul.Get(csHanGul.List.POPUP_MSG_NEED_AGREEMENT), string.Empty, string.Empty, null, null, null);
    }
  }
}
