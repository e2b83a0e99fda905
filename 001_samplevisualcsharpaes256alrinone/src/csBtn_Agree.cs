/*
 * When clicked while enabled, shows or hides the agreement panel, depending on m_bIsShow.
 */
using UnityEngine;

/// <summary>
/// 
/// 약관 버튼
/// 
/// </summary>
public class csBtn_Agree : MonoBehaviour {

  public GameObject m_objPanel_Agreement = null;

  public bool m_bIsShow = false;
  
  void OnClick() {
    if (!enabled)
      return;
    
    csUtil.SetActivate(m_objPanel_Agreement, m_bIsShow);
  }
}
