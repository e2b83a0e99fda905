/*
 * Plays the end-of-game result popup as a chain of timed states. Start caches labels, loads the
 * animated counters with final gold and score values, works out whether this is a new best, and
 * shows the initial values. After a 0.1 s delay, Update enters SHOW_POPUP. Set_AniState swaps in a
 * per-state update method through a delegate; each one advances its counter, refreshes its label
 * and moves on once done: popup, gold, basic score, friend score, total, an optional best-score
 * step, then FINISHED.
 */
using UnityEngine;

public class csPopup_Result : MonoBehaviour {

    public GameObject	m_sprGamma ;

    public GameObject	m_objPanel_PopoUp ;

    public GameObject	m_objPanel_PlaCard ;

    public GameObject	m_objPanel_Pet ;

    public GameObject	m_objBtn_Rank ;
    public GameObject	m_objBtn_Retry ;
    public GameObject	m_objBtn_Boast ;

    public GameObject	m_lblScore_Best ;
          private UILabel	m_uiLbl_Score_Best ;
    public GameObject	m_lbl_Gold ;
          private UILabel	m_uiLbl_Gold ;
    public GameObject	m_lblScore_Basic ;
          private UILabel	m_uiLbl_Score_Basic ;
    public GameObject	m_lblScore_Friend ;
          private UILabel	m_uiLbl_Score_Friend ;
    public GameObject	m_lblScore_Total ;
          private UILabel	m_uiLbl_Score_Total ;

    public GameObject	m_objRoot_RankUp ;

          /// <summary>
          /// Each counter's Update returns true once it has finished counting, and that is what
          /// advances the state.
          /// </summary>
          private csAniNumber	m_anScore_Best		= new csAniNumber() ;
          private csAniNumber	m_anGold			= new csAniNumber() ;
          private csAniNumber	m_anScore_Basic		= new csAniNumber() ;
          private csAniNumber	m_anScore_Friend	= new csAniNumber() ;
          private csAniNumber	m_anScore_Total		= new csAniNumber() ;

          /// <summary>
          /// Decides whether UPDATE_BEST_SCORE runs, what the pet animation is told, and whether
          /// the Kakao EndGame request is sent.
          /// </summary>
          private bool	m_bIsNewBestScore ;



    public static AniState		m_AniState ;
	         /// <summary>
	         /// Called each frame by Update. It stays null before the first state and again after
	         /// FINISHED.
	         /// </summary>
	         private Update_AniStateCB	Update_AniState ;
    private delegate void Update_AniStateCB() ;
    public enum AniState
	{
        SHOW_POPUP ,

        ADD_GOLD ,
        SCORE_ADD_BASIC ,
        SCORE_ADD_FRIEND ,
        UPDATE_TOTAL_SCORE ,
        UPDATE_BEST_SCORE ,

        FINISHED
	}

    /// <summary>
    /// Timer target: 0.1 s before the popup opens, 0.35 s for the popup tween, and 1.2 s to hold
    /// the new best score.
    /// </summary>
    float	m_fDestAniTime ;
    float	m_fCurAniTime ;

    bool	m_bIsStart ;
    bool	m_bIsCompleted ;

    /// <summary>
    /// Used as the displayed total only for logged-in, non-trial games. Otherwise the total is
    /// basic plus friend score.
    /// </summary>
    static public	int	m_nFixedTotalScore ;

    public static csPopup_Result	m_Inst	= null ;


    void Awake()	{	m_Inst	= this ;	}

