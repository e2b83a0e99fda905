/*
 * Opens the coupon popup on click while this component is enabled.
 */
using UnityEngine;

public class csBtn_RegCoupon : MonoBehaviour {
	
	void OnClick() {
		if ( enabled ) {
			csCouponPopup.m_Inst.Show( true );
		}
	}
}
