using UnityEngine;

/// <summary>
/// 
/// 뽑기 가격 라벨
/// 
/// </summary>
public class csUILabel_GachaPrice : MonoBehaviour {

  public bool m_bIsPrice_Gold = false;

	// Use this for initialization
	void Start () {
	  int _Price = (m_bIsPrice_Gold) ? (csBalance.GACHASHOP_PRICE_GOLD) : (csBalance.GACHASHOP_PRICE_COUPON);
	  GetComponent<UILabel>().text = _Price.ToString();
	}
}
