/*
 * Keeps the player's mailbox of gifts. It loads the mail list from the server into m_listData,
 * sorted by expiry, and claims either one gift or all of them, crediting items through
 * csDoc.Take_Item. Each request goes through csAppMng.m_csNetMng.Connect with a callback, and each
 * callback updates m_listData before redrawing csList_Gift. Claiming a single gift stores its mail
 * ID in a field, so the callback removes whichever ID was stored last. After the list loads, the
 * current scene and menu decide the follow-up: redraw the list, show a tip or renew the Ggum info.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class csGiftMng : MonoBehaviour {
    public static csGiftMng m_Inst;

    private void Awake() { m_Inst = this; }

    /// <summary>
    /// Gifts shown in the mailbox; rebuilt from scratch by OnComplete_List_Gift and shrunk by the
    /// two claim callbacks.
    /// </summary>
    public List<GiftData> m_listData = new List<GiftData>();

    /// <summary>
    /// One mail entry; the sender's nickname and profile texture are resolved locally from the app
    /// friends list, not sent by the server.
    /// </summary>
    public class GiftData {
        public string m_strMailID;
        public string m_strSenderID;

        public csCommon.ItemCode m_ItemType;
        public int m_nItemNum;
        /// <summary>
        /// Raw MailType integer from the server, kept as an int.
        /// </summary>
        public int m_nGiftType;
        /// <summary>
        /// Absolute local time, computed at load as the current time plus the server's remaining
        /// time.
        /// </summary>
        public DateTime m_timeExpire;

        public string m_strNickname;
        public Texture2D m_texProfile;
    }

    public enum GiftType {
        SocialCoin, Friend, Reward, CS, SEvent, Mission, InviteRew
    }

    // 리턴 JSON 내부에 리스트를 구분하는 키값.
    private const string STR_JSON_ROOT_LIST_MAIL = "MailList";

    /// <summary>
    /// Sends no form data; empty mailboxes come back without a MailList key, as the second sample
    /// shows.
    /// </summary>
    public void NetReq_List_Gift() {
        string strURL = csNetMng.m_strServerURL + "/MailBox/GetMailList" ;
        /*
         * 성공 예시 :
         * {"Result":0, "GetDate":"2013-08-12 16:56:13.733","MailList":[{"MailSeq":"274","ItemCode":16,"ItemAmount":1,
         * "SenderID":1,"MailType":2,"RemainingTime":{"Ticks":2937514119546},"TimeStamp":null}],"Adjust":""}
         * 우편함 메일 리스트가 없을 때.
         * {"Result":-104,"GetDate":"2013-08-12 16:49:32.0782","Adjust":""}
         */
        csAppMng.m_csNetMng.Connect(strURL, null, OnComplete_List_Gift, null, csHanGul.Get(csHanGul.List.LOADING_GIFT_MSG), string.Empty, false);
    }

    private void OnComplete_List_Gift(SimpleJSON.JSONNode root) {
        try {
            // 기존 데이터 리셋.
            m_listData.Clear();

            // If this check fails, m_listData stays empty from the Clear above, while the finally
            // block still refreshes the UI.
            if (root[STR_JSON_ROOT_LIST_MAIL] != null) {
                SimpleJSON.JSONNode mNode_Mail = root[STR_JSON_ROOT_LIST_MAIL];

                // 전체 ID 리스트 갯수.
                int nMail_Count = mNode_Mail.Count;
                if (nMail_Count > 0) {
                    #region [ * 메일 리스트 초기화 * ]
                    for (int nInx = 0; nInx < nMail_Count; nInx++) {
                        SimpleJSON.JSONNode mNode_Mail_Data = mNode_Mail[nInx];

                        // 가상 아이템 1건의 메일 데이터.
                        GiftData mGiftData = new GiftData();

                        mGiftData.m_strMailID = mNode_Mail_Data[STR_MAIL_ID].Value.ToString();
                        mGiftData.m_strSenderID = mNode_Mail_Data[STR_SENDER_ID].Value.ToString();
                        mGiftData.m_ItemType = (csCommon.ItemCode)mNode_Mail_Data["ItemCode"].AsInt;
                        mGiftData.m_nItemNum = mNode_Mail_Data["ItemAmount"].AsInt;
                        mGiftData.m_nGiftType = mNode_Mail_Data[STR_GIFT_TYPE].AsInt;

                        // 남은 시간
                        SimpleJSON.JSONNode mTime = mNode_Mail_Data[STR_REMAIN_TIME];
                        // Ticks are TimeSpan ticks of 100 ns, so 864000000000 ticks is one day and
                        // the gift expires one day after this line runs.
                        mGiftData.m_timeExpire = DateTime.Now.Add(new TimeSpan(mTime["Ticks"].AsLong));

                        // Sender IDs are compared as strings with each app friend; the first match
                        // gives the nickname and its texture, or the default profile texture if
                        // the friend has none.
                        bool bIsFind = false;
                        // 프렌 리스트 있니?
                        foreach (csKakaoMng.KakaoUser mUser in csKakaoMng.m_listAppFriends) {
                            if (mUser.m_strUserID == mGiftData.m_strSenderID) {
                                bIsFind = true;

                                #region [ * 닉네임, 프로필 초기화 * ]
                                mGiftData.m_strNickname = mUser.m_strNickname;
                                if (mUser.m_Tex2D != null) {
                                    mGiftData.m_texProfile = mUser.m_Tex2D;
                                } else {
                                    mGiftData.m_texProfile = csAppMng.m_csKakaoMng.m_texDefaultProfile;
                                }
                                #endregion

                                break;
                            }
                        }

                        #region [ * 없다면 고건 뭐니? * ]
                        // Senders not among the friends get the localized administrator name when
                        // their ID is "1" and "Unknown" otherwise, always with the default profile
                        // texture.
                        if (!bIsFind) {
                            if (mGiftData.m_strSenderID == "1") {
                                mGiftData.m_strNickname = csHanGul.Get(csHanGul.List.ADMINISTRATOR);
                            } else {
                                mGiftData.m_strNickname = "Unknown";
                            }
                            mGiftData.m_texProfile = csAppMng.m_csKakaoMng.m_texDefaultProfile;
                        }
                        #endregion

                        // 메일 리스트 등록.
                        m_listData.Add(mGiftData);
                    }
                    #endregion

                    // Ascending expiry, so gifts that expire soonest are listed first.
                    Sort_List();
                }
            }
        } catch {
        } finally {
            // The finally block runs even when parsing throws, because the catch discards the
            // exception. The gift menu gets redrawn, a first arrival from the title scene gets a
            // tip, and with no menu open the Ggum info is renewed.
            if (csAppMng.m_Cur_Scene == csAppMng.Scene.MENU && csMenuMng.m_CurMenu == csMenuMng.MENU.GIFT) {
                csMenuMng.m_csList_Gift.Create_List();
                csMenuMng.m_csList_Gift.Reset_List();
            } else if (csAppMng.m_Cur_Scene == csAppMng.Scene.MENU && csAppMng.m_Prev_Scene == csAppMng.Scene.TITLE) {
                // 팁도 보여 줍니다.
                csAppMng.m_Inst.Show_Tip(true, false);
            } else if (csAppMng.m_Prev_Scene != csAppMng.Scene.TITLE && csMenuMng.m_CurMenu == csMenuMng.MENU.NONE && csMenuMng.m_OldMenu == csMenuMng.MENU.NONE) {
                #region [ * 조건 체크 뒤 GGUM RENEWAL * ]
                // Coupon success also calls NetReq_List_Gift, so the renewal is skipped while the
                // coupon popup is open.
                if (!csCouponPopup.m_bIsShow) {
                    csDoc.m_Inst.NetReq_GetGgumInfo();
                }
                #endregion
            }
        }
    }

    private const string STR_MAIL_ID = "MailSeq";
    private const string STR_SENDER_ID = "SenderID";
    private const string STR_GIFT_TYPE = "MailType";
    private const string STR_REMAIN_TIME = "RemainingTime";
    /// <summary>
    /// The ID is saved before sending because the callback only receives the JSON and needs it to
    /// drop the claimed entry.
    /// </summary>
    public void NetReq_Getting_GiftItem(string _strMailID) {
        string strURL = csNetMng.m_strServerURL + "/MailBox/GetMail";

        #region [ * POST Data init * ]
        WWWForm mPostData = new WWWForm();
        mPostData.AddField("mailID", _strMailID);
        #endregion

        // JSON Data
        /*
         * 아이템 받기 성공.
         * {"Result":0,"MailItem":{"MailSeq":"292","ItemCode":11,"ItemAmount":10,"SenderID":1,"RewardType":0,"RewardID":0,"RemainingTime":null,"ReadTime":null,"ReceiveTime":null,"Message":"","MailType":4,"Description":"","StrParam":"","TimeStamp":null},"Adjust":""}
         * 이미 받은 아이템
         * {"Result":-102,"GetDate":"2013-08-18 16:31:19.1225","Adjust":""}
         */

        m_Tmp_GettingGiftItem_MailID = _strMailID;

        csAppMng.m_csNetMng.Connect(strURL, mPostData, OnComplete_Getting_GiftItem, null, "Connecting...", string.Empty, false);
    }

    /// <summary>
    /// Last mail ID passed to NetReq_Getting_GiftItem; each new call overwrites it.
    /// </summary>
    string m_Tmp_GettingGiftItem_MailID;
    private const string STR_JSON_ROOT_GET_GIFT_ITEM = "MailItem";
    private void OnComplete_Getting_GiftItem(SimpleJSON.JSONNode root) {
        SimpleJSON.JSONNode mGiftItemData = root[STR_JSON_ROOT_GET_GIFT_ITEM];

        csCommon.ItemCode mItemCode = (csCommon.ItemCode)mGiftItemData["ItemCode"].AsInt;
        int nItemAmount = mGiftItemData["ItemAmount"].AsInt;

        // The item is credited first; then the matching entry is removed and the list redrawn.
        csDoc.Take_Item(mItemCode, nItemAmount);

        int nCount = m_listData.Count;
        for (int nInx = 0; nInx < nCount; nInx++) {
            // A result of 0 means the IDs are equal; only the first match is removed, and when
            // none matches the list is left unchanged.
            if (string.Compare(m_listData[nInx].m_strMailID, m_Tmp_GettingGiftItem_MailID) == 0) {
                m_listData.RemoveAt(nInx);
                break;
            }
        }

        csList_Gift.m_Inst.Create_List();
        csList_Gift.m_Inst.Reset_List();
    }

    // 리턴 JSON 내부에 메일 전체 내역.
    private const string STR_JSON_ROOT_LIST_ALL_GIFT_ITEM = "MailItemList";
    public void NetReq_Getting_All_GiftItem() {
        string strURL = csNetMng.m_strServerURL + "/MailBox/GetAllMail" ;

        // JSON Data
        /*
         * {"Result":0,"MailItemList":[{"MailSeq":"292","ItemCode":11,"ItemAmount":10,
         *                              "SenderID":1,"RewardType":0,"RewardID":0,"RemainingTime":null,
         *                              "ReadTime":null,"ReceiveTime":null,"Message":"","MailType":4,
         *                              "Description":"","StrParam":"","TimeStamp":null},
         *                              {"MailSeq":"333","ItemCode":21,"ItemAmount":1,
         *                              "SenderID":1,"RewardType":0,"RewardID":0,"RemainingTime":null,
         *                              "ReadTime":null,"ReceiveTime":null,"Message":"","MailType":2,
         *                              "Description":"","StrParam":"","TimeStamp":null},
         *                              {"MailSeq":"346","ItemCode":15,"ItemAmount":10,
         *                              "SenderID":1,"RewardType":0,"RewardID":0,"RemainingTime":null,
         *                              "ReadTime":null,"ReceiveTime":null,"Message":"","MailType":5,
         *                              "Description":"","StrParam":"","TimeStamp":null}],"Adjust":""}
         */
        csAppMng.m_csNetMng.Connect(strURL, null, OnComplete_Getting_All_GiftItem, null, "Connecting...", string.Empty, false);
    }

    
    private void OnComplete_Getting_All_GiftItem(SimpleJSON.JSONNode root) {
        SimpleJSON.JSONNode mListGiftItemData = root[STR_JSON_ROOT_LIST_ALL_GIFT_ITEM];
        int nCount = mListGiftItemData.Count;

        for (int nInx = 0; nInx < nCount; nInx++) {
            SimpleJSON.JSONNode mGiftData = mListGiftItemData[nInx];

            // Credits every item in MailItemList, passing false as the third argument, unlike the
            // single-gift path.
            csDoc.Take_Item((csCommon.ItemCode)mGiftData["ItemCode"].AsInt, mGiftData["ItemAmount"].AsInt, false);
        }

        // 기존 데이터 지워주기.
        m_listData.RemoveRange(0, m_listData.Count);
        m_listData.Clear();

        // Confirmation appears once, after all items are credited.
        csAppMng.m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.OK, csHanGul.Get(csHanGul.List.MSG_SUCC_GET_ALL_ITEM) );

        csList_Gift.m_Inst.Create_List();
        csList_Gift.m_Inst.Reset_List();
    }


    /// <summary>
    /// 리스트 오름차순 정렬을 합니다.
    /// </summary>
    public void Sort_List() {
        // List.Sort is not stable, so gifts with equal expiry times may come out in any order.
        m_listData.Sort(CompareTo_ListData);
    }

    private int CompareTo_ListData(GiftData _X, GiftData _Y) {
        // Negative when _X expires earlier, so the earlier expiry sorts first.
        return _X.m_timeExpire.CompareTo(_Y.m_timeExpire);
    }
}
