/*
 * Runs one round of the block game as a state machine: Set_GameState resets the board, cursor,
 * touch state and the state timer, then stores a per-state handler that Update calls each frame
 * unless paused. Play turns taps and drags into block selection and explosions until the time
 * gauge runs out. Time-over then picks finish, continue, all-clear or an end-game request. That
 * request sends the results to the server, and its reply or error leads to the score state or to
 * retry popups.
 */
using UnityEngine;

public class csGameMng : MonoBehaviour
{
	public static csAppMng m_csAppMng = null;

	Camera m_MainCamera = null;
	[HideInInspector]
	public csVibrate m_csMainCameraVibrate = null;

	public GameObject m_objNGUI_Camera = null;
	[HideInInspector]
	public csVibrate m_csNGUI_CameraVibrate = null;

	csBlockMng m_csBlockMng = null;
	csGameCursor m_csGameCursor = null;

	public GameObject m_objBomb = null;
	csBomb m_csBomb = null;

	public GameObject m_pfReadyGo = null;
	GameObject m_objReadyGo = null;
	public float m_TimeOver_Delay = 2.6f;
	const int MIN_SCORE_FOR_FIN_CONTINUE = 20000;
	const float RATIO_SCORE_FOR_FIN_CONTINUE = 0.6f;
	public GameObject m_pfTimeOver = null;
	GameObject m_objTimeOver = null;
	public GameObject m_pfBonusTime = null;
	[HideInInspector]
	public GameObject m_objBonusTime = null;

	float m_FlowTime_State = 0.0f;
	/// <summary>
	/// Static, like the other static fields here, so Start resets it along with the game state,
	/// gold and request flag each time a round begins.
	/// </summary>
	static csCommon.TouchSts m_TouchSts = csCommon.TouchSts.TOUCH_IDLE;
	Vector3 m_vtTouchPos;
	RaycastHit m_Touch_HitInfo;

	public enum GameState
	{
		GAME_READY,
		GAME_PLAY,
		GAME_TIMEOVER,
		GAME_ITEM_CONTINUE,
		GAME_FINISH,
		GAME_ITEM_ALLCLEAR,
		GAME_BOOM_ALLCLEAR,
		GAME_SCORE,
	}
	/// <summary>
	/// Gold collected this round, sent with the end-game request and then replaced by the server's
	/// returned value.
	/// </summary>
	public static float m_fTakenGold = 0.0f;
	public static GameState m_GameState = GameState.GAME_READY;
	delegate void Update_StateCB();
	Update_StateCB Update_State = null;

	public GameObject m_objPanel_Popup_Result;

	public static csGameMng m_Inst = null;
	void Awake()
	{
		// Set in Awake, before any Start runs, so other components can reach this manager through
		// m_Inst from their own Start.
		m_Inst = this;
	}
	void Start()
	{
		csDoc.Reset_Item();

		m_csAppMng = GameObject.FindWithTag("AppMng").GetComponent<csAppMng>();

		m_MainCamera = Camera.main;
		m_csMainCameraVibrate = m_MainCamera.GetComponent<csVibrate>();

		m_csNGUI_CameraVibrate = m_objNGUI_Camera.GetComponent<csVibrate>();

		GameObject objMaker_Block = GameObject.FindWithTag("BlockMaker");
		m_csBlockMng = objMaker_Block.GetComponent<csBlockMng>();

		GameObject objGameCursor = GameObject.FindWithTag("GameCursor");
		m_csGameCursor = objGameCursor.GetComponent<csGameCursor>();

		m_objReadyGo = (GameObject)Instantiate(m_pfReadyGo, Vector3.zero, Quaternion.identity);

		if (m_objBomb)
		{
			m_csBomb = m_objBomb.GetComponent<csBomb>();
		}

		// GAME_READY has no case in Set_GameState, so Update_State stays null and Update does
		// nothing until another state is set.
		m_GameState = GameState.GAME_READY;
		m_TouchSts = csCommon.TouchSts.TOUCH_IDLE;
		m_fTakenGold = 0.0f;

		m_FlowTime_State = 0.0f;

		m_bIsNetReq_EndGame = false;

		Set_PauseMenu(false);
	}

	public static bool m_bIsPause = false;
	public static bool m_bIsNetReq_EndGame = false;
	public void Set_PauseMenu(bool _bIsActive)
	{
		m_bIsPause = _bIsActive;
		// A timeScale of 0 freezes Time.deltaTime, and Update also skips the state handler, so
		// state timers stop while paused.
		Time.timeScale = m_bIsPause ? 0 : 1;

		csUtil.SetActivate(m_objBtn_Puase, !m_bIsPause);
		csUtil.SetActivate(m_objPuaseMenu, m_bIsPause);
	}

