/*
 * Closes the pause menu through the scene's csGameMng when nothing else (app pause, loading,
 * popup, shop) is blocking input.
 */
using UnityEngine;

public class csBtn_Resume : MonoBehaviour
{
    private csGameMng   m_csGameMng ;

	void Start()
	{
        m_csGameMng  = GameObject.FindWithTag( "GameMng" ).GetComponent<csGameMng>() ;		
    }

	void OnClick()
	{
        if ( this.enabled  &&
                csAppMng.m_bIsPauseApp == false  &&
                csAppMng.m_bIsLoading == false  &&
                csPopupMng.m_bIsShow == false  &&
                csShopMng.m_bIsOpen == false ) {

            m_csGameMng.Set_PauseMenu( false ) ;
        }
    }
}
