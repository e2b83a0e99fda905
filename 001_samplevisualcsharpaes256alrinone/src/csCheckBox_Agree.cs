/*
 * Flips the agreement flag stored on csTitle on each click and shows either the check mark or the
 * shadow mark to match it.
 */
using UnityEngine;

/// <summary>
/// 
/// 약관 확인 체크 박스
/// 
/// </summary>
public class csCheckBox_Agree : MonoBehaviour {

  public GameObject m_objSpr_ShadowMark = null;
  public GameObject m_objSpr_CheckMark = null;
  
  /// <summary>
  /// The flag is kept on csTitle rather than here, so the marks are redrawn from it each time the
  /// box is enabled.
  /// </summary>
  void OnEnable() {
    Reset();
  }

  void OnClick() {
    if (!enabled)
      return;
    
    csTitle.m_bIsCheckAgree = !csTitle.m_bIsCheckAgree;

    Reset();
  }

  public void Reset() {
    csUtil.SetActivate(m_objSpr_ShadowMark, !csTitle.m_bIsCheckAgree);
    csUtil.SetActivate(m_objSpr_CheckMark, csTitle.m_bIsCheckAgree);
  }
}
