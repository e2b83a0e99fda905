/*
 * Opens a yes/no popup naming the list item's friend when no pause, loading, popup or shop state
 * blocks input. Its Yes callback, Send_Invite, stores that friend as the message target, closes
 * the popup and requests the native invite.
 */
using UnityEngine;

public class csBtn_Invite : MonoBehaviour
{
	public GameObject m_objListItem;

	void OnClick()
	{
		if( this.enabled && !csAppMng.m_bIsPauseApp && !csAppMng.m_bIsLoading && !csPopupMng.m_bIsShow && !csShopMng.m_bIsOpen )
		{
			csAppMng.m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.YesNo, string.Format(csHanGul.Get(csHanGul.List.POPUP_CONTENTS_INVITE), m_objListItem.GetComponent<csList_Invite_Item>().m_pKakaoUser.m_strNickname), string.Empty, string.Empty, Send_Invite, null, null);
		}
	}

	private void Send_Invite()
	{
		csKakaoMng.m_pSelectedFriend = m_objListItem.GetComponent<csList_Invite_Item>().m_pKakaoUser;
		csKakaoMng.m_CurMsgType = csKakaoMng.MsgType.Invite;
		csKakaoMng.m_nIdxSelectedMsgUser = csKakaoMng.m_pSelectedFriend.m_nIdxList;
		// ID and name come from m_listFriends at the friend's m_nIdxList, so that index must be in
		// range for the current friend list.
		csKakaoMng.m_strSelectedMsgUserID = csKakaoMng.m_listFriends[csKakaoMng.m_pSelectedFriend.m_nIdxList].m_strUserID;
		csKakaoMng.m_strSelectedMsgUserName = csKakaoMng.m_listFriends[csKakaoMng.m_pSelectedFriend.m_nIdxList].m_strNickname;

		csAppMng.m_csPopupMng.Close_Popup();

		NativeHelper.Instance.Request(eKakaoActionType.SendInviteMessage);
	}
}
