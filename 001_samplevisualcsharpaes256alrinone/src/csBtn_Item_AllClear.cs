/*
 * Buys the all-clear item through a server request. On success, it deducts the price from popcorn
 * (floored at 0), plays the king-bomb sound and switches the game to the all-clear boom state.
 */
using UnityEngine;

public class csBtn_Item_AllClear : MonoBehaviour
{
    void OnClick()
	{
        // Ignored while the app is paused or loading, or while a popup or the shop is open.
        if ( this.enabled  &&  csAppMng.m_bIsPauseApp == false  &&  csAppMng.m_bIsLoading == false  &&  csPopupMng.m_bIsShow == false  &&  csShopMng.m_bIsOpen == false )
        {
            string sURL = csNetMng.m_strServerURL + "/Game/BuyFinishItem" ;
            
            WWWForm		form = new WWWForm( ) ;
                form.AddField( "itemCode"		, 10006 );
                
            csAppMng.m_csNetMng.Connect( sURL , form , OnCompleted_BuyItem_AllClear , null , "Connecting..." , string.Empty , false ) ;
        }
    }

    /// <summary>
    /// The response node is not read; only the fact of completion drives the local changes.
    /// </summary>
    void OnCompleted_BuyItem_AllClear( SimpleJSON.JSONNode root )
    {
        csDoc.m_nPopcorn -= csBalance.ITEM_PRICE_ALLCLEAR ;
        if ( csDoc.m_nPopcorn < 0 )
            csDoc.m_nPopcorn	= 0 ;
        csAppMng.m_Inst.Play_Sound(csSoundMng.List.SND_EFT_KING_BOMB, false);
        csGameMng.m_Inst.m_bIsAllClear = true;
        csGameMng.m_Inst.Set_GameState(csGameMng.GameState.GAME_BOOM_ALLCLEAR);
    }
}
