/*
 * Handles a click on a row of the rank list, under the pause, loading, popup and shop guards. If
 * the row's user ID is the player's own, the yes/no popup offers to block messages through
 * csKakaoMng instead. Otherwise it asks to send a gift to the friend, and confirming runs
 * Send_GiftGgum. That method fills csKakaoMng's static selection with the friend, the GiftGgum
 * type and the user ID found in m_listAppFriends, closes the popup and sends the request.
 */
using UnityEngine;

public class csBtn_SendGgum : MonoBehaviour {
	public GameObject m_objListItem;
	private void OnClick() {
		if ( enabled && !csAppMng.m_bIsPauseApp && !csAppMng.m_bIsLoading && !csPopupMng.m_bIsShow &&
		     !csShopMng.m_bIsOpen ) {
			csKakaoMng.KakaoUser pKakaoUser = m_objListItem.GetComponent<csList_Rank_Item>().m_pKakaoUser;
			// The player's own row is recognised by comparing user IDs with m_MyInfo.
			if ( pKakaoUser.m_strUserID == csKakaoMng.m_MyInfo.m_strUserID ) {
				csAppMng.m_csPopupMng.Set_Popup( true, csPopupMng.PopupType.YesNo,
				                                 csHanGul.Get( csHanGul.List.ASK_SET_MSG_BLOCK ),
				                                 string.Empty, string.Empty,
				                                 new csPopupMng.pBtn_ClickCB( csKakaoMng.m_Inst.Do_NetReq_SetMsgBlocked ),
				                                 null, null );
			}
			else {
				csAppMng.m_csPopupMng.Set_Popup( true, csPopupMng.PopupType.YesNo,
				                                 string.Format( csHanGul.Get( csHanGul.List.ASK_SEND_GIFT_GGUM ), pKakaoUser.m_strNickname),
				                                 string.Empty, string.Empty,
				                                 new csPopupMng.pBtn_ClickCB( Send_GiftGgum ),
				                                 null, null );
			}
		}
	}

	private void Send_GiftGgum() {
		csKakaoMng.m_Selected_List_Rank_Item	= m_objListItem.GetComponent<csList_Rank_Item>();
		csKakaoMng.m_pSelectedFriend			= csKakaoMng.m_Selected_List_Rank_Item.m_pKakaoUser;
		csKakaoMng.m_CurMsgType					= csKakaoMng.MsgType.GiftGgum;
		csKakaoMng.m_nIdxSelectedMsgUser		= csKakaoMng.m_pSelectedFriend.m_nIdxList;
		csKakaoMng.m_strSelectedMsgUserID		= csKakaoMng.m_listAppFriends[csKakaoMng.m_pSelectedFriend.m_nIdxList]
			.m_strUserID;
		
		csPopupMng.m_Inst.Close_Popup();
		csKakaoMng.m_Inst.NetReq_SendGiftGgum();
	}
}
