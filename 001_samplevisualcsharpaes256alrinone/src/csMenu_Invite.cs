/*
 * Invite menu that registers itself as the static m_Inst on Awake. Every frame it writes the
 * invited-friend count from csDoc into its label, using a localized format string.
 */
using UnityEngine;
using System.Collections.Generic;

public class csMenu_Invite : MonoBehaviour 
{
   #region public Field

   public static csMenu_Invite		m_Inst;

   public GameObject				m_objLbl_InviteCnt;
   public GameObject				m_objLbl_TotalFriendCnt;
   /// <summary>
   /// The slot array defaults to six entries, and the inspector's serialized value replaces it.
   /// </summary>
   public GameObject[]				m_objArySlot = new GameObject[6];

	#endregion

   #region private Field

   private UILabel					m_lbl_InviteCnt;

   #endregion

    //--------------------------------------------- 

	#region Unity_Func

	private void Awake() { m_Inst = this; }

   private void OnEnable()
   {
      
   }

   private void Start() 
   {
      // The label is cached here, and Update depends on it being set.
      m_lbl_InviteCnt = m_objLbl_InviteCnt.GetComponent<UILabel>();
   }

   private void Update()
   {
      // RefreshInviteCnt
      csUtil.SetUILabel_Txt(m_lbl_InviteCnt, string.Format(csHanGul.Get(csHanGul.List.INVITE_FRIENDS_CNT), csDoc.m_nCntInviteFriends));
   }

#endregion
}
