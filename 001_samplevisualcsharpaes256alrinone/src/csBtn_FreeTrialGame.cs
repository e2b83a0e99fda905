/*
 * A click asks the player to confirm through a Yes/No popup; confirming sends a start request to
 * the server. The completion callback stores the returned score ID, marks the free trial
 * unavailable until a regeneration time, resets trial data and loads the game scene.
 */
using UnityEngine;

public class csBtn_FreeTrialGame : MonoBehaviour {
	
	private void OnClick() {
		if ( enabled && !csAppMng.m_bIsLoading ) {
			csPopupMng.m_Inst.Set_Popup( true, csPopupMng.PopupType.YesNo,
			                             csHanGul.Get( csHanGul.List.ASK_START_FREE_TRIAL_GAME ),
			                             string.Empty, string.Empty,
			                             new csPopupMng.pBtn_ClickCB( NetReq_StartFreeTrialGame ),
			                             null, null );
		}
	}

	private void NetReq_StartFreeTrialGame() {
		string	strPHP	= csNetMng.m_strServerURL + "/Game/StartFreeTrialGame";

		csAppMng.m_csNetMng.Connect( strPHP, null, new csNetMng.pOnCompleteCB( OnComplete_StartFreeTrialGame ),
		                             null, "Connecting...", string.Empty, false );
	}

	private void
	OnComplete_StartFreeTrialGame( SimpleJSON.JSONNode root ) {
		// The finally block runs even when ScoreID is missing or unreadable, so the trial is
		// consumed and the game scene loads either way.
		try {
			csDoc.m_strScoreID		= root["ScoreID"].Value.ToString();
		}
		catch {
		}
		finally {
			csDoc.m_bIsEnable_FreeTrialGame		= false;
			csDoc.m_Time_RegenFreeTrialGame		= System.DateTime.Now + csBalance.MAX_TIME_REGEN_FREE_TRIAL_GAME;

			csDoc.Reset_FreeTrialGameData();
			csAppMng.m_Inst.Change_Scene( csAppMng.Scene.GAME, true, true );
		}
	}
}
