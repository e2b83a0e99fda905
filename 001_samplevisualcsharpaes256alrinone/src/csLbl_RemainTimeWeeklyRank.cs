/*
 * Each frame shows the time left until csDoc's weekly rank expiry as days, hours and minutes
 * through a localized format string; seconds are dropped.
 */
using UnityEngine;

public class csLbl_RemainTimeWeeklyRank : MonoBehaviour {
	private UILabel m_lblTime;

	private System.TimeSpan m_RemainTime;
	
	void Start() {
		m_lblTime		= GetComponent<UILabel>();
		m_lblTime.text	= string.Empty;
	}
	
	void Update() {
		m_RemainTime	= csDoc.m_Time_ExpireWeeklyRank - System.DateTime.Now;
		// After expiry the difference is negative; clamping shows 0 days, 0 hours and 0 minutes
		// instead of negative parts.
		if ( m_RemainTime < System.TimeSpan.Zero ) {
			m_RemainTime	= System.TimeSpan.Zero;
		}
		m_lblTime.text	= string.Format( csHanGul.Get( csHanGul.List.TIME_REMAIN_WEEKLY_RANK ),
			                                                          m_RemainTime.Days,
			                                                          m_RemainTime.Hours,
			                                                          m_RemainTime.Minutes );
	}
}