    // Use this for initialization
	void Start ()
	{
        m_uiLbl_Score_Best		= m_lblScore_Best		.GetComponent<UILabel>() ;
        m_uiLbl_Gold			= m_lbl_Gold			.GetComponent<UILabel>() ;
        m_uiLbl_Score_Basic		= m_lblScore_Basic		.GetComponent<UILabel>() ;
        m_uiLbl_Score_Friend	= m_lblScore_Friend		.GetComponent<UILabel>() ;
        m_uiLbl_Score_Total		= m_lblScore_Total		.GetComponent<UILabel>() ;


        m_bIsStart	        = false ;
        m_bIsCompleted      = false ;
        m_fDestAniTime    = 0.1f ;
        m_fCurAniTime        = 0f ;

        m_anScore_Best.Add( csDoc.m_nWeeklyBestScore	,   csDoc.m_nWeeklyBestScore ,   1 ) ;
        m_anGold		    .Add( csGameMng.m_fTakenGold			,   0 ,  1 ) ;

        // Basic score is truncated to an int before counting.
        m_anScore_Basic     .Add( (int)csScore.m_fScore_Cur ,  0 ,   1 ) ;

            float fFriendScore	= csBalance.Get_Friend_Score( csScore.m_fScore_Cur , csDoc.m_nNumAppFriend ) ;
        m_anScore_Friend	.Add( fFriendScore ,  0 ,   1 ) ;

        // For trial or logged-out play, the total is computed locally. For example, basic 1200
        // plus friend 300 gives 1500.
        if ( csDoc.m_bIsFreeTrialGame == true  ||  csKakaoMng.m_bIsKakaoLogIn == false )
        {
            m_anScore_Total	.Add( (int)(csScore.m_fScore_Cur + fFriendScore) ,  0 ,   1 ) ;
        }
        else
        {
            m_anScore_Total	.Add( m_nFixedTotalScore ,   0 ,   1 ) ;
        }


        Set_UI_Label( m_uiLbl_Score_Best , m_anScore_Best ) ;
        Set_UI_Label( m_uiLbl_Gold , m_anGold ) ;
        Set_UI_Label( m_uiLbl_Score_Basic , m_anScore_Basic ) ;
        Set_UI_Label( m_uiLbl_Score_Friend , m_anScore_Friend  ) ;
        Set_UI_Label( m_uiLbl_Score_Total  , m_anScore_Total ) ;


            // A logged-in trial game only compares against the weekly best and adds gold straight
            // to csDoc. A non-trial game lets UpdateDoc store the result and report a new best.
            if( csKakaoMng.m_bIsKakaoLogIn == true )
            {
                if( csDoc.m_bIsFreeTrialGame == true ) {
                    m_bIsNewBestScore = (int)m_anScore_Total.m_fNum_Dest > csDoc.m_nWeeklyBestScore ;
                    if ((int)csGameMng.m_fTakenGold > 0){
                        csDoc.m_nGold += (int)csGameMng.m_fTakenGold;
                    }
                }
                else {
                    m_bIsNewBestScore	= csDoc.UpdateDoc( (int)m_anScore_Total.m_fNum_Dest , (int)csGameMng.m_fTakenGold) ;
                }
            }
            else
            {
                // Because of this, logged-out players always see the best-score step, but the
                // Kakao request in FINISHED still needs a login.
                m_bIsNewBestScore	= true ;// 비로그인이면 항상 Send 로직이 돌아가도록 강제합니다 :)
            }
	}

	// Update is called once per frame
	void Update ()
	{
        // Until the first state is set, Update counts the initial delay here.
        if ( Update_AniState != null )	Update_AniState() ;
        else
        {
            if ( m_bIsStart == false )
            {
	            m_fCurAniTime	+= Time.deltaTime ;
                if ( m_fCurAniTime >= m_fDestAniTime )
                {
                    Set_AniState( AniState.SHOW_POPUP ) ;
                    // m_bIsStart also stops the popup from restarting after FINISHED leaves the
                    // delegate null.
                    m_bIsStart	= true ;
                }
            }
        }
    }




