/*
 * Animates a value counting up toward a target. Add raises the target and duration, then Update,
 * called each frame, steps the current value toward it and returns true once both match.
 */
using UnityEngine;

//--------------------------------------------------
// [수치]에니메이션 하기위함 클래스.
//--------------------------------------------------
public class csAniNumber
{
	float m_fAniTime;
	
	public float m_fNum_Dest;
	public float m_fNum_Cur;
	float m_fNum_Gap;
	
	public csAniNumber()
	{	
	}
	
	public void Init()
	{
		m_fAniTime = m_fNum_Dest = m_fNum_Cur = m_fNum_Gap = 0;
	}
	
	public void Add( float _fAddNum_Dest, float _fAddNum_Cur = 0, float _fAniTime = 0 )
	{
		m_fNum_Dest += _fAddNum_Dest;
		m_fNum_Cur += _fAddNum_Cur;
		m_fNum_Gap = m_fNum_Dest - m_fNum_Cur;
		
		if( _fAniTime > 0 )
			m_fAniTime = _fAniTime;
	}
	
	public bool Update()
	{
		if( m_fNum_Cur < m_fNum_Dest )
		{
			// Each frame moves at least 1. For example, a gap of 200, a time of 2 and a deltaTime
			// of 0.02 give a step of 2.
			m_fNum_Cur += Mathf.Max(1, m_fNum_Gap * Time.deltaTime / m_fAniTime );
			if( m_fNum_Cur + 1 > m_fNum_Dest )
			{
				m_fNum_Cur = m_fNum_Dest;
				m_fNum_Gap = 0;
			}
		}
		
		return (m_fNum_Cur == m_fNum_Dest);
	}
}
