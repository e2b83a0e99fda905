/*
 * Waits m_Delay seconds after Start, then plays one sound through the app manager, looping if set,
 * and stops counting. The manager is found by the "AppMng" tag.
 */
using UnityEngine;

public class csSoundDelay : MonoBehaviour 
{
    csAppMng m_csAppMng;
    public csSoundMng.List m_SoundIndex;
    public bool m_bIsLoop;
    public float m_Delay;

    float m_fTime;
    bool m_bIsNonePlay;

	void Start () 
    {
        m_csAppMng = GameObject.FindWithTag("AppMng").GetComponent<csAppMng>();
        m_fTime = 0.0f;
        m_bIsNonePlay = true;
	}
	
	void Update () 
    {
        if (m_bIsNonePlay)
        {
            m_fTime += Time.deltaTime;
            if (m_fTime >= m_Delay)
            {
                m_csAppMng.Play_Sound(m_SoundIndex, m_bIsLoop);
                m_fTime = 0.0f;
                // Clearing the flag means the sound plays only once for this component.
                m_bIsNonePlay = false;
            }
        }
	}
}
