/*
 * Plays and stops game sounds over 34 audio channels, mapping each sound id to a fixed channel.
 * Background music uses channel 0, ids 3 to 8 share channel 1, and every id above 8 gets its own
 * channel. Play and Stop use the same mapping, so stopping a sound reaches the channel Play chose.
 * Awake must run first to cache the AudioSources.
 */
using UnityEngine;

public class csSoundMng : MonoBehaviour 
{
    public enum List
    {
        SND_BGM_MENU  = 0,      // Main, Setting, Course, Community, Gacha, Shop
		SND_BGM_GAME  = 1,      // Game
        SND_BGM_FEVER = 2,      // Game
                
		SND_VOICE_READY  = 3,  // Game
		SND_VOICE_GO  = 4,      // Game
		SND_VOICE_TIMEOVER  = 5, // Game
		SND_VOICE_BONUS_TIME = 6, // Game
		SND_VOICE_GACHA_START = 7, // Gacha
		SND_VOICE_NEW_RECORD = 8, // GameOver
		
        SND_EFT_BUTTON  = 9,  // 상시
		SND_EFT_CONGLATURATION  = 10, // Game  -> leve up <-> pet
		SND_VOICE_WOW  = 11, // Game
		SND_VOICE_ASSA = 12, // Game
		SND_EFT_COUNTING = 13, // 보상받기
        
        SND_EFT_BLOCK_NOISE = 14, // Game
        SND_VOICE_FEVER = 15, // Game
  
        SND_VOICE_COMBO_4 = 16, // Game
        SND_VOICE_COMBO_3 = 17, // Game
        SND_VOICE_COMBO_2 = 18, // Game
        SND_VOICE_COMBO_1 = 19, // Game
  
        SND_VOICE_PET_0  = 20,  // Game
        SND_VOICE_PET_1  = 21,  // Game
        SND_VOICE_PET_2  = 22,  // Game
        SND_VOICE_PET_3  = 23,  // Game
        SND_VOICE_PET_4  = 24,  // Game
  
        SND_EFT_KING_BOMB = 25,  // Game
        SND_EFT_BOMB = 26,      // Game
        SND_EFT_BLACKHALL = 27, // Game
        SND_EFT_BLOCK_BOOM = 28, // Game

        SND_EFT_BLOCK_TOUCH_8 = 29, // Game
        SND_EFT_BLOCK_TOUCH_7 = 30, // Game
        SND_EFT_BLOCK_TOUCH_6 = 31, // Game
        SND_EFT_BLOCK_TOUCH_5 = 32, // Game
        SND_EFT_BLOCK_TOUCH_4 = 33, // Game
        SND_EFT_BLOCK_TOUCH_3 = 34, // Game
        SND_EFT_BLOCK_TOUCH_2 = 35, // Game
        SND_EFT_BLOCK_TOUCH_1 = 36, // Game

        SND_EFT_CLOCK = 37,      // Game
        SND_EFT_COIN  = 38, // 골드 꼭지 EFFECT.

        SND_VOICE_TITLE = 39, // Game
		SND_VOICE_WAHHH = 40, // Game
        MAX_SND  = 41, 
    }
	
    const int MAX_BGM = 3;
	public const int MAX_SND_BLOCK_TOUCH = 8; // Block Touch Sound Max count.
	
    const int MAX_CHANNEL = 34;

    public AudioClip[] m_AryAudioClip = new AudioClip[(int)List.MAX_SND];
    public GameObject[] m_objAryChannel = new GameObject[MAX_CHANNEL];    

	//[0] bgm, [1]~[33] snd
    AudioSource[] m_AryAudio = new AudioSource[MAX_CHANNEL];

	/// <summary>
	/// Requires m_objAryChannel to hold 34 objects, each with an audio source; the cached sources
	/// are what Play and Stop index.
	/// </summary>
	void Awake () 
    {
        for (int i = 0; i < MAX_CHANNEL; i++)
        {
            m_AryAudio[i] = m_objAryChannel[i].audio;
        }

		int nInitIdx = (int)List.SND_EFT_BUTTON;
        // Channels 2 to 33 get the button clip up front, and Play replaces the clip on whichever
        // channel it uses.
        for (int i = 2; i < MAX_CHANNEL; i++)
        {
            m_AryAudio[i].clip = m_AryAudioClip[nInitIdx];
        }
	}

	public void StopBGM()
	{
		m_AryAudio[0].Stop();
	}
	
	public void StopEFT()
	{
		// Filters by reference, keeping every source other than channel 0's, so effects stop while
		// music keeps playing.
		AudioSource[] nArySource = System.Array.FindAll(m_AryAudio, source => source != m_AryAudio[0]);	// [1]~[33] 효과음 채널

        foreach (AudioSource source in nArySource)
        {
            source.Stop();
        }
	}
	
	public void Stop(List _IdxSnd)
	{	
        int nIdxSnd = (int)_IdxSnd;
        // Ids 3 to 8 fall through to channel 1, so stopping any of them stops whichever of them is
        // currently on that shared channel.
        int nIdxChannel = 1;

		// 배경음
        if (nIdxSnd < (int)List.SND_VOICE_READY)
        {
            nIdxChannel = 0;
        }
		else if(nIdxSnd > MAX_SND_BLOCK_TOUCH) 
		{
			// Same mapping as Play, id minus 7. For example, SND_EFT_BUTTON 9 goes to channel 2
			// and SND_VOICE_WAHHH 40 to channel 33, the last one.
			nIdxChannel = nIdxSnd - MAX_SND_BLOCK_TOUCH + 1; // 0 index 대비 -1
		}

		m_AryAudio[nIdxChannel].Stop();
	}
	
	public void Play(List _IdxSnd, bool _bIsLoop = false)
	{
        int nIdxSnd = (int)_IdxSnd;

        // A sound with no assigned clip is silently skipped.
        if (m_AryAudioClip[nIdxSnd] == null) return;

        if (nIdxSnd < (int)List.SND_VOICE_READY)
        {
            // When music is switched off the request is dropped, not queued, so turning it back on
            // does not resume the track.
            if (csAppMng.m_nArySetting[(int)csAppMng.Setting.BGM] != (int)csOption.TOGGLE.OFF)
            {
                m_AryAudio[0].Stop();
                m_AryAudio[0].clip = m_AryAudioClip[nIdxSnd];
                m_AryAudio[0].loop = _bIsLoop;
                m_AryAudio[0].Play();
            }
        }
        else
        {
            if (csAppMng.m_nArySetting[(int)csAppMng.Setting.EFT] != (int)csOption.TOGGLE.OFF)
            {
                int nIdxChannel = 1;
                // Block Noise는 채널 겹치지 않게
                if (nIdxSnd > MAX_SND_BLOCK_TOUCH) 
                {
                    nIdxChannel = nIdxSnd - MAX_SND_BLOCK_TOUCH + 1; // 0 index 대비 -1
                }

                // Stopping before swapping the clip makes a new sound cut off the previous one on
                // the same channel. A looping sound keeps repeating until Stop or StopEFT.
                m_AryAudio[nIdxChannel].Stop();
                m_AryAudio[nIdxChannel].clip = m_AryAudioClip[nIdxSnd];
                m_AryAudio[nIdxChannel].loop = _bIsLoop;
                m_AryAudio[nIdxChannel].Play();
            }            
        }        
	}
}