    void Set_UI_Label( UILabel _uiLabel , csAniNumber _csAniNumber )
	{
            // "n0" rounds the counter's current value to a whole number with culture-specific
            // group separators.
            _uiLabel.text	= _csAniNumber.m_fNum_Cur.ToString( "n0" ) ; // 쉼표 찍는 방법 :)
	}
    public void Set_AniState( AniState _AniState  )
    {
        // 새로운 애니메이션 State로 전환하기 전에, ① Update_AniState 를 초기화 ② CurTime 을 0으로 셋팅 해주세요 :)
        m_AniState			= _AniState ;
        // Every state starts with a cleared delegate, a zero timer and completion false. FINISHED
        // assigns no delegate, which ends the chain.
        Update_AniState		= null ;
        m_fCurAniTime		= 0 ;
        m_bIsCompleted		= false ;

        switch( m_AniState )
		{
		case AniState.SHOW_POPUP :
            Update_AniState	= Update_ShowPopUp ;
            m_sprGamma.active	= true ;
            // Starts squashed to 0.01 width and tweens to full width in 0.3 s. The 0.35 s timer
            // lets the tween finish first.
            m_objPanel_PopoUp.transform.localScale    = new Vector3( 0.01f , 1 , 1 ) ;
            m_objPanel_PopoUp.SetActiveRecursively( true ) ;
            iTween.ScaleTo( m_objPanel_PopoUp , iTween.Hash(	"x", 1  , "easeType", iTween.EaseType.linear , "time", 0.300F	) ) ;

            m_fDestAniTime		= 0.35f ;
            csGameMng.m_csAppMng.Stop_Sound( csSoundMng.List.SND_BGM_GAME ) ;
            csGameMng.m_csAppMng.Play_Sound( csSoundMng.List.SND_EFT_BUTTON , false ) ;

        break ;




        case AniState.ADD_GOLD :
	        Update_AniState		= Update_AddGold ;
            // The looping count sound plays only if there is gold or a total to count. It is
            // stopped when the best score finishes counting or in FINISHED.
            if ( m_anGold.m_fNum_Dest  >  0  ||  m_anScore_Total.m_fNum_Dest  >  0 )
            {
                csGameMng.m_csAppMng.Play_Sound( csSoundMng.List.SND_EFT_COUNTING , true ) ;
            }

            break ;
        case AniState.SCORE_ADD_BASIC :	    Update_AniState	= Update_ScoreAddBasic ;	break ;
        case AniState.SCORE_ADD_FRIEND :	Update_AniState	= Update_ScoreAddFriend ;	break ;
        case AniState.UPDATE_TOTAL_SCORE :	Update_AniState	= Update_UpdateTotalScore ;	break ;
        case AniState.UPDATE_BEST_SCORE :
                Update_AniState		= Update_UpdateBestScore ;

                // Passes the gap between the new total and the old best. For example, a best of
                // 1000 and a total of 1500 gives 500.
                m_anScore_Best	.Add( m_anScore_Total.m_fNum_Dest - m_anScore_Best.m_fNum_Dest  ,   0 ,   1 ) ;
                m_fDestAniTime	        = 1.2f ;
                csGameMng.m_csAppMng.Play_Sound( csSoundMng.List.SND_EFT_CONGLATURATION , false ) ;
            break ;

        case AniState.FINISHED :
            csGameMng.m_csAppMng.Stop_Sound( csSoundMng.List.SND_EFT_COUNTING ) ;
            m_objPanel_Pet.GetComponent<csResult_PetMng>().Start_Ani( m_bIsNewBestScore ) ;
            Active_Btn( m_objBtn_Rank ) ;
            Active_Btn( m_objBtn_Retry ) ;

            // Only logged-in, non-trial games with a real new best send the Kakao EndGame request,
            // so the forced flag for logged-out play does not trigger it.
            if( csKakaoMng.m_bIsKakaoLogIn==true && csDoc.m_bIsFreeTrialGame!=true && m_bIsNewBestScore==true )
            {
                NativeHelper.Instance.Request( eKakaoActionType.EndGame ) ;
            }
        break ;
		}
	}

