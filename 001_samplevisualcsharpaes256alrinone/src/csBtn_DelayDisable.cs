/*
 * Keeps a button's scale and sound effects off for m_Delay seconds after Start, then turns them on
 * once. The timer uses Time.deltaTime, so it stalls while timeScale is 0. UIButtonScale and
 * UIButtonSound must be on this object.
 */
using UnityEngine;

//---------------------------------------------------------
// Button Delay 동안은 Scale변경 안되게. on Control 이슈 해결.
//---------------------------------------------------------
public class csBtn_DelayDisable : MonoBehaviour {

	UIButtonScale	m_uiBtnScale;
	public float	m_Delay = 1;
	private float	m_Time;
	public bool		m_bIsCheck;
	//-------------------------
	UIButtonOffset	m_uiBtnOffset;
	UIButtonSound	m_uiBtnSound;
		
	void Start () 
	{
		m_uiBtnScale	= GetComponent<UIButtonScale>();
		m_uiBtnSound 	= GetComponent<UIButtonSound>();
		
		SetEnable(false);
		
		m_Time	= 0;
		m_bIsCheck = true;
		
		
	}
	
	void Update () 
	{
		if(m_bIsCheck)
		{
			m_Time += Time.deltaTime;
			
			if(m_Time > m_Delay)
			{
				SetEnable(true);
				
				m_bIsCheck = false;
			}
		}
	}
	
	void SetEnable(bool _bIsEnable)
	{
		//Scale, Sound 활성화 설정.
		m_uiBtnScale.enabled = m_uiBtnSound.enabled = _bIsEnable;	
	}
}
