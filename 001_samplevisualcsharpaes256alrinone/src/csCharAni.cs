/*
 * Drives a character's animation through idle, bore, select and zombie states, and on request
 * plays a jump tween and spawns a magic effect. Awake caches the optional tk2dAnimatedSprite.
 * Start records the default scale and position and then enters IDLE, so Set_State and
 * Create_Eft_CharMagic depend on Start having run first. Update counts idle time up to a random
 * delay to switch to BORE, and the Bore clip's completion callback returns the character to IDLE.
 * A separate timer in Update brings the character back to IDLE after the jump. When there is no
 * sprite, the states only change transform scale.
 */
using UnityEngine;

/// <summary>
/// 캐릭터 애니매이션.
/// </summary>
public class csCharAni : MonoBehaviour {
	//[ 설정필요 ]
	private const float SCALE_SPR_SELECTED	= 1.2f;
	//----------------
	public GameObject m_pfEftCharMagic;
	
	//----------------
	tk2dAnimatedSprite			m_AniSpr;
	/// <summary>
	/// Starts at the enum default, STATE_IDLE, until Start calls Init_State.
	/// </summary>
	State						m_State;
	/// <summary>
	/// When false, SELECT plays its clip without enlarging the sprite. When there is no sprite, the
	/// transform is enlarged regardless of this flag.
	/// </summary>
	public bool					m_bIsSelect_ZoomIn = true;
	//----------------
	float						m_fDelay_Bore;
	/// <summary>
	/// Seconds spent in IDLE so far. Update compares it with m_fDelay_Bore.
	/// </summary>
	float						m_fTime_Bore;
	//----------------
	Vector3						m_vtScale_Default;
	Vector3						m_vtPos_Default;
	Vector3						m_vtPos_Jump;
	/// <summary>
	/// Non-zero only while a jump started by Create_Eft_CharMagic is running. Update waits until
	/// m_fTime_CharMagic reaches this value.
	/// </summary>
	float						m_fDelay_CharMagic;
	float						m_fTime_CharMagic;
	
	void Awake () 
	{	
		m_AniSpr =  GetComponent<tk2dAnimatedSprite>();
	}
	
	void Start () 
	{
		//------------------------------
		if(m_AniSpr)
			m_vtScale_Default = m_AniSpr.scale;
		else
			m_vtScale_Default = transform.localScale;
		
		//------------------------------
		m_vtPos_Jump = m_vtPos_Default = transform.position;
		// The jump peak is half a unit above the start position, e.g. a start y of 2.0 gives a
		// peak at 2.5.
		m_vtPos_Jump.y = m_vtPos_Default.y + 0.5f;
		
		//------------------------------
		m_fDelay_CharMagic = 0.0f;
		
		Init_State();
	}
	
	void Update () 
	{
		float fDeltaTime = Time.deltaTime;
		
		//-----------------------------------
		//보어 Ani 시간 간격 계산.
		//-----------------------------------
		if(m_State == State.STATE_IDLE && m_AniSpr)
		{
			// Bore timing runs only in IDLE and only when a sprite exists, because only the
			// sprite's completion callback can take BORE back to IDLE.
			m_fTime_Bore += fDeltaTime;
			if(m_fTime_Bore > m_fDelay_Bore )
			{
				Set_State(State.STATE_BORE);
			}	
		}
		
		//-----------------------------------
		//펫의 날뜀이 끝난 후 멈춤 연출.
		//-----------------------------------
		if(m_fDelay_CharMagic > 0) {
			m_fTime_CharMagic += fDeltaTime;

			// Once the delay has passed, a looping ping-pong y-scale tween starts and the state
			// returns to IDLE. Both counters are then zeroed, so this runs once per effect.
			if(m_fTime_CharMagic >= m_fDelay_CharMagic) {
				
				//천천히 숨쉬는듯이 나타냄.
				iTween.ScaleTo(gameObject, iTween.Hash(
				                    "y", 1.04f
				                    , "easeType", iTween.EaseType.linear
				                    , "time", 0.5f
				                    , "loopType", iTween.LoopType.pingPong
				                    ));
				
				Init_State();
				m_fDelay_CharMagic = m_fTime_CharMagic = 0;
			}
		}
				
	}
	
	//기본 상태로 변경.
	public void Init_State()
	{
		Set_State(State.STATE_IDLE);
	}
	
	public State Get_State()
	{
		return m_State;
	}
	
	//캐릭터 상태 설정.
	public void Set_State(State _State, bool _bIsForce = false)
	{
		// While in ZOMBIE, every state change is ignored unless _bIsForce is true, and m_State
		// stays ZOMBIE.
		if( m_State != State.STATE_ZOMBIE || _bIsForce) 
		{
			// The completion callback is cleared first so that an interrupted Bore clip cannot
			// later force the state back to IDLE.
			if(m_AniSpr) 
				m_AniSpr.animationCompleteDelegate = null;
			switch( _State ) 
			{
				case State.STATE_IDLE:                   
					//패턴 변경 Idle변경.
					if(m_AniSpr) 
						m_AniSpr.Play("Idle");
				
					//랜덤 Bore초기화
					m_fDelay_Bore = Random.Range(1, 5);
					// Random.Range with int arguments excludes its maximum, so the bore delay is
					// 1, 2, 3 or 4 seconds.
					m_fTime_Bore = 0;
										
					//스케일을 원래값으로.
					if(m_AniSpr) 
						m_AniSpr.scale = m_vtScale_Default;
					else
						transform.localScale = m_vtScale_Default;
					break;
				
				case State.STATE_BORE:
					if(m_AniSpr) {
						m_AniSpr.Play("Bore");
						//애니메이션 종료.
						m_AniSpr.animationCompleteDelegate = Delegate_BoreComplete;
					}
					break;
				
				case State.STATE_SELECT:
					// SELECT scales to 1.2 times the default, e.g. a default of (1,1,1) becomes
					// (1.2,1.2,1.2).
					if(m_AniSpr) {
						m_AniSpr.Play("Select");
						//선택시 확대.
						if(m_bIsSelect_ZoomIn) 
							m_AniSpr.scale = m_vtScale_Default * SCALE_SPR_SELECTED;
					}
					else
						transform.localScale = m_vtScale_Default*SCALE_SPR_SELECTED;
					break;
				
				case State.STATE_ZOMBIE:
					// ZOMBIE resets the sprite scale, but when there is no sprite it leaves the
					// transform untouched.
					if(m_AniSpr) {
						m_AniSpr.Play("Zombie");
						m_AniSpr.scale = m_vtScale_Default;
					}
					break;
			}
			
			m_State = _State;
		}
	}
	
