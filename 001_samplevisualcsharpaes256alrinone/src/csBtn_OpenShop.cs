/*
 * Applies m_Mode to the shop on click unless paused, loading or showing a popup; modes other than
 * None apply only while no shop is open.
 */
using UnityEngine;

public class csBtn_OpenShop : MonoBehaviour
{
	public csShopMng.Mode m_Mode;

	void OnClick() // NGUI Event
	{
		if (enabled &&
			!csAppMng.m_bIsPauseApp &&
			!csAppMng.m_bIsLoading &&
			!csPopupMng.m_bIsShow)
		{
			if (m_Mode == csShopMng.Mode.None || !csShopMng.m_bIsOpen)
			{
				csShopMng.m_Inst.Set_Mode(m_Mode, false);
			}
		}
	}
}
