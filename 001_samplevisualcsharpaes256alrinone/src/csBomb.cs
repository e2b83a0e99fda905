/*
 * Runs one bomb piece that switches between a shrunken, looping block animation and a full-size
 * bomb that idles and now and then plays a pingpong bore animation. Start caches the default
 * scale, shows either the bomb animation or a profile texture depending on csHelperMng.m_bIsUse,
 * and ends shrunken via Rolling_Block. Reload restores the bomb with a random block type, Update
 * times the next bore, and the bore's completion callback returns it to idle.
 */
using UnityEngine;

public class csBomb : MonoBehaviour 
{
    public enum State {
		STATE_IDLE		= 0 ,
		STATE_BORE		= 1 ,
		STATE_HIDE		= 2 ,
	}
	
	public const float			MAX_ADD_SCALE_CHARGE	= 0.2f ;

    /// <summary>
    /// Captured in Start; Rolling_Block and Init_Scale both build on it, so Start must run before
    /// either of them.
    /// </summary>
    Vector3     m_vtScale_Default ;

    public GameObject   GUI_Ani_BombBlock  ;
    public GameObject   GUI_Ani_Bomb        ;
    public GameObject   GUI_Tex_User        ;

        csNGUI_Animation	m_csNGUI_Ani_BombBlock ;
        csNGUI_Animation	m_csNGUI_Ani_Bomb      ;

        State   m_State ;

    // Bore 모션은 1.5~7.5 초마다 한번씩 실행됩니다 :)
    float   m_fDelay_Bore , m_fTime_Bore ;

    /// <summary>
    /// True from Rolling_Block until Reload; while it is set, Update does not advance the bore
    /// timer.
    /// </summary>
    bool    m_bIsHideBomb ;
	
	
    // Use this for initialization
    void Start()
    {
		m_vtScale_Default	= transform.localScale ;

	    m_csNGUI_Ani_BombBlock  = GUI_Ani_BombBlock	.GetComponent<csNGUI_Animation>() ;
        
        csUtil.SetActivate( GUI_Ani_Bomb , !csHelperMng.m_bIsUse ) ;
        csUtil.SetActivate( GUI_Tex_User , csHelperMng.m_bIsUse ) ;
        // When the profile texture is used, the bomb animation reference stays null, which turns
        // off every idle and bore animation path below.
        if( csHelperMng.m_bIsUse ) {
            m_csNGUI_Ani_Bomb  = null ;
            csUtil.SetUITexture_Tex( GUI_Tex_User , csHelperMng.m_texProfile ) ;
        }
        else {
            m_csNGUI_Ani_Bomb	= GUI_Ani_Bomb.GetComponent<csNGUI_Animation>() ;
        }
        
        Init_State() ;

        Rolling_Block() ;
    }

    // Update is called once per frame
    void Update()
    {
        if( m_csNGUI_Ani_Bomb != null  &&  m_State == State.STATE_IDLE  &&  !m_bIsHideBomb ) {
            m_fTime_Bore += Time.deltaTime ;
            if( m_fTime_Bore > m_fDelay_Bore) {		
				Set_State( State.STATE_BORE) ;
            }
        }
    }

    public void Init_State() { Set_State( State.STATE_IDLE ) ; }
    public void Set_State( State _State )
    {
        switch( _State )
        {
        case State.STATE_IDLE :        
            if( m_csNGUI_Ani_Bomb != null ) {
                m_csNGUI_Ani_Bomb	.Play( 0 , 
                                    csNGUI_Animation.AniWrapMode.ANIWRAP_MODE_FIX , 0 , null ) ;
                 // Each return to idle draws a fresh delay and zeroes the timer, so bores keep
                 // coming at random intervals.
                 m_fDelay_Bore  = Random.Range( 1.5f , 7.5f ) ;
				m_fTime_Bore   = 0f ;
            }
            else {
                csUtil.SetActivate( GUI_Tex_User , true ) ;
            }
            break;
        case State.STATE_BORE :
            if( m_csNGUI_Ani_Bomb != null  ) {
                m_csNGUI_Ani_Bomb	.Play( 1 , 
                                        csNGUI_Animation.AniWrapMode.ANIWRAP_MODE_PINGPONG , 12f ,
                                        new csNGUI_Animation.AniCompleteCB( AniComplete_BoreCB ) ) ;
            }
            break;
        case State.STATE_HIDE :
            // Incremented on every call, so hiding the same bomb twice counts it twice.
            ++csBlockMng.m_nCntBlockBomb ;

            m_csNGUI_Ani_BombBlock.Hide();

            if ( m_csNGUI_Ani_Bomb != null )
                m_csNGUI_Ani_Bomb.Hide();
            else
                csUtil.SetActivate( GUI_Tex_User , false ) ;

            break ;
        }
        

        m_State       = _State ;
    }

    private void AniComplete_BoreCB()
    {
        if( m_csNGUI_Ani_Bomb!=null ) {
            m_csNGUI_Ani_Bomb.Stop() ;
			Set_State( State.STATE_IDLE) ;
        }
    }

    public void Set_Scale( Vector3 _vtScale ) { transform.localScale	= _vtScale ; }
    public void Init_Scale()				  { transform.localScale	= m_vtScale_Default ; }
    public void Rolling_Block()
    {
        m_bIsHideBomb = true;

        Vector3		vtScale	= m_vtScale_Default ;
        // Only x and y shrink to 0.7; z keeps its default value.
        vtScale.x = 0.7f ; 
        vtScale.y = 0.7f ;
        Set_Scale( vtScale ) ;

        if ( m_csNGUI_Ani_Bomb != null )
            m_csNGUI_Ani_Bomb.Hide();
        csUtil.SetActivate( GUI_Tex_User , false ) ;

        m_csNGUI_Ani_BombBlock.Play( 0 , csNGUI_Animation.AniWrapMode.ANIWRAP_MODE_LOOP ,25f , null ) ;
    }

    public void Reload()
    {
        m_bIsHideBomb = false ;

        Init_Scale() ;

        // Integer Random.Range excludes the upper bound, so this yields 0 to MAX_BLOCK_TYPE - 1.
        // The value is stored in a static on csBlockMaker_Product and also picks the block
        // animation to show.
        csBlockMaker_Product.m_nIdxBombBlockType = Random.Range( 0 , csCommon.MAX_BLOCK_TYPE ) ;// 폭탄블럭은 보라,빨강,노랑,초록,하늘 5종류중 하나입니다 (0~6 전체 블럭)
        m_csNGUI_Ani_BombBlock.Play( csBlockMaker_Product.m_nIdxBombBlockType , 
		                            csNGUI_Animation.AniWrapMode.ANIWRAP_MODE_FIX , 0 , null ) ;

        Init_State() ;
    }
}
