/*
 * Activates exactly one pet object for a rank and sets its animation state.
 */
using UnityEngine;

public class csUIPet : MonoBehaviour
{

    public GameObject[] m_objAryPet = new GameObject[csCommon.MAX_PET_RANK];

    int m_nIdxActivedRankPet;


    public void Set_Rank( int _nRank )
    {
        // The zombie rank has no slot of its own: it shows the next rank's object playing the
        // zombie state instead of idle.
        bool bFreeAni = _nRank == csCommon.PET_RANK_ZOMBIE;

        if ( bFreeAni == true )
        {
            ++_nRank;
        }

        for ( int i = 0; i < csCommon.MAX_PET_RANK; ++i )
        {
            m_objAryPet[i].active = (i == _nRank);
        }

        m_objAryPet[_nRank].GetComponent<csCharAni>().Set_State( ( bFreeAni == true )? csCharAni.State.STATE_ZOMBIE: csCharAni.State.STATE_IDLE, true );

        m_nIdxActivedRankPet = _nRank;
    }

    public GameObject Get_Actived_Pet()
    {
        return m_objAryPet[m_nIdxActivedRankPet];
    }
}
