/*
 * Fades a tk2dSprite in and out in a loop while m_bIsEnable is set, with Update moving through the
 * states SHOW, HIDING and HIDE. SetState resets the timer and target alpha for each state.
 * SetSpriteAlpha scales the color cached in Start, so calling Init before Start changes no color.
 */
using UnityEngine;

public class csFlash : MonoBehaviour {
    /// <summary>
    /// Zero, so SHOW hands over to HIDING on the first enabled frame, and the HIDE timer also
    /// starts at zero.
    /// </summary>
    private const float MAX_TIME_SHOW = 0.0f;
    private const float MAX_TIME_HIDING = 0.5f;
    private const float MAX_TIME_HIDE = 0.25f;

    // Sprite
    private tk2dSprite m_Sprite;

    [HideInInspector]
    public bool m_bIsEnable;     // 동작 판단.

    // 상태 판단.
    public enum State {
        SHOW, HIDING, HIDE, 
    }
    private State m_State;

    //
    private float m_fCur_Time;

    // 투명도를 조절하기 전의 색상
    private Color m_ColorDefault;

    // 
    private float m_fCur_Alpha;

	// Use this for initialization
	void Start () {
        m_Sprite = GetComponent<tk2dSprite>();
        // Cached before any fade, so alpha is always scaled from the sprite's own alpha and not
        // from an already faded one.
        m_ColorDefault = m_Sprite.color;
        Init();
	}

    /// <summary>
    /// Enable가 On 일때만 깜빡이도록 설계 되어 있습니다.
    /// If Enable is On, this script is active.
    /// </summary>
    void Update() {
        if (m_bIsEnable) {
            switch (m_State) {
                #region [ * 보여주는 중 * ]
                case State.SHOW:
                    m_fCur_Time = m_fCur_Time + Time.deltaTime;
                    if (m_fCur_Time >= MAX_TIME_SHOW) {
                        SetState(State.HIDING);
                    }
                    break;
                #endregion
                #region [ * 가려지는 중 * ]
                case State.HIDING:
                    // Counts down from MAX_TIME_HIDING. With 0.2 seconds left, alpha is 0.2 / 0.5
                    // = 0.4.
                    m_fCur_Time = m_fCur_Time - Time.deltaTime;
                    if (m_fCur_Time <= 0.0f) {
                        SetState(State.HIDE);
                        // 최종 완전히 사라지는 것을 보장합니다.
                        SetSpriteAlpha(m_fCur_Alpha);
                    } else {
                        // 가려지는 중은 알파값 변화.
                        m_fCur_Alpha = m_fCur_Time / MAX_TIME_HIDING;
                        SetSpriteAlpha(m_fCur_Alpha);
                    }
                    break;
                #endregion
                #region [ * 가려진 상태 보여주기까지 * ]
                case State.HIDE:
                    m_fCur_Time = m_fCur_Time + Time.deltaTime;
                    if (m_fCur_Time >= MAX_TIME_HIDE) {
                        SetState(State.SHOW);
                        // SetState(SHOW) has set alpha to 1, so the sprite snaps back to full
                        // opacity after 0.25 seconds hidden.
                        SetSpriteAlpha(m_fCur_Alpha);
                    }
                    break;
                #endregion
            }
        }
    }

    private void SetState(State _State) {
        m_State = _State;
        m_fCur_Time = m_State == State.HIDING ? MAX_TIME_HIDING : MAX_TIME_SHOW;
        m_fCur_Alpha = m_State == State.HIDE ? 0 : 1;
    }

    public void Init(bool _bIsEnable = false) {
        m_bIsEnable = _bIsEnable;        
        // Disabled starts in HIDE with alpha 0, so Init() leaves the sprite invisible. Enabled
        // starts fully visible.
        SetState(m_bIsEnable ? State.SHOW : State.HIDE);
        SetSpriteAlpha(m_fCur_Alpha);
    }

    private void SetSpriteAlpha(float _fAlpha) {
        if (m_Sprite != null) {
            Color mNewColor = m_ColorDefault;
            mNewColor.a *= _fAlpha;
            m_Sprite.color = mNewColor;
        }
    }
}
