/*
 * Runs a timed fever effect. Show makes the object visible, spawns the sign prefab, starts
 * flashing and fever audio, and resets the timer. Update calls Hide once elapsed time reaches the
 * destination time or play leaves GAME_PLAY. The enable flag and destination time are static, so
 * Set_DestTime can lengthen the current run from anywhere.
 */
using UnityEngine;

public class csFeverEft : MonoBehaviour
{ 
    public GameObject m_pfSign;


    private csFlash m_Flash;


    // 활성화 여부
    public static bool m_bIsEnable;


    [HideInInspector]
    public float TIME_DEFAULT;
    private static float m_fDest_Time;
    private float m_fFlow_Time;



    void Start()
    {
        // 광선 연출 - 색상 점멸 스크립트
        m_Flash = GetComponentInChildren<csFlash>();

        m_fDest_Time = TIME_DEFAULT = 5;

        // Hide also switches to the game BGM, so that music starts with the scene.
        Hide();
    }
	
    void Update()
    {
        if(m_bIsEnable)
        {
            m_fFlow_Time += Time.deltaTime;

            if 
                (
                (m_fFlow_Time >= m_fDest_Time) ||
                (csGameMng.m_GameState != csGameMng.GameState.GAME_PLAY)
                )
                Hide();
        }
    }

    // 뒤집기: 전체 연출
    public void Hide()
    {
        m_bIsEnable = false;

        m_Flash.Init(false);

        transform.localScale = Vector3.zero;

        // BGM
        if (csGameMng.m_csAppMng != null)
        {
            csGameMng.m_csAppMng.Play_Sound(csSoundMng.List.SND_BGM_GAME, true);
        }
    }

    // 펼치기: 전체 연출
    public bool Show()
    {
        if(csGameMng.m_GameState == csGameMng.GameState.GAME_PLAY)
        {
            m_bIsEnable = true;

            transform.localScale = Vector3.one;

            Instantiate(m_pfSign, new Vector3(5.6f, 0.5f, -1.1f), Quaternion.identity);

            m_Flash.Init(true);

            m_fFlow_Time = 0;
            // Each Show resets the duration, discarding time added during an earlier run.
            m_fDest_Time = TIME_DEFAULT;


            // BGM, 보컬
            if (csGameMng.m_csAppMng != null)
            {
                csGameMng.m_csAppMng.Play_Sound(csSoundMng.List.SND_BGM_FEVER, true);
                csGameMng.m_csAppMng.Play_Sound(csSoundMng.List.SND_VOICE_FEVER, false);
            }


            return true;
        }

        // Outside GAME_PLAY nothing changes, and false reports that the effect did not start.
        return false;
    }


    //=============================================================================
    // 쿼리: 지속 시간 추가
    //=============================================================================
    public static void Set_DestTime(float _fAddTime)
    {
        // For example, a destination of 5 plus 2 gives 7 seconds; this works whether or not the
        // effect is enabled.
        m_fDest_Time += _fAddTime;
    }
}
