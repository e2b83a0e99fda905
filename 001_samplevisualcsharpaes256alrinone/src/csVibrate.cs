/*
 * Shakes an object for a set number of steps, either by tilting it back and forth about z or by
 * jittering x/y around its saved position. It also zooms an attached orthographic camera in while
 * shaking. Start_Vibrate begins a run and applies the first step, Update applies one step per
 * delay, and Reset restores pose and camera size. Motion happens only when m_bIsVibEft is set.
 */
using UnityEngine;

public class csVibrate : MonoBehaviour
{
    const float VALUE_ZOOM=0.97f;

    Camera m_Camera;

    Vector3 m_vtDftPos;

    bool m_bIsCamera;

    float m_fCameraSize;

    bool m_bIsVibrate;

    float m_fDelay;
    float m_fTime;

    int m_nMaxFrm;
    int m_nFrm;

    bool m_bIsVibrate_Rot;

    float m_fParam;

    int m_nReverseValue;

    public bool m_bIsVibEft;

	// Use this for initialization
    void Start()
    {
        m_Camera = GetComponent<Camera>();

        if ( m_bIsVibEft == true )
        {
            m_vtDftPos = transform.position;
        }

        m_bIsCamera = ( m_Camera != null );
        if ( m_bIsCamera == true )
        {
            m_fCameraSize = m_Camera.orthographicSize;
        }

        // Random start parity varies the first tilt direction between objects; Start_Vibrate flips
        // it each run.
        m_nReverseValue = Random.Range(0, 2);
        Reset();
	}
	
	// Update is called once per frame
    void Update()
    {
        if ( m_bIsVibrate == true )
        {
            m_fTime += Time.deltaTime;

            // For example, with _nMaxFrm 4 and delay 0.05, Start_Vibrate applies step 1 and Update
            // applies steps 2-4 at 0.05, 0.10 and 0.15. At 0.20 it resets.
            if ( m_fTime >= m_fDelay )
            {
                m_fTime = 0.0f;

                if ( m_nFrm < m_nMaxFrm )
                {
                    Vibrate();
                }
                else
                {
                    Reset();
                }
            }
        }
	}


    void Reset()
    {
        m_bIsVibrate = false;

        m_fTime = 0.0f;

        m_nFrm = 0;

        if ( m_bIsVibEft == true )
        {
            transform.position = m_vtDftPos;
            transform.eulerAngles = Vector3.zero;
        }

        if ( m_bIsCamera == true )
        {
            m_Camera.orthographicSize = m_fCameraSize;
        }
    }

    public void Start_Vibrate( int _nMaxFrm, float _fDelay, float _fParam, bool _bIsVibrate_Rot=true )
    {
        m_bIsVibrate = true;

        m_fDelay = _fDelay;
        m_fTime = 0.0f;

        m_nMaxFrm = _nMaxFrm;
        m_nFrm = 0;

        m_bIsVibrate_Rot = _bIsVibrate_Rot;

        m_fParam = _fParam;

        m_nReverseValue = (++m_nReverseValue)%2;

        Vibrate();
        
        if ( m_bIsCamera == true )
        {
            // Zoom to 97% of the saved size; only Reset restores it.
            m_Camera.orthographicSize = m_fCameraSize * VALUE_ZOOM;
        }
    }

    void Vibrate()
    {
        if ( m_bIsVibEft == true )
        {
            if ( m_bIsVibrate_Rot == true )
            {
                Vector3 vtDir = Vector3.forward;
                // Direction alternates each step, and the parity match picks which steps tilt
                // back, so the angle swings between +m_fParam and -m_fParam degrees.
                if ( m_nFrm % 2 ==  m_nReverseValue )
                {
                    vtDir = Vector3.back;
                }

                transform.eulerAngles = vtDir*m_fParam;
            }
            else
            {
                transform.position = new Vector3(m_vtDftPos.x + Random.Range(-m_fParam, m_fParam), m_vtDftPos.y + Random.Range(-m_fParam, m_fParam), m_vtDftPos.z);
            }
        }

        ++m_nFrm;
    }
}
