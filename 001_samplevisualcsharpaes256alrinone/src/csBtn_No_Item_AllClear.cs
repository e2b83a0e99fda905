/*
 * When clicked while not loading, ends the game through the server request.
 */
using UnityEngine;

public class csBtn_No_Item_AllClear : MonoBehaviour
{
	void OnClick()
	{
        if ( enabled == true  &&  csAppMng.m_bIsLoading == false )
        {
            csGameMng.m_Inst.NetReq_EndGame() ;
        }
    }
}