    void Active_Btn( GameObject _GObj )
    {
        csUtil.SetActivate( _GObj , true ) ;
    }
    //////////////////////////////////////////////////////////////////////////
    ////// Update 를 돌리는 영역
    //////////////////////////////////////////////////////////////////////////
    ///  AniState ::   SHOW_POPUP
    void Update_ShowPopUp()
    {
        // Waits out the popup tween before counting gold.
        m_fCurAniTime	+= Time.deltaTime ;
        if ( m_fCurAniTime >= m_fDestAniTime )
        {
            Set_AniState( AniState.ADD_GOLD ) ;
        }
    }
    ///  AniState ::   ADD_GOLD
    void Update_AddGold()
    {
        // The same pattern repeats in the next three methods: step the counter, show it, and
        // advance when it reports completion.
        m_bIsCompleted	= m_anGold.Update() ;
        Set_UI_Label( m_uiLbl_Gold , m_anGold ) ;

        if ( m_bIsCompleted  == true )
        {
            Set_AniState( AniState.SCORE_ADD_BASIC ) ;
        }
    }
    ///  AniState ::   SCORE_ADD_BASIC
    void Update_ScoreAddBasic()
    {
        m_bIsCompleted	= m_anScore_Basic.Update() ;
        Set_UI_Label( m_uiLbl_Score_Basic , m_anScore_Basic ) ;

        if ( m_bIsCompleted  == true )
        {
            Set_AniState( AniState.SCORE_ADD_FRIEND ) ;
        }
    }

    ///  AniState ::   SCORE_ADD_FRIEND
    void Update_ScoreAddFriend()
    {
        m_bIsCompleted	= m_anScore_Friend.Update() ;
        Set_UI_Label( m_uiLbl_Score_Friend , m_anScore_Friend ) ;

        if ( m_bIsCompleted  == true )
        {
            Set_AniState( AniState.UPDATE_TOTAL_SCORE ) ;
        }
    }




    ///  AniState ::   UPDATE_TOTAL_SCORE
    void Update_UpdateTotalScore()
    {
        m_bIsCompleted	= m_anScore_Total.Update() ;
        Set_UI_Label( m_uiLbl_Score_Total , m_anScore_Total ) ;

        if ( m_bIsCompleted  == true )
        {
            // Without a new best, the best-score step is skipped and the popup finishes at once.
            if ( m_bIsNewBestScore )
            {
                Set_AniState( AniState.UPDATE_BEST_SCORE ) ;
            }
            else
            {
                Set_AniState( AniState.FINISHED ) ;
            }
        }
    }

    ///  AniState ::   UPDATE_BEST_SCORE
    void Update_UpdateBestScore()
    {
        // Runs in two phases. First it counts the best score up. Once complete, the timer (left at
        // 0 during counting) runs to 1.2 s before FINISHED.
        if ( m_bIsCompleted )
        {
            m_fCurAniTime	+= Time.deltaTime ;
            if ( m_fCurAniTime >= m_fDestAniTime )
            {
                csGameMng.m_csAppMng.Play_Sound( csSoundMng.List.SND_VOICE_WOW , false ) ;
                Set_AniState( AniState.FINISHED ) ;
            }
        }
        else
        {
            m_bIsCompleted	= m_anScore_Best.Update() ;
            Set_UI_Label( m_uiLbl_Score_Best , m_anScore_Best ) ;

            if ( m_bIsCompleted  == true )
            {
                csGameMng.m_csAppMng.Stop_Sound(  csSoundMng.List.SND_EFT_COUNTING ) ;

                // The ping-pong loops keep the best-score label pulsing and bobbing after the
                // popup has finished.
                iTween.ScaleTo( m_lblScore_Best , iTween.Hash(	"scale", new Vector3(32, 38, 1f), "easeType", iTween.EaseType.easeInBack , "time", 0.500F , "loopType", iTween.LoopType.pingPong	) ) ;
                iTween.MoveBy( m_lblScore_Best , iTween.Hash(	"y" , 0.01f	, "easeType", iTween.EaseType.easeInBack , "time", 0.500F , "loopType", iTween.LoopType.pingPong	) ) ;

                m_objPanel_PlaCard.SetActiveRecursively( true ) ;

                csGameMng.m_csAppMng.Play_Sound( csSoundMng.List.SND_VOICE_NEW_RECORD , false ) ;
            }
        }
    }
}
