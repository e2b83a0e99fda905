/*
 * Handles coupon popup buttons. Yes sends the coupon registration request, while No and Close hide
 * the popup. Clicks are ignored while this is disabled or loading is shown.
 */
using UnityEngine;

//--------------------------------------------------
// 쿠폰 팝업 버튼.
// 2014-12-05
//--------------------------------------------------
public class csBtn_Popup_Coupon : MonoBehaviour
{
	public BtnType	m_BtnType;
	
	public enum BtnType
	{
		Yes		= 0,
		No		= 1,
		Close	= 2
	}
	
	void OnClick()
	{
		if(enabled && !csAppMng.m_bIsLoading)
		{
			if(m_BtnType == BtnType.Yes) {
				csCouponPopup.m_Inst.NetReq_RegCoupon();
			}
			else {
				csCouponPopup.m_Inst.Show(false);
			}
		}
	}
}
