/*
 * Declining the continue item either finishes the round locally or ends it through the server,
 * depending on the board.
 */
using UnityEngine;

public class csBtn_No_Item_Continue : MonoBehaviour
{
	void OnClick()
	{
        if ( this.enabled  &&  csAppMng.m_bIsLoading == false )
        {
            // If any same-kind, king-bomb, bomb or gold blocks remain, the game goes to
            // GAME_FINISH instead of ending right away.
            if (  csBlockMng.m_Inst.m_BLOCK_NumSameBlock > 0  ||
                    csBlockMng.m_Inst.m_BLOCK_NumKingBomb > 0  ||
                    csBlockMng.m_Inst.m_BLOCK_NumBomb > 0  ||
                    csBlockMng.m_Inst.m_BLOCK_NumGold > 0 ) {

                csGameMng.m_Inst.Set_GameState( csGameMng.GameState.GAME_FINISH ) ;
            }
            else {
                csGameMng.m_Inst.NetReq_EndGame() ;
            }
        }
    }
}
