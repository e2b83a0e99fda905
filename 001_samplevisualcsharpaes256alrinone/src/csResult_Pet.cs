/*
 * Shows one pet kind from a set of sprites and plays looping iTween animations on it.
 */
using UnityEngine;

public class csResult_Pet : MonoBehaviour 
{
	public GameObject[]		m_sprAryPet	= new GameObject[ csBalance.MAX_KIND_PET ] ;



	public void Select( int _nIdx )
	{
		for( int i=0 ; i < csBalance.MAX_KIND_PET ; ++i )
		{
			// Only the sprite at _nIdx stays active, and an index out of range leaves all of them
			// inactive.
			m_sprAryPet[ i ].active	= (i == _nIdx) ;
		}
	}

    public void Start_Ani_Jump()
    {
        // Rise and duration scale with the average x/y scale. For example, a scale of 1 gives a
        // 0.02 rise over 0.4 seconds.
        float   fScaleAvr = ( transform.localScale.x + transform.localScale.y ) * 0.5f ;
	    iTween.MoveBy( gameObject , iTween.Hash(	"y" , 0.02f  * fScaleAvr , "easeType", iTween.EaseType.easeInOutQuart , "time", 0.400F *fScaleAvr	, "loopType", iTween.LoopType.pingPong	) ) ;
    }
    public void Start_Ani_RolyPoly()
    {                            
	    iTween.RotateBy( gameObject , iTween.Hash(	"z" , 0.06f , "easeType", iTween.EaseType.easeInOutQuart , "time", 0.600F	, "loopType", iTween.LoopType.pingPong	) ) ;
    }
}
