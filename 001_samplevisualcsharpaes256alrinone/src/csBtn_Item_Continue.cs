/*
 * Buys the continue item through a server request. On success, it deducts the price from popcorn
 * (floored at 0), returns the game to play with extra time added to the time gauge, and plays
 * voice cues.
 */
using UnityEngine;

public class csBtn_Item_Continue : MonoBehaviour
{
    void OnClick()
	{
        // Same blocking conditions as the other item buttons, so no request starts during pause,
        // loading, a popup or the shop.
        if ( this.enabled  &&  csAppMng.m_bIsPauseApp == false  &&  csAppMng.m_bIsLoading == false  &&  csPopupMng.m_bIsShow == false  &&  csShopMng.m_bIsOpen == false )
        {
            string sURL = csNetMng.m_strServerURL + "/Game/BuyFinishItem" ;
            
            WWWForm		form = new WWWForm( ) ;
                form.AddField( "itemCode"		, 10005 );

            csAppMng.m_csNetMng.Connect( sURL , form , OnCompleted_BuyItem_Continue , null , "Connecting..." , string.Empty , false ) ;
        }
    }

    void OnCompleted_BuyItem_Continue( SimpleJSON.JSONNode root )
    {
        csDoc.m_nPopcorn -= csBalance.ITEM_PRICE_CONTINUE ;
        if ( csDoc.m_nPopcorn < 0 )
            csDoc.m_nPopcorn	= 0 ;

        // The continue flag is set before the state switch, so that code reading it during
        // Set_GameState sees it.
        csGameMng.m_Inst.m_bIsContinue = true;
        csAppMng.m_csSoundMng.Play(csSoundMng.List.SND_VOICE_WAHHH, false);
        csGameMng.m_Inst.Set_GameState(csGameMng.GameState.GAME_PLAY);

        csTimeGage.Add(csBalance.ITEM_ADD_PLAY_TIME);
            

            csAppMng.m_csSoundMng.Play(csSoundMng.List.SND_VOICE_GO, false);
    }
}
