using UnityEngine;

// 커서: 마지막으로 선택된 블럭을 따라다닌다
public class csGameCursor : MonoBehaviour
{
	// 블럭 선택 영역의 기본 반지름 (Radius * nRadiusScale * 블럭 크기)
	public static float HIT_AREA_RADIUS = 1f;

	[HideInInspector]
	public GameObject m_objTargetBlock;
	[HideInInspector]
	public csBlock m_csTargetBlock;

	void Start()
	{
		Hide();
	}

	void Update()
	{
		if (m_objTargetBlock)
			transform.position = m_objTargetBlock.transform.position;
	}

	public void SetTargetBlock(GameObject _objBlock)
	{
		m_objTargetBlock = _objBlock;
		m_csTargetBlock = _objBlock.GetComponent<csBlock>();
		transform.position = _objBlock.transform.position;
	}

	public void Hide()
	{
		m_objTargetBlock = null;
		m_csTargetBlock = null;
		transform.position = csCommon.HIDE_POS;
	}

	// 블럭 선택 반지름: 매직 핑거 아이템 사용 시 확대
	public static float Get_Radius(float _fScale, bool _bIsMagicFinger = false)
	{
		float fRadiusScale = csBalance.DEFAULT_RADIUS_SCALE;
		if (_bIsMagicFinger && csDoc.m_nAryItem[csCommon.ITEM_TYPE_MAGIC_FINGER] > 0)
			fRadiusScale *= csBalance.ITEM_MAGIC_FINGER_ADD_RADIUS_SCALE;

		return HIT_AREA_RADIUS * _fScale * fRadiusScale;
	}
}