	public GameObject m_objBtn_Puase = null;
	public GameObject m_objPuaseMenu = null;

	void Update()
	{
		if (Update_State != null && !m_bIsPause)
		{
			Update_State();
		}
	}

	/// <summary>
	/// Returns true only on the frame a new press starts; TOUCH_DOWN then holds until the button is
	/// released. Input is ignored while this manager or the app is paused, loading is under way, a
	/// popup is shown or the shop is open.
	/// </summary>
	bool Check_TouchEvent()
	{
		bool bFirst = false;

		if (!m_bIsPause && !csAppMng.m_bIsPauseApp && !csAppMng.m_bIsLoading && !csPopupMng.m_bIsShow && !csShopMng.m_bIsOpen)
		{
			if (Input.GetMouseButtonDown(0) && m_TouchSts != csCommon.TouchSts.TOUCH_DOWN)
			{
				m_TouchSts = csCommon.TouchSts.TOUCH_DOWN;
				bFirst = true;
			}
			if (Input.GetMouseButtonUp(0) && m_TouchSts == csCommon.TouchSts.TOUCH_DOWN)
			{
				m_TouchSts = csCommon.TouchSts.TOUCH_UP;
			}
		}
		return bFirst;
	}

	[HideInInspector]
	public bool m_bIsContinue = false;
	[HideInInspector]
	public bool m_bIsAllClear = false;
	public GameObject m_objItem_Continue = null;
	public GameObject m_objItem_AllClear = null;
	/// <summary>
	/// Each transition clears block selections, hides the cursor, drops any touch in progress and
	/// zeroes m_FlowTime_State, so each handler times itself from entry.
	/// </summary>
	public void Set_GameState(GameState _GameState)
	{
		m_GameState = _GameState;
		Update_State = null;

		m_csBlockMng.BLOCK_InitAll();
		m_csGameCursor.Hide();
		m_TouchSts = csCommon.TouchSts.TOUCH_IDLE;

		m_FlowTime_State = 0.0f;

		csUtil.SetActivate(m_objItem_Continue, false);
		csUtil.SetActivate(m_objItem_AllClear, false);

		switch (m_GameState)
		{
		case GameState.GAME_PLAY:
			{
				Update_State = Update_GameState_Play;

				if (m_objReadyGo != null)
				{
					Destroy(m_objReadyGo);
					m_objReadyGo = null;
				}

				// Reload is called on every entry to play, which includes play starting after the
				// ready banner.
				m_csBomb.Reload();
			}
			break;

		case GameState.GAME_TIMEOVER:
			{
				Update_State = Update_GameState_TimeOver;

				m_objTimeOver = (GameObject)Instantiate(m_pfTimeOver, Vector3.zero, Quaternion.identity);
			}
			break;

		case GameState.GAME_ITEM_CONTINUE:
			{
				Update_State = Update_GameState_ItemContinue;

				csUtil.SetActivate(m_objItem_Continue, true);
			}
			break;

		case GameState.GAME_FINISH:
			{
				// Per-frame control passes to the block manager, which handles the finish sequence
				// itself.
				Update_State = m_csBlockMng.Update_GameState_Finish;

				// m_objBonusTime stays alive into the score state, where Update_GameState_Score
				// destroys it.
				m_objBonusTime = (GameObject)Instantiate(m_pfBonusTime, new Vector3(0, -3.4f, -3.1f), Quaternion.identity);
			}
			break;

		case GameState.GAME_ITEM_ALLCLEAR:
			{
				Update_State = Update_GameState_ItemAllClear;

				csUtil.SetActivate(m_objItem_AllClear, true);
			}
			break;

		case GameState.GAME_BOOM_ALLCLEAR:
			{
				Update_State = Update_GameState_BoomAllClear;

				GameObject[] objAryBlock = GameObject.FindGameObjectsWithTag("Block");
				for (int i = 0; i < objAryBlock.Length; i++)
				{
					objAryBlock[i].GetComponent<csBlock>().Selected_Boom(true);
				}
				// Every block is marked for explosion first, so one BLOCK_Explode call clears the
				// whole board with scores scaled by ALLCLEAR_SCORE_RATIO.
				m_csBlockMng.BLOCK_Explode(Vector3.zero, false, false, csBalance.ALLCLEAR_SCORE_RATIO);
			}
			break;

		case GameState.GAME_SCORE:
			{
				m_objPanel_Popup_Result.active = true;
				Update_State = Update_GameState_Score;
			}
			break;
		}
	}

