/*
 * Each frame shows the gift icon only while csGiftMng holds any data.
 */
using UnityEngine;

public class csIcon_GiftRecv : MonoBehaviour {
	public GameObject objIcon_GiftRecv;
	
	void Update() {
		csUtil.SetActivate( objIcon_GiftRecv, csGiftMng.m_Inst.m_listData.Count > 0 );
	}
}
