/*
 * Keeps one persistent object across scene loads and holds the manager components found on that
 * same object in static fields for other scripts. It also owns the loading indicator, the
 * PlayerPrefs settings, the Escape-key quit confirmation and the tip display. Change_Scene either
 * loads synchronously through the EMPTY scene or starts the Load_Scene coroutine, and both paths
 * set m_bIsSceneLoading. Update polls that flag, and once Unity reports no level loading it starts
 * BGM from the previous and current scene pair and hides the loading UI. The static flags
 * m_bIsLoading and m_bIsPauseApp are read by button scripts to ignore clicks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csAppMng : MonoBehaviour
{
	//[ 설정필요 ]
	public const int APP_VERSION_CODE =	3;										//앱버전(Client:Code체크용,게임에서 사용,Server로 비교함(앱버전아님))
	public const string STR_APP_VERSION_NAME = "v.1.2.0";						//표시용.						
	
	//(테스트 시작)---------------------------------------------
	public const bool TEST_IS_CHECKED_FORCE_IPHONE = false;		//[체크시] 강제로 IPHONE으로 설정.
	//(테스트 끝)----------------------------------------------

	public const int OS_TYPE_ANDROID = 1;	//Android용.주석:google play 
	public const int OS_TYPE_IOS = 2;		//IOS용.  주석:App Store
	
	public static csAppMng m_Inst;	
	public static int m_nTypeOS;											//OS타입.
	
	//Loading UI
	public GameObject m_objAni_Loading;										//로딩 Ani.
	public GameObject m_objLbl_LoadingTxt;									//로딩 문구.
	/// <summary>
	/// Cached in Awake from m_objLbl_LoadingTxt and written only by Set_Loading.
	/// </summary>
	UILabel m_lblLoadingTxt;
	
	//Scene.
	public static Scene m_Cur_Scene = Scene.LOGO;							//Scene:현재 Scene.	
	public static Scene m_Prev_Scene = Scene.LOGO;							//Scene:이전 Scene.
	
	
	//Manager FrameWork.
	//Manager.
	public static csSoundMng m_csSoundMng;									//Sound:Sound Mng.
	public static csPopupMng m_csPopupMng;									//Popup:Popup Mng.
	public static csKakaoMng m_csKakaoMng;									//Kakao:Kakao Mng.
	public static csMissionMng m_csMissionMng;								//Mission:Mission Mng.
	public static csNetMng m_csNetMng;										//Network:Network Mng.

	
	//보조.
	public static bool m_bIsChecked = false;								//init.
	/// <summary>
	/// True while the loading indicator is shown. It blocks the Escape quit prompt here and button
	/// clicks elsewhere.
	/// </summary>
	public static bool m_bIsLoading = false;
	/// <summary>
	/// Set when a scene change starts and cleared by Update, so the finish handling runs once per
	/// load.
	/// </summary>
	public static bool m_bIsSceneLoading = false;							//Scene Loading
	public static bool m_bIsPauseApp = false;								//Device:App Pause.
	public GameObject m_objPanel_Loading;									//로딩 지연시 지움.
	/// <summary>
	/// Captured in Start. Load_Scene moves the panel to zero when leaving LOGO, and Update puts it
	/// back here.
	/// </summary>
	Vector3 m_vtPosDftLoading;
	
	//셋팅 값.
	public static int[] m_nArySetting = new int[(int)Setting.MAX];			//Setting:List.
	public const string KEY_SETTING_BGM = "Key_Setting_BGM";				//BGM on/off key.
	public const string KEY_SETTING_EFT = "Key_Setting_EFT";				//EFT on/off key.
	public const string KEY_SETTING_ZYRO = "Key_Setting_ZYRO";				//ZYRO on/off key.
	
	private const string STR_DEFAULT_LOADING = "Loading...";
	
	public GameObject m_objRoot_Tip;
	
	//-------------------------------------------------------------------------------------------------
	//Unity Function.
	//-------------------------------------------------------------------------------------------------
	//초기화.
	void Awake()
	{
		//Instance 설정.
		m_Inst = this;
		// Keeps this object and all its manager components alive through every LoadLevel,
		// including the EMPTY transit scene.
		DontDestroyOnLoad(gameObject);
		
		//WVGA해상도.
		Screen.SetResolution(720, 1280, true);
		
		//화면 꺼짐 시간.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		//Manager 설정.
		m_csSoundMng = GetComponent<csSoundMng>();
		// All managers are looked up on this same GameObject. A missing one leaves its static
		// field null.
		m_csPopupMng = GetComponent<csPopupMng>();
		m_csKakaoMng = GetComponent<csKakaoMng>();
		m_csMissionMng = GetComponent<csMissionMng>();
		m_csNetMng	 = GetComponent<csNetMng>();  
        	
		//Loading.
		m_lblLoadingTxt = m_objLbl_LoadingTxt.GetComponent<UILabel>();
		
		//OS.
		m_nTypeOS = OS_TYPE_ANDROID;
		
		//Scene.
		m_Prev_Scene = Scene.LOGO;
		// Both start at LOGO, so Run_BGM plays nothing until a scene change moves them.
		m_Cur_Scene = Scene.LOGO;
		
		
		//Loding UI. 없앰	
		Set_Loading(false, string.Empty);
		
		//Popup.
		m_csPopupMng.Set_Popup(false, csPopupMng.PopupType.YesNo, string.Empty, string.Empty, string.Empty, null, null, null);		
	}
	
	//셋팅.
	void Start()
	{
		//Sound Setting.
		LoadSetting();
	
		// Read in Start, after every Awake, and used as the restore position after a scene
		// finishes loading.
		m_vtPosDftLoading = m_objPanel_Loading.transform.localPosition;
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// If a popup is open and the quit prompt is not, Escape acts as that popup's close
			// button. While the quit prompt is open, Escape falls to PauseApp and shows it again.
			if(!m_bIsPauseApp && csPopupMng.m_bIsShow)
			{
				m_csPopupMng.m_pBtnClose_ClickCB();
			}
			else if(!m_bIsLoading) {
				//종료시 확인.
				PauseApp();
				// Skips the scene-load check for this frame.
				return;	
			}
		}
			
		
		//Scene 로딩완료 확인.
		if( m_bIsSceneLoading && !Application.isLoadingLevel )
		{
			// Runs before the flag is cleared, so BGM is chosen exactly once per completed load.
			Run_BGM();
			
			//로딩 지워준다.
			m_objPanel_Loading.transform.localPosition = m_vtPosDftLoading;
			m_bIsSceneLoading = false;
			Set_Loading(false, string.Empty);
		}
	}
	
	
	
	//-------------------------------------------------------------------------------------------------
	//Setting Function.
	//-------------------------------------------------------------------------------------------------
	//설정 로드.
	public static void LoadSetting()
	{
		// A missing key defaults to 1, so every setting starts as on.
		m_nArySetting[(int)Setting.BGM] = PlayerPrefs.GetInt( KEY_SETTING_BGM, 1 );
		m_nArySetting[(int)Setting.EFT] = PlayerPrefs.GetInt( KEY_SETTING_EFT, 1 );
		m_nArySetting[(int)Setting.ZYRO] = PlayerPrefs.GetInt( KEY_SETTING_ZYRO, 1 );
	}
	
	//설정 저장.
	public static void SaveSetting()
	{
		PlayerPrefs.SetInt( KEY_SETTING_BGM, m_nArySetting[(int)Setting.BGM] );
		PlayerPrefs.SetInt( KEY_SETTING_EFT, m_nArySetting[(int)Setting.EFT] );
		PlayerPrefs.SetInt( KEY_SETTING_ZYRO, m_nArySetting[(int)Setting.ZYRO] );
	   
		// Writes the values to disk at once rather than waiting for the app to exit.
		PlayerPrefs.Save();
	}
	
	
	
	//-------------------------------------------------------------------------------------------------
	//Device.
	//-------------------------------------------------------------------------------------------------
	//앱 종료.
	public static void QuitApp()
	{
		Application.Quit(); 
	}
	
	//앱 일시정지.
	public void PauseApp()
	{
		m_bIsPauseApp = true;
		// Yes quits, while No and close both resume. A timeScale of 0 also makes Time.deltaTime 0,
		// which freezes counters such as csAniNumber and csBtn_DelayDisable.
		m_csPopupMng.Set_Popup(true, csPopupMng.PopupType.YesNo, csHanGul.Get(csHanGul.List.POPUP_QUIT_APP), string.Empty, string.Empty, new csPopupMng.pBtn_ClickCB(QuitApp), new csPopupMng.pBtn_ClickCB(this.ResumeApp), new csPopupMng.pBtn_ClickCB(this.ResumeApp));
		Time.timeScale = 0;
	}
	
	//앱 계속.
	public void ResumeApp()
	{
		m_csPopupMng.Close_Popup();
		m_bIsPauseApp = false;
		Time.timeScale = 1;
		
		//Setting.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	//재생.
	void Run_BGM()
	{
		//BGM
		switch( m_Cur_Scene )
		{
		case Scene.MENU:
			// Menu BGM restarts only when coming from GAME. Any other route into MENU leaves the
			// current sound playing.
			if( m_Prev_Scene == Scene.GAME )					//게임에서 메뉴로.
				Play_Sound( csSoundMng.List.SND_BGM_MENU, true );
			break;
			
		case Scene.GAME:
			// Reloading GAME from GAME keeps the running BGM instead of restarting it.
			if( m_Prev_Scene != Scene.GAME )					//다른 Scene에서 게임 시작.
				Play_Sound(csSoundMng.List.SND_BGM_GAME, true);
			break;
		}
	}
	
	//-------------------------------------------------------------------------------------------------
	//Loading.
	//-------------------------------------------------------------------------------------------------
	public void Set_Loading( bool _bIsShow, string _strTxt = "" )
	{
		m_bIsLoading = _bIsShow;
		
		if( m_bIsLoading ) {
			// An empty text falls back to the default connecting message.
			if(_strTxt.Length > 0) {
				m_lblLoadingTxt.text = _strTxt;
			}
			else {
				m_lblLoadingTxt.text = csHanGul.Get(csHanGul.List.CONNECTING);
			}
		}  
		else
			m_lblLoadingTxt.text = string.Empty;
		
		csUtil.SetActivate( m_objAni_Loading, m_bIsLoading );
	}
	
	
	//-------------------------------------------------------------------------------------------------
	//Scene.
	//-------------------------------------------------------------------------------------------------
	//Scene 설정.
	public void Change_Scene( Scene _Scene, bool _bIsShowLoading, bool _bIsAniLoading )
	{
		//Popup 끄기.
		csPopupMng.m_Inst.Close_Popup();
		
		//Shop 끄기.
		csShopMng.m_Inst.Close();
		
		//화면 꺼짐 시간.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	    
		if(Time.timeScale != 1.0f) { //time scale 1이 setting 되어있는경우 setting 하지 않는다. -> 기기 잔상
		    Time.timeScale = 1.0f;
		}
		
		// With _bIsAniLoading false, the EMPTY scene is loaded and unused assets are freed before
		// the async load. With true, the async load starts straight from the current scene.
		if( _bIsShowLoading )
		{
			if(_bIsAniLoading == false) {
				Application.LoadLevel((int)Scene.EMPTY);
				Resources.UnloadUnusedAssets();
			}
			
			//Scene을 위한 Warp~
			m_Prev_Scene = m_Cur_Scene;
			m_Cur_Scene = _Scene;
			
			StartCoroutine( Load_Scene( m_Cur_Scene ) );
				
		}
		else
		{
			// Loads synchronously through EMPTY and then the target, with no indicator. Update
			// finishes the change once the level is loaded.
			Application.LoadLevel((int)Scene.EMPTY);
			Resources.UnloadUnusedAssets();
			
			//Scene을 위한 Warp~
			m_Prev_Scene = m_Cur_Scene;
			m_Cur_Scene = _Scene;
			
			Application.LoadLevel((int)m_Cur_Scene);
			
			m_bIsSceneLoading = true;
		}
		
	}
	
	/// <summary>
	/// Runs on this persistent object, so the coroutine outlives the scene it is unloading. It
	/// shows the indicator and leaves hiding it to Update.
	/// </summary>
	IEnumerator Load_Scene( Scene _Scene )
	{
		
		m_bIsSceneLoading = true;
		
		Set_Loading(true, string.Empty);
		
		//Scene 정리.
		if( m_Prev_Scene == Scene.LOGO )											//로고는 바로 숨긴다.
			m_objPanel_Loading.transform.localPosition = Vector3.zero;

		//Scene 로딩.
		AsyncOperation Async = Application.LoadLevelAsync((int)_Scene);
		// Only waits here. The loading flag is cleared by Update, not by this coroutine.
		while( !Async.isDone || Application.isLoadingLevel )
			yield return null;

	}
	
	//-------------------------------------------------------------------------------------------------
	//Sound.
	//-------------------------------------------------------------------------------------------------
	public void Play_Sound( csSoundMng.List _IdxSound, bool _bIsLoop = false )
	{
		m_csSoundMng.Play(_IdxSound, _bIsLoop);
	}
	
	public void Stop_Sound( csSoundMng.List _IdxSound )
	{
		m_csSoundMng.Stop(_IdxSound);
	}
	
	/// <summary>
	/// Each value is cast to int and passed to LoadLevel as a build index, so this order must match
	/// the scene build list.
	/// </summary>
	public enum Scene
	{
		LOGO,
		TITLE,
		EMPTY,
		OVER_DATE,
		MENU,
		GAME,
		GACHASHOP,
		TEST_SONG,
	};
	
	/// <summary>
	/// MAX is not a setting. It gives the size of m_nArySetting.
	/// </summary>
	public enum Setting
	{
		BGM,		//배경음 on/off
		EFT,		//효과음 on/off
		MSG,		//알림.
		ZYRO,		//단말기 진동 기능 on/off
		MAX
	};
	
	//-------------------------------------------------------------------------------------------------
	//Scene.
	//-------------------------------------------------------------------------------------------------
	//타이틀 이동.
	public void GoScene_Title()
	{
		// BGM is stopped only when leaving GAME. The scene change then uses the loading UI with
		// the animated path.
		if(m_Cur_Scene == Scene.GAME) {
			//BGM 끄기.
			m_csSoundMng.StopBGM();
		}
		
		Change_Scene( Scene.TITLE, true, true );
	}
	
	//Tip-----------------------------------------------------------------------
	//Tip 표시.
	public void Show_Tip(bool _bIsShow, bool _bIsForce = false)
	{	
		Debug.Log("-------------------->Show_Tip:"+_bIsShow+","+_bIsForce+",HasKey"+PlayerPrefs.HasKey("ShowedTip"));
		if(_bIsShow) 
		{
			//팁을 한번도 표시 하지 않았으면 표시.
			if(_bIsForce || PlayerPrefs.HasKey("ShowedTip") == false)
				csUtil.SetActivate(m_objRoot_Tip, true);
			// Only non-forced calls mark the tip as shown, so a forced display does not suppress
			// the first automatic one.
			if(!_bIsForce)
				PlayerPrefs.SetInt("ShowedTip", 1);
		}
		else {
			csUtil.SetActivate(m_objRoot_Tip, false);
		}
	}

}
