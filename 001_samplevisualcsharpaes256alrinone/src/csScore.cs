using UnityEngine;

// 게임 점수: m_fScore_Dest 실제 점수, m_fScore_Cur 표시 점수
public class csScore : MonoBehaviour
{
	public static float m_fScore_Cur;
	public static float m_fScore_Dest;
	static float m_fScore_Gap;
	static float m_fScore_NextCoin;		// 이 점수가 되면 코인 블럭 생성

	UILabel m_Label;

	void Start()
	{
		m_Label = GetComponent<UILabel>();

		m_fScore_Cur = m_fScore_Dest = m_fScore_Gap = 0;
		m_fScore_NextCoin = csBalance.SCORE_START_CREATE_COIN;
		m_Label.text = "0";
	}

	void Update()
	{
		if (m_fScore_Cur < m_fScore_Dest)
		{
			m_fScore_Cur += m_fScore_Gap * Time.deltaTime * 2;
			if (m_fScore_Cur >= m_fScore_Dest)
				m_fScore_Cur = m_fScore_Dest;

			m_Label.text = string.Format("{0:n0}", (int)m_fScore_Cur);
		}
	}

	/**
	 * - 터뜨린 블록의 숫자만큼 점수를 추가합니다 (csBombGage_Bar.Calc_Point 와 같은 방식)
	 *   3개를 넘는 블록부터는 누적된 점수에 비례한 보너스가 붙습니다.
	 */
	public static void Add(int _nNumBlock, bool _bIsAdditional, float _fItemScoreRatio)
	{
		float fScore = 0;
		for (int i = 0; i < _nNumBlock; ++i)
			fScore += csBalance.SCORE_BLOCK + ((_bIsAdditional && i >= 3) ? fScore * csBalance.SCORE_BONUS : 0);

		m_fScore_Dest += fScore * _fItemScoreRatio;
		m_fScore_Gap = m_fScore_Dest - m_fScore_Cur;

		if (m_fScore_Dest >= m_fScore_NextCoin)
		{
			++csBlockMng.m_nCntBlockCoin;
			m_fScore_NextCoin *= csBalance.SCORE_RATIO_CREATE_COIN;
		}
	}
}
