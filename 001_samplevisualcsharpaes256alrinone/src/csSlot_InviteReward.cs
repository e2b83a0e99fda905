/*
 * Shows one invite reward tier: the friend count needed, the reward's icon and text, and whether
 * it is already earned. On every enable it reads the tier's count, item code and amount from the
 * csBalance tables at m_nIdxSlot. Reset_FinishedMark is public, so the mark can be redrawn without
 * enabling the slot again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csSlot_InviteReward : MonoBehaviour
{
   
    #region Declare Var

    private const int MAX_ITEM_ICON = 3;

    public int m_nIdxSlot;

    public GameObject m_objLbl_Count;
    public GameObject m_objLbl_Reward;
    public GameObject m_objFinished;
    public GameObject[] m_objAryIcon_Reward = new GameObject[MAX_ITEM_ICON];

    #endregion


    //--------------------------------------------- 

    #region Declare Func

    private static int[]    const_nAryItemIconIndex = { (int)csCommon.ItemCode.POPCORN, (int)csCommon.ItemCode.GOLD, (int)csCommon.ItemCode.COUPON };

    private void OnEnable()
    {
        // The three csBalance tables are read at the same slot, so they must line up by tier.
        int             nCount             = csBalance.m_nAryInviteReward_Count   [m_nIdxSlot];
        csCommon.ItemCode   ItemCode       = csBalance.m_AryInviteReward_ItemCode [m_nIdxSlot];
        int             nAmount            = csBalance.m_nAryInviteReward_ItemAmount[m_nIdxSlot];
        
        csUtil.SetUILabel_Txt(m_objLbl_Count, string.Format("{0}{1}", nCount, csHanGul.Get(csHanGul.List.BUNDLE_PEOPLE)));

        // Item Icon
        for (int i = 0; i < MAX_ITEM_ICON; ++i)
            csUtil.SetActivate(m_objAryIcon_Reward[i], const_nAryItemIconIndex[i] == (int)ItemCode);

        // Item String
        int         nIdxItemString  = (int)csHanGul.List.ITEM_POPCORN + (int)ItemCode - 1;
        // The string index assumes the item names follow ItemCode order from ITEM_POPCORN, with
        // code 1 giving ITEM_POPCORN and code 2 the next entry. Gold puts the amount before its
        // name, and other items print name, amount and then the bundle suffix.
        string      strItemString   = (ItemCode == csCommon.ItemCode.GOLD)  ? string.Format("{0}{1}", nAmount, csHanGul.Get((csHanGul.List)nIdxItemString))    // 100Gold
                                                                            : string.Format("{0}{1}{2}", csHanGul.Get((csHanGul.List)nIdxItemString), nAmount, csHanGul.Get(csHanGul.List.BUNDLE_NUM));   // 동전55개
        
        csUtil.SetUILabel_Txt(m_objLbl_Reward, strItemString);

        Reset_FinishedMark();
    }
    
    public void Reset_FinishedMark()
    {
        // The mark shows once invited friends reach the required count: with 5 required, 5 invites
        // gives 6 > 5 and shows it, while 4 gives 5 > 5 and hides it.
        csUtil.SetActivate(m_objFinished, (csDoc.m_nCntInviteFriends + 1 > csBalance.m_nAryInviteReward_Count[m_nIdxSlot]));
    }
    

    #endregion
   
}
