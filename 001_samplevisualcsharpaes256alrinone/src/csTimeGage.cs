/*
 * Counts down the remaining play time and shrinks the gauge's x scale to match. Start adds the
 * item bonus and takes that as the full length. Time drains only during GAME_PLAY and stops at 0.
 */
using UnityEngine;

// 남은 게임 시간 게이지
public class csTimeGage : MonoBehaviour
{
	public static float m_Remain_PlayTime;
	float m_Max_PlayTime;

	Vector3 m_vtScale;
	float m_Scale_Default_X;

	void Start()
	{
		m_Remain_PlayTime = csBalance.MAX_PLAY_TIME_DEFAULT;
		if (csDoc.m_nAryItem[csCommon.ITEM_TYPE_ADD_TIME] > 0)		// 시간 추가 아이템
			m_Remain_PlayTime += csBalance.ITEM_ADD_PLAY_TIME;
		m_Max_PlayTime = m_Remain_PlayTime;

		m_vtScale = transform.localScale;
		m_Scale_Default_X = m_vtScale.x;
	}

	void Update()
	{
		if (csGameMng.m_GameState == csGameMng.GameState.GAME_PLAY)
			m_Remain_PlayTime = Mathf.Max(0, m_Remain_PlayTime - Time.deltaTime);

		// Min(1, …) keeps the bar at full width when Add pushes the time past the starting length.
		// For example, 70 of 60 seconds still draws 1.0.
		m_vtScale.x = m_Scale_Default_X * Mathf.Min(1, m_Remain_PlayTime / m_Max_PlayTime);
		transform.localScale = m_vtScale;
	}

	public static void Add(float _fTime)
	{
		m_Remain_PlayTime += _fTime;
	}
}
