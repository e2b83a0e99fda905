/*
 * Shows one received gift in a scrolling list and keeps its expiry countdown current. Reset caches
 * the gift record from csGiftMng by list index and fills the labels, texture and claim button only
 * while the row's UI is visible. Visibility follows a shared scroll-view area collider through the
 * trigger callbacks, and a static counter shared by all rows tracks how many rows are showing.
 * Update recomputes the remaining time every frame, so Reset must have run before the first
 * Update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csList_Gift_Item : MonoBehaviour 
{
    #region Declare var

    /// <summary>
    /// Values are slots in m_objAryBtn, and Max (5) sizes that array.
    /// </summary>
    public enum ItemIndex
    {
        idxPopcorn = 0,
        idxGold = 1,
        idxGgum = 2,
        idxCoupon = 3,
        idxPet = 4,
        Max,
    }

    private const int MAX_ITEM_IDX = 5;
    
    public csGiftMng.GiftData m_pGiftData;
    
    private int m_nIdxList;
    
    // Gift 상황에 따른 구별
    public GameObject m_objRope;

    public GameObject m_objTexProfile;
    public GameObject m_objComment;
    public GameObject m_objRemainTime;

    public GameObject m_objUI;
   
    private UILabel m_lblRemainTime;

    // 캐릭터 시간을 체크하기 위함
    private TimeSpan m_RemainTime;


    // recvGiftBtn 이 필요한 녀석들
    public GameObject[] m_objAryBtn = new GameObject[(int)ItemIndex.Max];

    //---------------------------------------------

    // Create된 gift_List 에 달려있는 스크립트들을 Count 하기 위함
    public  static int m_nShowCnt = 0;
    /// <summary>
    /// Shared by all rows; only the first Awake looks it up by tag, and later rows reuse it.
    /// </summary>
    static Collider        m_collAreaScrollView = null;
    #endregion

    //---------------------------------------------

    #region Unity_Func
    private void Awake()
    {
        if (m_collAreaScrollView == null)
            m_collAreaScrollView = GameObject.FindWithTag("Area_ScrollView_Gift").GetComponent<BoxCollider>();
    }

    private void OnEnable()
    {
        // OnEnable hides this row's UI and sets the shared count back to zero for every row.
        m_lblRemainTime = m_objRemainTime.GetComponent<UILabel>();
        csUtil.SetActivate(m_objUI, false);

        m_nShowCnt = 0;
    }

    private void Update()
    {
        if (!enabled) return;

        // Check_Time must run first, because Reset_Time formats the m_RemainTime it computes.
        Check_Time();
        Reset_Time();
    }

    private void OnTriggerExit(Collider _Coll)
    {
        // A row is hidden on leaving only while more than csCommon.MAX_SHOW_SCROLLVIEW_LIST rows
        // are shown, so up to that many rows stay built after they scroll out.
        if (enabled && m_objUI.active &&
             _Coll == m_collAreaScrollView &&
             m_nShowCnt > csCommon.MAX_SHOW_SCROLLVIEW_LIST)
        {
            csUtil.SetActivate(m_objUI, false);

            m_nShowCnt--;
        }
    }

    private void OnTriggerEnter(Collider _Coll)
    {
        // On entering the area the UI is shown and filled again from the stored index, since Reset
        // skips the UI while it is hidden.
        if (enabled && !m_objUI.active &&
             _Coll == m_collAreaScrollView)
        {
            csUtil.SetActivate(m_objUI, true);
            Reset( m_nIdxList);

            m_nShowCnt++;
        }
    }

    private void OnTriggerStay(Collider _Coll)
    {
        // Does the same as OnTriggerEnter, which covers a row hidden in OnEnable while it is still
        // inside the area.
        if (enabled && !m_objUI.active &&
             _Coll == m_collAreaScrollView)
        {
            csUtil.SetActivate(m_objUI, true);
            Reset(m_nIdxList);

            m_nShowCnt++;
        }
    }

    #endregion

    //---------------------------------------------

    #region public Func


    public void Reset(int _nIdxList)
    {
        m_nIdxList  = _nIdxList;
        // The data is cached before the visibility check, so Check_Time has a record even while
        // the row is hidden.
        m_pGiftData = csGiftMng.m_Inst.m_listData[m_nIdxList];

        if (!m_objUI.active) return;
         
        
       // The rope shows on every row except the first.
       csUtil.SetActivate(m_objRope, (_nIdxList > 0));

       csUtil.SetUITexture_Tex(m_objTexProfile, m_pGiftData.m_texProfile);

       csUtil.SetUILabel_Txt(m_objComment, csCommon.GetMsg_RecvGift(m_pGiftData.m_strNickname, m_pGiftData.m_ItemType, m_pGiftData.m_nItemNum));
       
       
       // 이부분에서 itemcode에 따라서 구별되도록 한다.
       Reset_RecvGiftBtn();
    }
    
   

    // 시간체크하는 부분
    public void Check_Time() 
    {
        // Negative spans are clamped to zero, so an expired gift shows 0 days, 0 hours and 0
        // minutes.
        m_RemainTime = (m_pGiftData.m_timeExpire - DateTime.Now);

        if (m_RemainTime < TimeSpan.Zero)
        {
            m_RemainTime = TimeSpan.Zero;
        }
    }

    public void Reset_Time()
    {
        // Seconds are dropped: 1 day 3:20:59 remaining fills the format with 1, 3 and 20.
        m_lblRemainTime.text = string.Format(csHanGul.Get(csHanGul.List.MSG_DEL_ITEM_REMAIN_TIME), m_RemainTime.Days, m_RemainTime.Hours, m_RemainTime.Minutes);
    }

    #endregion

    //---------------------------------------------

    #region Declare Func
    
    private void Reset_RecvGiftBtn()
    {
        // Item types below Item_Misc_Start map to type minus 1, e.g. type 1 gives button 0
        // (idxPopcorn). Any other type uses the pet button at 4, and type 0 gives -1, so no button
        // matches.
        int nIdxBtn = (int)ItemIndex.idxPet;    // pet이 4

        if ((int)m_pGiftData.m_ItemType < (int)csCommon.ItemType.Item_Misc_Start)
        {
            nIdxBtn = (int)m_pGiftData.m_ItemType - 1;     // ItemCode중에 펫 빼고 1,2,3,4 를 사용
        }

        // At most one claim button is active, the one whose slot equals nIdxBtn.
        for (int i = 0; i < (int)ItemIndex.Max; ++i)    csUtil.SetActivate(m_objAryBtn[i], (i == nIdxBtn));

    }
  

    #endregion
}
