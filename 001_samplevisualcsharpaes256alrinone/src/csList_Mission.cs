/*
 * Keeps one instantiated list item per mission in the target category, parented under this UIGrid.
 * Create_List grows or shrinks the item pool to match the category's count, always adding or
 * removing at the end, and Reset_List then binds item i to mission entry i.
 */
using UnityEngine;
using System.Collections.Generic;

public class csList_Mission : MonoBehaviour
{
	public csMissionMng.Category m_TargetCategory;

	public GameObject m_pfListItem;
	[HideInInspector] public List<GameObject> m_AryGObj_Item;

	void Awake()
	{
		m_AryGObj_Item = new List<GameObject>();
	}

	public void Create_List()
	{
		int nCount = csMissionMng.m_AryCategoryList[(int)m_TargetCategory].m_nNum;
		if(m_AryGObj_Item.Count != nCount)
		{
			// Example: 5 items and a count of 3 gives -2, so two items are removed from the end; a
			// count of 7 would add two.
			int nCreateCount = nCount - m_AryGObj_Item.Count;
			if(nCreateCount < 0)
			{
				nCreateCount = Mathf.Abs(nCreateCount);
				for(int i=0;i<nCreateCount;++i)
				{
					Remove_List();
				}
			}
			else
			{
				for(int i=0;i<nCreateCount;++i)
				{
					Add_List();
				}
			}
			this.GetComponent<UIGrid>().Reposition();
		}
	}

	public void Remove_ListAll()
	{
		if(m_AryGObj_Item.Count <= 0)	return;

		int nCount = m_AryGObj_Item.Count;
		// The count is captured first because each Remove_List shrinks the list.
		for(int i=0;i<nCount;++i)
		{
			Remove_List();
		}
		this.GetComponent<UIGrid>().Reposition();
	}

	private void Add_List()
	{
		GameObject obj = (GameObject)Instantiate(m_pfListItem, Vector3.one, Quaternion.identity);
		obj.transform.parent = this.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;

		m_AryGObj_Item.Add(obj);
	}

	private void Remove_List()
	{
		int nIdx = m_AryGObj_Item.Count - 1;
		DestroyObject(m_AryGObj_Item[nIdx].gameObject);
		m_AryGObj_Item.RemoveAt(nIdx);
	}

	public void Reset_List()
	{
		int nCount = csMissionMng.m_AryCategoryList[(int)m_TargetCategory].m_nNum;
		for(int i=0;i<nCount;++i)
		{
			m_AryGObj_Item[i].GetComponent<csList_Mission_Item>().Reset(m_TargetCategory, i );
		}
	}
}
