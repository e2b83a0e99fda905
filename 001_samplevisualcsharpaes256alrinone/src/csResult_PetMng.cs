/*
 * Gives each result pet a distinct random kind at start and later animates the pets for the result
 * screen.
 */
using UnityEngine;

public class csResult_PetMng : MonoBehaviour 
{
	public GameObject[]		m_objResultPet	= new GameObject[ csBalance.MAX_KIND_PET ] ;

	csResult_Pet[]			m_csAryResult_Pet	= new csResult_Pet[ csBalance.MAX_KIND_PET ] ;

	// Use this for initialization
	void Start()
	{
		int[]	nAryRandomedIdx	= new int[ csBalance.MAX_KIND_PET ] ;
		int[]	nAry			= new int[ csBalance.MAX_KIND_PET ] ;
		int		nNumRemain		= csBalance.MAX_KIND_PET ;
		int		nRandIdx ;

		for( int i=0 ; i < csBalance.MAX_KIND_PET ; ++i )
		{
			m_csAryResult_Pet[ i ]	= m_objResultPet[ i ].GetComponent<csResult_Pet>() ;

			nAry[ i ]	= i ;
			nAryRandomedIdx[ i ]	= -1 ;
		}

		// Draws without replacement: it picks from the first nNumRemain entries, then shifts later
		// entries left over the pick. For example, [0,1,2] drawing index 1 selects kind 1 and
		// leaves [0,2].
		for( int i=0 ; i < csBalance.MAX_KIND_PET ; ++i )
		{
			nRandIdx	= Random.Range( 0 , nNumRemain ) ;
			nAryRandomedIdx[ i ]	= nAry[ nRandIdx ] ;

			m_csAryResult_Pet[ i ].Select( nAryRandomedIdx[ i ] ) ;

			for( int n=nRandIdx ; n+1 < nNumRemain ; ++n )
			{
				nAry[ n ]	= nAry[ n+1 ] ;
			}
			--nNumRemain ;
		}
	}
	
	public void Start_Ani( bool _bIsNewBestScore )
	{
		// The fixed index 4 needs at least five pets. Pets 0 to 3 jump only on a new best score,
		// while pet 4 always rocks.
		int		nMaxIdx	= 4 ;		// 마지막 펫이 가운데오게 캐릭터 5마리를 배치했습니다 :)
        if ( _bIsNewBestScore == true )
        {
            for( int i=0 ; i < nMaxIdx ; ++i )
            {
	            m_csAryResult_Pet[ i ].Start_Ani_Jump() ;
            }
        }
        m_csAryResult_Pet[ nMaxIdx ].Start_Ani_RolyPoly() ;
    }

}