	void Update_GameState_Play()
	{
		bool bFirstTouch = Check_TouchEvent();
		switch (m_TouchSts)
		{
		case csCommon.TouchSts.TOUCH_DOWN:
			{
				// Raycasts only on the first frame of a press or when the pointer has moved, so a
				// held still touch does not re-enter the same block each frame.
				if (bFirstTouch || m_vtTouchPos != Input.mousePosition)
				{
					// The ray length is the camera's distance along z, and the cast is limited to
					// the block layer.
					if (Physics.Raycast(m_MainCamera.ScreenPointToRay(Input.mousePosition),
						out m_Touch_HitInfo,
						Mathf.Abs(m_MainCamera.transform.position.z),
						csCommon.LAYER_IDX_BLOCK))
					{
						m_Touch_HitInfo.collider.transform.root.GetComponent<csBlock>().Enter_Touch();
					}

					m_vtTouchPos = Input.mousePosition;
				}
			}
			break;

		case csCommon.TouchSts.TOUCH_UP:
			{
				// Selected + 1 > minimum is the same as selected >= EXPLODE_MIN_NUM_BLOCKS. Any
				// selected bomb-type block explodes regardless of count. Otherwise the selection
				// is cancelled.
				if (m_csBlockMng.m_BLOCK_NumSelected + 1 > csBlockMng.EXPLODE_MIN_NUM_BLOCKS ||
					m_csBlockMng.m_BLOCK_NumSelectedBoomType > 0)
				{
					m_csBlockMng.BLOCK_Explode(m_csGameCursor.m_objTargetBlock.transform.position, true, true, 1.0f);
				}
				else
				{
					m_csBlockMng.BLOCK_InitAll();
				}
				m_csGameCursor.Hide();
				m_TouchSts = csCommon.TouchSts.TOUCH_IDLE;
			}
			break;
		}

		// Checked after touch handling, so a release on the last frame still explodes before
		// time-over.
		if (csTimeGage.m_Remain_PlayTime <= 0.0f)
		{
			Set_GameState(GameState.GAME_TIMEOVER);
		}
	}

	void Update_GameState_TimeOver()
	{
		m_FlowTime_State += Time.deltaTime;

		// Waits m_TimeOver_Delay seconds, 2.6 by default, and does nothing while an end-game
		// request is already pending.
		if (!m_bIsNetReq_EndGame && m_FlowTime_State >= m_TimeOver_Delay)
		{
			Destroy(m_objTimeOver);
			m_objTimeOver = null;

			if (csKakaoMng.m_bIsKakaoLogIn)
			{
				if (!csDoc.m_bIsFreeTrialGame)
				{
					if (m_bIsContinue)
					{
						if (m_csBlockMng.m_BLOCK_NumSameBlock > 0 || 
							m_csBlockMng.m_BLOCK_NumKingBomb > 0 || 
							m_csBlockMng.m_BLOCK_NumBomb > 0 ||
							m_csBlockMng.m_BLOCK_NumGold > 0)
						{
							Set_GameState(GameState.GAME_FINISH);
						}
						else if (m_csBlockMng.m_CntTotalBlock > (csBalance.MAX_BLOCK_NUM * 0.3f))
						{
							Set_GameState(GameState.GAME_ITEM_ALLCLEAR);
						}
						else
						{
							m_Inst.NetReq_EndGame();
						}
					}
					else if (csDoc.m_nWeeklyBestScore > MIN_SCORE_FOR_FIN_CONTINUE &&
						csScore.m_fScore_Dest > (csDoc.m_nWeeklyBestScore * RATIO_SCORE_FOR_FIN_CONTINUE))
					{
						Set_GameState(GameState.GAME_ITEM_CONTINUE);
					}
					else if (m_csBlockMng.m_BLOCK_NumSameBlock > 0 ||
						m_csBlockMng.m_BLOCK_NumKingBomb > 0 ||
						m_csBlockMng.m_BLOCK_NumBomb > 0 ||
						m_csBlockMng.m_BLOCK_NumGold > 0)
					{
						Set_GameState(GameState.GAME_FINISH);
					}
					else
					{
						m_Inst.NetReq_EndGame();
					}
				}
				else
				{
					NetReq_EndGame();
				}
			}
			else
			{
				// Without login no results are sent, and the game goes straight to the score
				// state.
				Set_GameState(GameState.GAME_SCORE);
			}
		}
	}

	void Update_GameState_ItemContinue()
	{
	}

	void Update_GameState_ItemAllClear()
	{
	}

	const float DELAY_ALLCLEAR_WAIT = 1.4f;
	void Update_GameState_BoomAllClear()
	{
		if (!m_bIsNetReq_EndGame)
		{
			m_FlowTime_State += Time.deltaTime;
			// The 1.4 s wait starts when the all-clear explosion is triggered in Set_GameState.
			if (m_FlowTime_State >= DELAY_ALLCLEAR_WAIT)
			{
				NetReq_EndGame();
			}
		}
	}

