/*
 * Moves the trail object to the mouse pointer while the left button is held, keeping it at a fixed
 * world depth, and does nothing while the game is paused.
 */
using UnityEngine;

public class csTiuchTrail : MonoBehaviour
{

    public float TRAIL_DEST_Z=-0.9f;

    public GameObject m_objTrail;

    private bool m_bIsLClicked;

    private float m_fTrail_Dist_Z;

	// Use this for initialization
    void Start()
    {
        m_bIsLClicked = false;

        // ScreenToWorldPoint takes depth as distance from the camera; with the camera at z -10
        // this gives 9.1, so the trail lands at world z -0.9. It is computed once, at start.
        m_fTrail_Dist_Z = TRAIL_DEST_Z - Camera.mainCamera.transform.position.z;
    }
	
	// Update is called once per frame
    void Update()
    {

        if ( csGameMng.m_bIsPause == true )
        {
            return;
        }

        if ( Input.GetMouseButtonDown(0) == true )
        {
            m_bIsLClicked = true;
        }
        else if ( Input.GetMouseButtonUp(0) == true )
        {
            m_bIsLClicked = false;
        }

        if ( m_bIsLClicked == true )
        {
            m_objTrail.transform.position = Camera.mainCamera.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, m_fTrail_Dist_Z ) );
        }
    }
}
