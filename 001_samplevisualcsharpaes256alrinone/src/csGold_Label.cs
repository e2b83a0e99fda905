/*
 * Shows the gold taken in the current game. Add accumulates into csGameMng.m_fTakenGold, and
 * Update rewrites the label only when the truncated total changes.
 */
using UnityEngine;

// 게임중 획득한 골드
public class csGold_Label : MonoBehaviour
{
	UILabel m_Label;
	/// <summary>
	/// Starts at -1, so the first Update writes the label even when the gold is 0.
	/// </summary>
	int m_nGold = -1;

	void Start()
	{
		m_Label = GetComponent<UILabel>();
	}

	void Update()
	{
		if (m_nGold != (int)csGameMng.m_fTakenGold)
		{
			m_nGold = (int)csGameMng.m_fTakenGold;
			m_Label.text = string.Format("{0:n0}", m_nGold);
		}
	}

	// 날아온 코인의 골드 반영
	public static void Add(float _fGold)
	{
		csGameMng.m_fTakenGold += _fGold;
	}
}
