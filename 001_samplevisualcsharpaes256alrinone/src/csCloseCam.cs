using UnityEngine;

/// <summary>
/// 클릭 시 대상 카메라 비활성화.
/// </summary>
public class csCloseCam : MonoBehaviour {
	//[ 설정필요 ]
	public GameObject	m_objCam_Target;
	
	void OnClick()
	{
		if( 	base.enabled && 
				!csAppMng.m_bIsPauseApp && 
				!csAppMng.m_bIsLoading && 
				!csPopupMng.m_bIsShow &&
				!csShopMng.m_bIsOpen)
		{
			csUtil.SetActivate(m_objCam_Target, false);
		}
	}
}
