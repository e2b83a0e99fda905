/*
 * Turns accelerometer readings into a per-frame offset and stores it per scene in a static array.
 * The game scene is updated only when the gyroscope setting is on; the gacha shop scene is always
 * updated. Start reads the setting and zeroes the array, then FixedUpdate writes the slot named by
 * SCENE_IDX.
 */
using UnityEngine;

public class csShake : MonoBehaviour 
{
    public const int SCENE_IDX_GAME      = 0;    // 게임
    public const int SCENE_IDX_GACHASHOP = 1;    // 상점
    public const int MAX_SCENE_IDX       = 2;

    /// <summary>
    /// Shared by all instances; each instance writes only its own SCENE_IDX slot, which must be
    /// below MAX_SCENE_IDX.
    /// </summary>
    public static Vector3[] m_vtAryMove_World = new Vector3[MAX_SCENE_IDX];
    public bool      FORCE_DOWN        = false;    
    public int       SCENE_IDX;
    public static bool        m_bIsGameZyro;
    public float                   SPEED = 0.4f;
    public float               FORCE_X = 0.3f; // 위아래 힘
    public float               FORCE_Y = 1.0f; // 좌우 힘  


    void Start()
    {
        m_bIsGameZyro = csAppMng.m_nArySetting[(int)csOption.SETTING_ID.GYROSCOPE] == (int)csOption.TOGGLE.ON;
        for (int i = 0; i < MAX_SCENE_IDX; i++)
        {
            m_vtAryMove_World[i] = Vector3.zero;
        }
    }

    void FixedUpdate ()
    {
        // 자이로스코프 적용 or GachaShop
        if (m_bIsGameZyro || SCENE_IDX == SCENE_IDX_GACHASHOP)
        {
            Vector3 accel     = Input.acceleration;
            float   fDeltaTime = SPEED * Time.deltaTime;

            m_vtAryMove_World[SCENE_IDX] = Get_GyroScope(accel, fDeltaTime, FORCE_X, FORCE_Y);
        }       
    }

    Vector3 Get_GyroScope(Vector3 _vtAccel, float _fForce, float _fExForceX = 1, float _fExForceY = 1)
    {
        Vector3 vtMovedPos = Vector3.zero;

        vtMovedPos.x = _vtAccel.x * _fExForceX;        
        // Vertical tilt counts only when it is positive, unless FORCE_DOWN is set.
        if (_vtAccel.y > 0 || FORCE_DOWN)
        {
            vtMovedPos.y = _vtAccel.y * _fExForceY;
        }
        
        // Caps the length at 1. With accel (1, 1) and the default forces, the vector is (0.3, 1.0)
        // with sqrMagnitude 1.09, which becomes about (0.287, 0.958) before it is scaled by SPEED
        // times deltaTime.
        if (vtMovedPos.sqrMagnitude > 1)
        {
            vtMovedPos.Normalize();
        }

        vtMovedPos *= _fForce;
        
        return vtMovedPos;
    }
}
