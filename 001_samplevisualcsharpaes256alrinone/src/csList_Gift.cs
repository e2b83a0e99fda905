/*
 * Keeps the gift list's row objects in step with the gift manager's data. Create_List adds or
 * removes rows at the end until the counts match, then asks the UIGrid to lay them out again.
 * Reset_List then fills each row from its data index. The row list is static and recreated in
 * Awake, so all instances share it and it is emptied whenever one wakes. The receive-all button is
 * shown only while gift data exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



public class csList_Gift : MonoBehaviour 
{
    #region Declare var

    public static csList_Gift   m_Inst;
    public GameObject          m_pfListItem;
    public GameObject          m_objBtm_Recv_All;

    // ---------------------------Public Field

    [HideInInspector]   public static List<GameObject> m_AryGObj_Item;      // 리스트안에 들어있는 아이템들을 담을 리스트임
    
    #endregion

    //---------------------------------------------

	#region Unity_Func

    private void Awake()
    {
        m_Inst = this;
        m_AryGObj_Item = new List<GameObject>();

    }

    private void OnEnable()
    {
        csUtil.SetActivate(m_objBtm_Recv_All, (csGiftMng.m_Inst.m_listData.Count > 0));
    }

	#endregion

   //---------------------------------------------

   #region public Func

   // 아이템을 컨텐츠사이즈를 늘리거나 줄이는 (추가시키거다 지우거나) 동작을 한다.
   // 리스트사이즈, 컨텐츠사이즈
   public void Create_List()
   {
      int currListSize = csGiftMng.m_Inst.m_listData.Count;

      // Example: 5 rows and 3 data entries give a diff of -2, so two rows are removed from the
      // end. With 3 rows and 5 entries, two rows are added.
      if (!(m_AryGObj_Item.Count == currListSize))
      {
         int diff = currListSize - m_AryGObj_Item.Count;

         if (diff < 0)
         {
            diff = Mathf.Abs(diff);

            for (int i = 0; i < diff; i++)
            {
               Remove_List();
            }
         }
         else
         {
            
            for (int i = 0; i < diff; i++)
            {
               Add_List();
            }

         }

        
         // The grid is repositioned only when the row count has changed.
         gameObject.GetComponent<UIGrid>().Reposition();
      }
   }

   public void Remove_ListAll()
   {
      int nCountItem = m_AryGObj_Item.Count;

      if (nCountItem > 0)
      {
         for (int i = 0; i < nCountItem; i++)    Remove_List();

         gameObject.GetComponent<UIGrid>().Reposition();
      }

   }


   private void Add_List()
   {

      // Each new row is parented to this grid object and reset to local zero position and unit
      // scale before the grid lays it out.
      GameObject itemGO = (GameObject)Instantiate(m_pfListItem, Vector3.one, Quaternion.identity);
      
      itemGO.transform.parent     = transform;
      itemGO.transform.localPosition   = Vector3.zero;
      itemGO.transform.localScale = Vector3.one;
      
      
      m_AryGObj_Item.Add(itemGO);
   }

   private void Remove_List()
   {
      

      int Lastidx = m_AryGObj_Item.Count - 1;

      // Rows are always taken from the end of the list, and the receive-all button is refreshed
      // after each removal.
      DestroyObject(m_AryGObj_Item[Lastidx].gameObject);
      m_AryGObj_Item.RemoveAt(Lastidx);

      csUtil.SetActivate(m_objBtm_Recv_All, (csGiftMng.m_Inst.m_listData.Count > 0));

   }
	
   public void Reset_List()
   {
      int nMaxCnt = csGiftMng.m_Inst.m_listData.Count;

      // Row i gets data index i. The loop follows the data count, so Create_List must first make
      // the row count match.
      for (int i = 0; i < nMaxCnt; ++i)
         m_AryGObj_Item[i].GetComponent<csList_Gift_Item>().Reset(i);

   }
   #endregion 
}
