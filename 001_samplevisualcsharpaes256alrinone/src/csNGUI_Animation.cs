/*
 * Plays a flipbook over a set of objects: every frame object is scaled to zero except the current
 * one, which gets back its saved scale. Play sets the start frame, the wrap mode and the rate, and
 * Update then steps to another frame every 1/rate seconds. Loop mode wraps to frame 0, once mode
 * stops on the last frame, ping-pong bounces between the ends, and random mode picks any frame
 * other than the current one. The optional callback fires at the end of a once run or of each
 * ping-pong cycle.
 */
using UnityEngine;

public class csNGUI_Animation : MonoBehaviour {
	public enum AniWrapMode { ANIWRAP_MODE_FIX, ANIWRAP_MODE_ONCE, ANIWRAP_MODE_LOOP, ANIWRAP_MODE_PINGPONG, ANIWRAP_MODE_RANDOM, };
	public delegate void AniCompleteCB ();

	public AniWrapMode	m_AniWrapMode;
	public float		m_FrmRate				= 8;
	public GameObject[]	m_ArySprite				= new GameObject[1];

	private float		m_fAniFrm_Delay			= 0;

	private float		m_fAniFrm_Time			= 0;
	private int			m_nMaxFrm				= 0;
	public int			m_nCurFrm				= 0;
	private int			m_nDirFrm				= 0;
	private int[]		m_nAryRnd				= null;

	private Vector3[]	m_vtArySprDefaultScale	= null;

	private bool		m_bIsPlaying			= false;

	public AniCompleteCB m_pAniCompleteCB		= null;

	void Start () {
		// A negative rate becomes 1. A rate of 0 is kept, and since Play sets the delay only for
		// rates above 0, the delay stays 0 and the frame changes on every Update.
		if ( m_FrmRate < 0 ) {
			m_FrmRate		= 1;
		}

		m_nMaxFrm			= m_ArySprite.Length;
		m_nDirFrm			= 1;
		// A buffer for the frames other than the current one, used in random mode; for example,
		// with 4 frames and current frame 2 it holds {0,1,3}.
		m_nAryRnd			= new int[m_nMaxFrm - 1];
		m_vtArySprDefaultScale	= new Vector3[m_nMaxFrm];
		for ( int i = 0; i < m_nMaxFrm; ++i ) {
			// The scales are saved because frames are hidden by scaling them to zero.
			m_vtArySprDefaultScale[i]	= m_ArySprite[i].transform.localScale;
		}
		m_pAniCompleteCB	= null;

		EnableFrm ( -1 );
		Play ( m_nCurFrm, m_AniWrapMode, m_FrmRate );
	}

	void Update () {
		if ( m_bIsPlaying ) {
			m_fAniFrm_Time		+= Time.deltaTime;

			if ( m_fAniFrm_Time >= m_fAniFrm_Delay ) {
				if ( m_bIsPlaying ) {
					if ( m_AniWrapMode == AniWrapMode.ANIWRAP_MODE_RANDOM ) {
						int			nIdx	= 0;

						for ( int i = 0; i < m_nMaxFrm; ++i ) {
							if ( i != m_nCurFrm ) {
								m_nAryRnd[nIdx]	= i;
								++nIdx;
							}
						}

						SetFrm ( m_nAryRnd.Length > 0 ? m_nAryRnd[Random.Range ( 0, m_nAryRnd.Length )] : m_nCurFrm );
					} else {
						SetFrm ( m_nCurFrm + m_nDirFrm );
					}
				}

				switch ( m_AniWrapMode ) {
					case AniWrapMode.ANIWRAP_MODE_ONCE :
						// Stops after a step lands on the last frame; with 4 frames, it stops at
						// index 3.
						if ( ( m_nCurFrm + 2 ) > m_nMaxFrm ) {
							Stop();
							OnCompleteAni();
						}
						break;

					case AniWrapMode.ANIWRAP_MODE_PINGPONG :
						// Reverses direction at either end. The callback fires only on reaching
						// frame 0 while moving backward, which is once per full cycle.
						if ( m_nCurFrm < 1 || ( m_nCurFrm + 2 ) > m_nMaxFrm ) {
							if ( m_nDirFrm == -1 ) {
								OnCompleteAni();
							}
							m_nDirFrm	*= -1;
						}
						break;
				}
			}
		}
	}

	private void OnCompleteAni () {
		if ( m_pAniCompleteCB != null ) {
			m_pAniCompleteCB();
		}
	}

	private void EnableFrm ( int _nIdxFrm = -1 ) {
		for ( int i = 0; i < m_nMaxFrm; ++i ) {
			m_ArySprite[i].transform.localScale		= i == _nIdxFrm ? m_vtArySprDefaultScale[i] : Vector3.zero;
		}
	}

	private void SetFrm ( int _nIdxFrm ) {
		// An out-of-range index becomes 0, and this is how loop mode restarts: with 4 frames,
		// 3+1=4 becomes 0.
		if ( _nIdxFrm < 0 || ( _nIdxFrm + 1 ) > m_nMaxFrm ) {
			_nIdxFrm	= 0;
		}
		m_nCurFrm			= _nIdxFrm;
		EnableFrm ( m_nCurFrm );

		m_fAniFrm_Time		= 0;
	}

	public void Play ( int _nIdxFrm, AniWrapMode _AniWrapMode, float _fFrmRate = 0, AniCompleteCB _pAniCompleteCB = null ) {
		Show();

		m_pAniCompleteCB	= _pAniCompleteCB;

		SetFrm ( _nIdxFrm );
		m_AniWrapMode	= _AniWrapMode;
		m_nDirFrm		= 1;
		// Fix mode shows the frame but never advances it.
		m_bIsPlaying	= m_AniWrapMode != AniWrapMode.ANIWRAP_MODE_FIX ? true : false;

		if ( m_bIsPlaying && _fFrmRate > 0 ) {
			m_FrmRate			= _fFrmRate;
			m_fAniFrm_Delay		= 1 / m_FrmRate;
		}
	}

	public void Stop () {
		m_bIsPlaying	= false;
	}

	public void Show () {
		EnableFrm ( m_nCurFrm );
	}

	public void Hide () {
		Stop();
		EnableFrm ( -1 );
	}

	public void Delete () {
		Destroy ( gameObject );
	}
}
