/*
 * Opens the pause menu through the scene's csGameMng, unless the game is already paused, on the
 * score screen, loading, or covered by a popup or the shop.
 */
using UnityEngine;

public class csBtn_Pause : MonoBehaviour
{
    private csGameMng   m_csGameMng ;

	void Start()
	{
        // Requires an object tagged "GameMng" that carries csGameMng; otherwise Start throws.
        m_csGameMng  = GameObject.FindWithTag( "GameMng" ).GetComponent<csGameMng>() ;		
	}

	void OnClick()
	{
        if( this.enabled  &&
            csGameMng.m_bIsPause == false &&
            csGameMng.m_GameState != csGameMng.GameState.GAME_SCORE  &&
            csAppMng.m_bIsPauseApp == false &&
            csAppMng.m_bIsLoading == false  &&
            csPopupMng.m_bIsShow == false  &&
            csShopMng.m_bIsOpen == false )
        {
            m_csGameMng.Set_PauseMenu( true ) ;
        }
    }
}