	void Update_GameState_Score()
	{
		if (m_objBonusTime != null)
		{
			m_FlowTime_State += Time.deltaTime;
			// m_FlowTime_State was zeroed on entering GAME_SCORE, so the bonus object lasts 0.4 s
			// of that state.
			if (m_FlowTime_State >= 0.4f)
			{
				Destroy(m_objBonusTime);
				m_objBonusTime = null;
			}
		}
	}

	public void NetReq_EndGame()
	{
		// Set before sending, so the time-over and all-clear handlers stop calling this again
		// every frame while the request is out.
		m_bIsNetReq_EndGame = true;

		if (csDoc.m_bIsFreeTrialGame)
		{
			// A free-trial round reports only gold; a normal round also reports score.
			string strServerFuncName = csNetMng.m_strServerURL + "/Game/EndFreeTrialGame";

			WWWForm form_data = new WWWForm();
			form_data.AddField("scoreID", csDoc.m_strScoreID);
			// Values are truncated to int, turned into strings and passed through AES_encrypt with
			// the session cookie as the key.
			form_data.AddField("gold", sample_visual_c_sharp_aes256_alrino_net.AES256Cipher.AES_encrypt(((int)(m_fTakenGold)).ToString(), csNetMng.m_Cookie.GetSessionCookie()));

			csNetMng.m_Inst.Connect(strServerFuncName,
				form_data,
				new csNetMng.pOnCompleteCB(OnComplete_EndGame),
				new csNetMng.pOnErrorCB(OnError_EndGame),
				"Connecting...",
				string.Empty,
				false);
		}
		else
		{
			string strServerFuncName = csNetMng.m_strServerURL + "/Game/EndGame";

			WWWForm form_data = new WWWForm();
			form_data.AddField("scoreID", csDoc.m_strScoreID);
			// The reported score is the round's score plus the bonus csBalance.Get_Friend_Score
			// derives from it and the number of app friends.
			form_data.AddField("score", sample_visual_c_sharp_aes256_alrino_net.AES256Cipher.AES_encrypt(((int)(csScore.m_fScore_Dest + csBalance.Get_Friend_Score(csScore.m_fScore_Dest, csDoc.m_nNumAppFriend))).ToString(), csNetMng.m_Cookie.GetSessionCookie()));
			form_data.AddField("gold", sample_visual_c_sharp_aes256_alrino_net.AES256Cipher.AES_encrypt(((int)(m_fTakenGold)).ToString(), csNetMng.m_Cookie.GetSessionCookie()));

			csNetMng.m_Inst.Connect(strServerFuncName,
				form_data,
				new csNetMng.pOnCompleteCB(OnComplete_EndGame),
				new csNetMng.pOnErrorCB(OnError_EndGame),
				"Connecting...",
				string.Empty,
				false);
		}
	}

	void OnComplete_EndGame(SimpleJSON.JSONNode root)
	{
		try
		{
			// The server's values replace the local total score and gold, so the result popup
			// shows what the server stored.
			if (!csDoc.m_bIsFreeTrialGame)
			{
				csPopup_Result.m_nFixedTotalScore = root["Score"].AsInt;
			}

			m_fTakenGold = root["Gold"].AsInt;
		}
		catch
		{
		}
		finally
		{
			// In finally, so a reply that fails to parse still moves the game to the score state.
			Set_GameState(GameState.GAME_SCORE);
		}
	}
	void OnError_EndGame(csNetMng.ResultCode _ErrorCode)
	{
		// The reconnect popup gets ShowPopup_ExitGameWithoutSave as its first callback. That popup
		// offers Go_Menu, or ReconnectPopup_EndGame to go back to retrying, so the error path
		// loops until one of the two is chosen.
		ReconnectPopup_EndGame();
	}

	void ShowPopup_ExitGameWithoutSave()
	{
		csPopupMng.m_Inst.Close_Popup();

		csAppMng.m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.YesNo,
			csHanGul.Get(csHanGul.List.ERROR_EXIT_GAME_WITHOUT_SAVE),
			string.Empty,
			string.Empty,
			Go_Menu,
			ReconnectPopup_EndGame,
			null);
	}

	void ReconnectPopup_EndGame()
	{
		csPopupMng.m_Inst.Close_Popup();

		csNetMng.m_Inst.ShowReconnectPopup(ShowPopup_ExitGameWithoutSave, null, string.Empty);
	}

	void Go_Menu()
	{
		csAppMng.m_Inst.Change_Scene(csAppMng.Scene.MENU, true, true);
	}
}
