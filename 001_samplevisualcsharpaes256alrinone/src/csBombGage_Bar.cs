/*
 * Drives a horizontal gauge bar that fills toward a target point value and controls a bomb's
 * pulse, hide and reload. Static Calc_Point and Add_Point feed points in, and they share static
 * current, destination, gap and overflow values with the per-frame Update. Update eases the
 * current value toward the destination. When the gauge reaches the maximum, it waits
 * DELAY_BOMB_RESET seconds, drains to zero, reloads the bomb and replays any overflow. Start must
 * run first, because Update and Set_ResetWaiting use the csBomb it fetches.
 */
using UnityEngine;

public class csBombGage_Bar : MonoBehaviour 
{
	public	GameObject	m_objBomb ;		// NULL 체크가 필요 :)
	csBomb				m_csBomb ;

	/// <summary>
	/// These values are static, so every instance and both static methods share one gauge, and each
	/// Start zeroes it.
	/// </summary>
	static float		m_Point_Cur ;
			   public static	float	m_Point_Dest;
	/// <summary>
	/// Gap is the distance left to cover when a fill starts. Remain holds points that arrive while
	/// draining or beyond the maximum.
	/// </summary>
	static float		m_Point_Gap ;
	static float		m_Point_Remain ;

	/// <summary>
	/// Seconds a full gauge waits, with the bomb hidden, before its destination drops to zero and
	/// it drains.
	/// </summary>
	const	float		DELAY_BOMB_RESET	= 0.2f ;

	bool	m_bIsResetWaiting ;
	float	m_Time_Reset;

	Vector3	m_vtScale ;
	float	m_Scale_Default_X ;

	// Use this for initialization
	void Start ()
	{
		if( m_objBomb != null )
		{
			m_csBomb	= m_objBomb.GetComponent<csBomb>() ;
		}
			m_Point_Cur		= m_Point_Dest	= m_Point_Gap	= m_Point_Remain	= 0 ;

			Set_ResetWaiting( false ) ;

		m_vtScale			= transform.localScale ;
		m_Scale_Default_X	= m_vtScale.x ;

		m_vtScale.x			= 0 ;	// 0에서부터 시작합니다 :)
		transform.localScale= m_vtScale ;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float	fTime	= Time.deltaTime ;

		if ( m_bIsResetWaiting == true )
		{
			m_Time_Reset	+= fTime ;
			if ( m_Time_Reset >= DELAY_BOMB_RESET )
			{
				m_Point_Dest	= 0 ;
				Set_ResetWaiting( false ) ;
			}
		}

		if ( m_Point_Cur < m_Point_Dest )
		{
			// Multiplying by 2 fills any gap in about 0.5 s. For example, a gap of 100 advances
			// 200 per second.
			m_Point_Cur	+= m_Point_Gap * fTime * 2 ;
			if ( m_Point_Cur >= m_Point_Dest )
			{
				m_Point_Cur	= m_Point_Dest;
				m_Point_Gap	= 0 ;

				m_csBomb.Init_Scale() ;

				// A full gauge starts the reset wait, and Set_ResetWaiting hides the bomb at once.
				if ( m_Point_Cur >= csBalance.MAX_BOMB_GAGE_POINT )
				{
					Set_ResetWaiting( true ) ;	// BOMB 넣어주세요 :) 
				}	
			}
            else {
				//	- 즉, +1 로 고정되어 있고, +0.2는 중간만큼 갔을때 나오는 녀석인데 이건 시각적이니까 LINEAR 하지 않아도 됨 
                float   fFixed_MaxPoint  =  m_Point_Dest - m_Point_Cur ;
                float   fFixed_MidPoint  =  m_Point_Gap * 0.5f ;
                // Triangle curve over the fill: remaining 100 of a gap of 100 gives 0, remaining
                // 50 gives 50 (the peak), and remaining 25 gives 25. Divided by the midpoint, this
                // makes the scale 1 + MAX_ADD_SCALE_CHARGE at the halfway mark.
                float   fFixed_Point     =  fFixed_MidPoint - Mathf.Abs( fFixed_MidPoint - fFixed_MaxPoint ) ;

                float   fScale           =  1f  +  (csBomb.MAX_ADD_SCALE_CHARGE * fFixed_Point / fFixed_MidPoint ) ;
                
                Vector3 vtScale = Vector3.one ;
                    vtScale.x = fScale ;
                    vtScale.y = fScale ;
                vtScale.z = 1;
                m_csBomb.Set_Scale( vtScale ) ;
			}
        }
        else if ( m_Point_Cur > m_Point_Dest )
        {
			// Drains six full gauges per second. Stopping below 1 instead of at 0 avoids
			// overshooting into negatives.
			m_Point_Cur -= csBalance.MAX_BOMB_GAGE_POINT * fTime * 6 ;
            if ( m_Point_Cur < 1 )
            {
                m_csBomb.Reload() ;
                m_Point_Cur	= 0 ;
                
                // Remain is cleared before Add_Point because Add_Point may write overflow back
                // into it. With Cur and Dest both 0, the else branch of Add_Point takes the
                // points.
                float	fRemain	= m_Point_Remain ;
                m_Point_Remain	= 0 ;

                Add_Point( fRemain ) ;
            }
        }

		// Bar width is proportional to current points, clamped between 0 and the width captured in
		// Start.
		float	fScale_X	= Mathf.Min( m_Scale_Default_X , Mathf.Max( 0 , m_Scale_Default_X  * m_Point_Cur / csBalance.MAX_BOMB_GAGE_POINT ) )  ;
		m_vtScale.x	= fScale_X ;
		transform.localScale	= m_vtScale ;
    }

