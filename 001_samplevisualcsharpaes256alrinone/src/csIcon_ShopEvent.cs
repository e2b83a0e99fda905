/*
 * At Start, shows the event icon only when the shop for m_ShopMode has its event flag set.
 */
using UnityEngine;

public class csIcon_ShopEvent : MonoBehaviour
{
	public GameObject objIcon_Event;	
	public csShopMng.Mode m_ShopMode;

	void Start()
	{
		if (enabled)
		{
			csUtil.SetActivate(objIcon_Event, csShopMng.m_Inst.m_AryShop[(int)m_ShopMode].m_bIsEvent);
		}
	}
}
