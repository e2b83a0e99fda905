/*
 * When clicked while the app is not paused, loading, showing a popup or shop, requests
 * NetReq_SetMsgBlocked(false).
 */
using UnityEngine;

public class csBtn_BlockMsg : MonoBehaviour {
	public GameObject m_objListItem;

	private void OnClick() {
		if ( enabled && !csAppMng.m_bIsPauseApp && !csAppMng.m_bIsLoading && !csPopupMng.m_bIsShow &&
		     !csShopMng.m_bIsOpen ) {
			csKakaoMng.m_Inst.NetReq_SetMsgBlocked( false );
		}
	}
}
