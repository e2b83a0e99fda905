/*
 * On click, moves the title screen to COMPLETED, but does nothing while the app is paused or
 * loading, or while a popup or the shop is open.
 */
using UnityEngine;

/// <summary>
/// 
/// 모두닫기 버튼
/// 
/// </summary>
public class csBtn_Close : MonoBehaviour {

  void OnClick() {
    if (!enabled)
      return;
    
    if (csAppMng.m_bIsPauseApp || csAppMng.m_bIsLoading || csPopupMng.m_bIsShow || csShopMng.m_bIsOpen)
      return;
    
    csTitle.m_Inst.Set_State(csTitle.STATE.COMPLETED);
  }
}