		/**
		 * - 터뜨린 블록의 숫자만큼 폭탄 충전기의 Point를 추가합니다
		 *   3개를 넘는 블록부터는 누적된 Point에 비례한 보너스가 붙습니다.
		 * 
		 * @param _nNumBlock
		 * @param _bIsAdditional
		 * @return
		 */
		public static float Calc_Point(int _nNumBlock, bool _bIsAdditional = true){

			float	fPoint = 0 ;
            // The first three blocks give a flat score. Each further block adds SCORE_BLOCK plus
            // BOMB_GAGE_POINT_BONUS times the running total. With SCORE_BLOCK 10, bonus 0.1 and 5
            // blocks: 30, then 43, then 57.3.
            if ( _bIsAdditional && _nNumBlock > 3 )
            {
                fPoint      = 3 * csBalance.SCORE_BLOCK ;
                _nNumBlock -= 3 ;
                if ( _nNumBlock > 0 )
                {
                    int i=0 ;
                    do
                    {
                        fPoint += csBalance.SCORE_BLOCK  + fPoint * csBalance.BOMB_GAGE_POINT_BONUS ;
                        ++i ;
                    } while ( i < _nNumBlock ) ;
                }
            }
			else
			{
				fPoint  = _nNumBlock * csBalance.SCORE_BLOCK ;
			}
			// The computed points are applied to the gauge as well as returned.
			Add_Point( fPoint ) ;

			return fPoint;
		}
		
	/**
	 *
	 * @param _fPoint
	 */
	public static void Add_Point( float _fPoint){

		// While the bar is draining, new points wait in Remain and are replayed when the drain
		// reaches zero.
		if ( m_Point_Cur > m_Point_Dest ) {
			m_Point_Remain += _fPoint ;
		}
		else {
			m_Point_Dest += _fPoint ;

			// Destination is capped at the maximum, and the excess is kept in Remain for the next
			// fill.
			if ( m_Point_Dest >= csBalance.MAX_BOMB_GAGE_POINT ){
				m_Point_Remain += m_Point_Dest - csBalance.MAX_BOMB_GAGE_POINT ;
				m_Point_Dest = csBalance.MAX_BOMB_GAGE_POINT ;
			}

			 // The gap is recomputed on every add, so the next fill again takes about 0.5 s.
			 m_Point_Gap = m_Point_Dest - m_Point_Cur ;
		}
	}

	void Set_ResetWaiting( bool _bIsResetWaiting )
	{
		m_bIsResetWaiting	= _bIsResetWaiting ;
		// The timer restarts whether the wait is entered or cleared.
		m_Time_Reset		= 0 ;

		if ( m_bIsResetWaiting )
		{
			m_csBomb.Set_State( csBomb.State.STATE_HIDE ) ;
		}
	}
}