	//캐릭터 매직 이펙트 생성.
	public void Create_Eft_CharMagic(bool _bIsPetJump = true)
	{
		// Does nothing when there is no effect prefab or while the character is ZOMBIE.
		if( m_pfEftCharMagic != null && m_State != State.STATE_ZOMBIE )
		{
			//펫이 이펙트 표시 하기 위해 움직이는 연출.
			if(_bIsPetJump)
			{
				//펫이 움직이는 Tween.
				//--------------------------------------------------------------------------
				//1. 눌러지는 연출.
				//--------------------------------------------------------------------------
				iTween.ScaleTo(gameObject, iTween.Hash(
				                    "x", SCALE_SPR_SELECTED
				                    , "y", 0.8f
				                    , "easeType", iTween.EaseType.linear
				                    , "time", 0.2f
				               	));
				//--------------------------------------------------------------------------
				//2. 늘어나며 띄옴(늘어날 때 위로 뜸)
				//한번 튀어 오를 때.
				//--------------------------------
				iTween.ScaleTo( gameObject, iTween.Hash(
				                    "x", 1.6f
				                    , "y", 1.95f
				                    , "easeType", iTween.EaseType.linear
				                    , "time", 0.5f
				                    , "delay", 0.2f
				               	));
				//멈춤.
				iTween.ScaleTo( gameObject, iTween.Hash(
				                    "x", 1
				                    , "y", 1
				                    , "easeType", iTween.EaseType.linear
				                    , "time", 0.5f
				                    ,"delay", 0.7f
				               	));
				//위로.
				iTween.MoveTo(gameObject, iTween.Hash(
				              "position", m_vtPos_Jump
				              ,"easeType", iTween.EaseType.easeOutQuad
				              ,"time", 0.5f
				              ,"delay", 0.2f
				              ));
				//아래로.
				iTween.MoveTo(gameObject, iTween.Hash(
				              "position", m_vtPos_Default
				              ,"easeType", iTween.EaseType.easeInQuad
				              ,"time", 0.5f
				              ,"delay", 0.8f
				              ));
				//--------------------------------------------------------------------------
				//3. 종료시 복귀 연출.
				//--------------------------------------------------------------------------
				//눌러지는 연출.
				iTween.ScaleTo(gameObject, iTween.Hash(
				                    "x", SCALE_SPR_SELECTED
				                    , "y", 0.8f
				                    , "easeType", iTween.EaseType.linear
				                    , "time", 0.2f
				                    ,"delay", 1.3f
				               	));
				//복귀.
				iTween.ScaleTo( gameObject, iTween.Hash(
				                    "x", 1
				                    , "y", 1
				                    , "easeType", iTween.EaseType.linear
				                    , "time", 0.2f
				                    ,"delay", 1.5f
				               	));
			}
			
			//--------------------------------------------------------------------------
			//캐릭터 위치에 매직이펙트 생성.
			//--------------------------------------------------------------------------
			m_fDelay_CharMagic = 1.3f;		//튕기는 Tween 동안 Init_State 방지.
			// The tweens above run on fixed delays: squash from 0 to 0.2 s, stretch and rise from
			// 0.2 to 0.7 s, settle from 0.7 to 1.2 s, fall from 0.8 to 1.3 s, squash again from
			// 1.3 to 1.5 s and restore from 1.5 to 1.7 s. Resetting the timer here means a
			// repeated call waits a fresh 1.3 s.
			m_fTime_CharMagic = 0;
				
			Vector3 vtPos_Eft = transform.position;
			// The offsets scale with the default scale, e.g. a scale of (2,2,2) places the effect
			// 0.05 higher and 0.42 further along z.
			vtPos_Eft.y += 0.025f * m_vtScale_Default.y;
			vtPos_Eft.z += 0.21f * m_vtScale_Default.z;
			GameObject CharMagic = (GameObject)Instantiate( m_pfEftCharMagic, vtPos_Eft, Quaternion.identity );
			// The spawned effect is tilted 330 degrees around the world X axis.
			CharMagic.transform.Rotate(Vector3.right, 330, Space.World);
		}
	}
	
	//애니매이션 종료.
	void Delegate_BoreComplete(tk2dAnimatedSprite _AniSpr, int _nClipID)
	{		
		// The sprite calls this when the Bore clip ends, because Set_State(STATE_BORE) registered
		// it.
		Set_State(State.STATE_IDLE);
	}
	
	
	//Ani Clip --------------------------------------
	public enum State
	{
		/// <summary>
		/// IDLE has value 0, which makes it the default of m_State.
		/// </summary>
		STATE_IDLE,
		STATE_BORE,
		STATE_SELECT,
		STATE_ZOMBIE,
	}
}
