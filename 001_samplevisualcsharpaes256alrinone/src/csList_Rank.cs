/*
 * Keeps one instantiated row per entry in csKakaoMng.m_listAppFriends under a UIGrid. Create_List
 * only adds or removes rows at the end to match the friend count. Reset_List then fills each row
 * from the friend at the same index. Rows live in a static list that Awake replaces.
 */
using UnityEngine;
using System.Collections.Generic;

public class csList_Rank : MonoBehaviour {

	// 외부에서 접근할 수 있도록 하기 위해 static으로 선언함.
	public static csList_Rank m_Inst;
	public GameObject m_pfListItem;
	[HideInInspector]
	public static List<GameObject> m_AryGObj_Item;
	
	void Awake() {
		m_Inst			= this;
		m_AryGObj_Item	= new List<GameObject>();
	}
	
	void OnEnable(){
	}
	
	public void Create_List() {
		// Example: 5 friends and 3 rows gives 2, so two rows are added; 2 friends and 5 rows gives
		// -3, so three rows are removed from the end. Equal counts skip the grid reposition.
		int nCount					= csKakaoMng.m_listAppFriends.Count;
		if ( m_AryGObj_Item.Count != nCount ) {
			int nAbsCount			= nCount - m_AryGObj_Item.Count;
			if ( nAbsCount < 0 ) {
				nAbsCount				= Mathf.Abs( nAbsCount );
				for ( int i = 0; i < nAbsCount; ++i ) {
					Remove_List();
				}
			}
			else {
				for ( int i = 0; i < nAbsCount; ++i ) {
					Add_List();
				}
			}
			GetComponent<UIGrid>().Reposition();
		}
	}
	
	public void Remove_ListAll() {
		if ( m_AryGObj_Item.Count > 0 ) {
			int nCount					= m_AryGObj_Item.Count;
			for ( int i = 0; i < nCount; ++i ) {
				Remove_List();
			}
			GetComponent<UIGrid>().Reposition();
		}
	}
	
	private void Add_List() {
		// The spawn position is overwritten below; parenting first, then resetting local position
		// and scale, lets the UIGrid place the row.
		GameObject objList			= Instantiate( m_pfListItem, Vector3.one, Quaternion.identity ) as GameObject;
		objList.transform.parent		= transform;
		objList.transform.localPosition	= Vector3.zero;
		objList.transform.localScale	= Vector3.one;
		m_AryGObj_Item.Add( objList );
	}
	
	private void Remove_List() {
		// Removes the last row, so callers must ensure the list is not empty.
		int nLast				= m_AryGObj_Item.Count - 1;
		DestroyObject( m_AryGObj_Item[nLast].gameObject );
		m_AryGObj_Item.RemoveAt( nLast );
	}
	
	public void Reset_List() {
		// Indexes rows by the friend count, so Create_List must have run for the current list
		// first.
		int nCount					= csKakaoMng.m_listAppFriends.Count;
		for ( int i = 0; i < nCount; ++i ) {
			m_AryGObj_Item[i].GetComponent<csList_Rank_Item>().Reset( csKakaoMng.m_listAppFriends[i] );
		}
	}
	
	public void Reset_List_SendBtn() {
		int nCount					= csKakaoMng.m_listAppFriends.Count;
		// Clamps to the shorter of the two counts, so extra friends without rows are skipped.
		if ( m_AryGObj_Item.Count < nCount ) {
			nCount						= m_AryGObj_Item.Count;
		}
		for ( int i = 0; i < nCount; ++i ) {
			m_AryGObj_Item[i].GetComponent<csList_Rank_Item>().Reset_SendBtn();
		}
	}
}
