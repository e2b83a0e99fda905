/*
 * Runs the gacha shop sequence as a small state machine. NetReq_GachaShop posts the payment item
 * code to the server, and the reply stores the prize code and amount and enters READY. Set_State
 * swaps the per-frame handler that Update calls. Play then goes READY → PLAY → BOOM → RESULT.
 * READY charges the price, PLAY turns device shaking and machine landings into break counts, BOOM
 * plays a timed reveal, and RESULT grants the prize. The position vector and the timing fields are
 * shared across the states, so each state sets the parts it needs before spawning effects.
 */
using UnityEngine;

/// <summary>
/// 
/// 뽑기 상점
/// 
/// </summary>
public class csGachaShopMng : MonoBehaviour {

  #region SYSTEM

  /// <summary>
  /// JSON keys read from the gacha response: the prize item code and the prize amount.
  /// </summary>
  const string STR_ITEM_CODE = "PrizeCode";
  const string STR_ITEM_NUM = "PrizeAmount";
  
  //! 상태
  public enum State {
    NONE,
    READY,
    PLAY,
    BOOM,
    RESULT,
  }
  
  //! 가챠볼 인덱스
  public enum GachBallIndex {
    /// <summary>
    /// Start offsets of each ball group within the ball arrays; Get_IdxSelectedItem adds the item's
    /// position inside its group to one of these.
    /// </summary>
    PET_NORMAL = 0,
    PET_RARE = 5,
    PET_LEGEND = 10,
    ITEM = 15,
    MAX = 19,
  }

  /// <summary>
  /// The shop reaches BOOM on the break after this many, so the machine takes eleven breaks in all;
  /// m_sprAryBroken needs this many entries.
  /// </summary>
  private const int MAX_BROKEN = 10;
  private const int MAX_GACHA_BALL = (int)GachBallIndex.MAX;
  /// <summary>
  /// A break is added once this many machine landings have been counted since the last landing
  /// break; with 1, every landing after the first one breaks.
  /// </summary>
  private const int MAX_BROKEN_JUMP_CNT = 1;
  /// <summary>
  /// Seconds a landing stays latched before the next landing can be counted, so one bottom of the
  /// bob is not counted on several frames.
  /// </summary>
  private const float MAX_DELAY_CHECK_JUMP = 0.5f;
  /// <summary>
  /// Summed accelerometer change that counts as one break from shaking.
  /// </summary>
  private const float MAX_SIZE_ACCEL = 10f;

  /// <summary>
  /// Set in Awake so other components can reach the active shop instance.
  /// </summary>
  public static csGachaShopMng m_Inst = null;
  public static csAppMng m_csAppMng = null;
  
  private delegate void Update_StateCB();
  
  #endregion //SYSTEM

  #region INSPECTOR

  //! 기계
  public GameObject m_objMachine = null;
  //! 강제 추진기
  public GameObject m_objForcer = null;
  //! 파괴
  public GameObject m_objBroken = null;
  //! 파괴 이미지
  public GameObject[] m_sprAryBroken = new GameObject[MAX_BROKEN];
  //! 그림자
  public GameObject m_sprShadow = null;
  //! 공
  public GameObject m_objBall = null;
  //! 가챠볼들
  public GameObject[] m_objAryGachaBall = new GameObject[MAX_GACHA_BALL];
  //! 얻은 공
  public GameObject m_objGettingBall = null;
  //! 얻은 공 들
  public GameObject[] m_objAryGettingBall = new GameObject[MAX_GACHA_BALL];
  //! 얻은 아이템
  public GameObject m_objGettingItem = null;
  //! 얻은 아이템 들
  public GameObject[] m_objAryGettingItem = new GameObject[MAX_GACHA_BALL];
  //! 얻은 아이템 메세지
  public GameObject m_lblGettingItemMsg = null;
  //! 공 폭팔
  public GameObject m_objOpenBall = null;
  //! 뚫는 이펙트
  public GameObject m_pfEft_CharMagic = null;
  //! UI 버튼들
  public GameObject m_uiBtns = null;
  //! 조명
  public GameObject m_objEft_Bling = null;
  //! FireWork
  public GameObject m_pfEft_FireWork = null;
  //! 브레이크 거품
  public GameObject m_pfEft_BreakBoom = null;
  //! 미니 거품
  public GameObject m_pfEft_MiniBoom = null;
  //! 포인트 라이트
  public GameObject m_objPinLight = null;
  //! 발
  public GameObject m_pfEft_Foot = null;
  private Vector3 m_vtPos_FootLeft;
  private Vector3 m_vtPos_FootRight;

  //! 리트라이 버튼
  public GameObject m_btnRetry = null;
  
  #endregion //INSPECTOR
  
  #region VARIABLE
  
  //! 상태
  public static State m_State = State.NONE;
  /// <summary>
  /// Per-frame handler for the current state; it is null in NONE, so Update does nothing until a
  /// request finishes.
  /// </summary>
  private Update_StateCB Update_State = null;
  //! 진행시간 / 지정시간
  private float m_DestTime = 0f, m_FlowTime = 0f;
  
  private Vector3 m_vtPos;
  //! 파괴횟수
  private int m_nCntBroken;
  //! 점프 체크 여부
  private bool m_bIsCheckedJump;
  //! 점프 횟수
  private int m_nJumpCnt;
  //! 총 점프 횟수
  private int m_nTotalJumpCnt;
  //! 점프 체크 시간
  private float m_Time_CheckJump;
  //! 가챠볼 소리 감격
  private float m_Delay_Snd_GachaBall;
  //! 가챠볼 소리 시간
  private float m_Time_Snd_GachaBall;
  //! 스텝
  private int m_nStep;
  //! 감속
  private float m_fSize_Accel;
  //! 감지 벡터
  private Vector3 m_vtAccel_Old;

  /// <summary>
  /// The item used to pay. GOLD takes the gold price, and any other code takes the coupon price.
  /// </summary>
  public csCommon.ItemCode m_PriceItemCode = csCommon.ItemCode.NONE;
  public csCommon.ItemCode m_GachaRew_ItemCode = csCommon.ItemCode.NONE;
  public int m_nGachaRew_ItemNum = 0;
  /// <summary>
  /// Index into the getting-ball and getting-item arrays of the single object shown during the
  /// reveal.
  /// </summary>
  private int m_nIdxSelectedGachaBall;
  
  #endregion //VARIABLE
  
  #region UNITY
  
  private void Awake() {
    m_Inst = this;
  }
  
  // Use this for initialization
  private void Start () {
    // Needs an object tagged AppMng with a csAppMng component in the scene; without one, this line
    // throws.
    m_csAppMng = GameObject.FindWithTag("AppMng").GetComponent<csAppMng>();

    Set_State(State.NONE);
  }
  
  // Update is called once per frame
  private void Update () {
    if (Update_State != null)
      Update_State();
  }
  
  #endregion //UNITY
  
  #region FUNCTION
  
  //! 뽑기 샵에 대한 요청
  public void NetReq_GachaShop(csCommon.ItemCode _PriceItemCode) {
    // Clears the last prize first, so a failed request does not leave an old reward behind.
    m_PriceItemCode = _PriceItemCode;
    m_GachaRew_ItemCode = csCommon.ItemCode.NONE;
    m_nGachaRew_ItemNum = 0;

    WWWForm _wForm = new WWWForm();
    _wForm.AddField("payItemCode", (int)_PriceItemCode);

    // Only a successful reply reaches OnComplete_GachaShop; nothing here changes state on failure.
    csAppMng.m_csNetMng.Connect(csNetMng.m_strServerURL + "/Gacha/RequestGacha", _wForm, OnComplete_GachaShop, null, "Connecting...", string.Empty, false);
  }

  //! 뽑기 샵에 대한 응답
  private void OnComplete_GachaShop(SimpleJSON.JSONNode root) {
    // A missing key reads as 0, which gives item code 0 and amount 0.
    m_GachaRew_ItemCode = (csCommon.ItemCode)root[STR_ITEM_CODE].AsInt;
    m_nGachaRew_ItemNum = root[STR_ITEM_NUM].AsInt;

    Set_State(State.READY);
  }
  
  //! 선택된 아이템 => 인덱스
  private int Get_IdxSelectedItem(csCommon.ItemCode _ItemCode) {
    // ITEM
    if ((int)_ItemCode < (int)csCommon.ItemCode.PET_NM_0) {
      // Items come before pets, and item code 1 maps to the first item ball: code 1 → 15 + 0 = 15.
      return (int)GachBallIndex.ITEM + ((int)_ItemCode - 1);
    }
    // PET
    else if ((int)_ItemCode < 10001) {
      int nOffset = (int)GachBallIndex.PET_LEGEND;
      csCommon.ItemCode _StartCode = csCommon.ItemCode.PET_LG_0;

      // The pet range is picked by comparing against the start codes; for example, PET_RA_0 + 2 →
      // 5 + 2 = 7.
      if ((int)_ItemCode < (int)csCommon.ItemCode.PET_RA_0) {
        nOffset = (int)GachBallIndex.PET_NORMAL;
        _StartCode = csCommon.ItemCode.PET_NM_0;
      } else if ((int)_ItemCode < (int)csCommon.ItemCode.PET_LG_0) {
        nOffset = (int)GachBallIndex.PET_RARE;
        _StartCode = csCommon.ItemCode.PET_RA_0;
      }

      int nDif = (int)_ItemCode - (int)_StartCode;
      return nOffset + nDif;
    }

    // Codes of 10001 and above fall back to index 18, the last slot.
    return (int)GachBallIndex.MAX - 1;
  }

  //! 상태 정의
  public void Set_State(State _State) {
    // Resetting the handler, timer and step first means each state starts its timing from zero.
    m_State = _State;
    Update_State = null;
    m_FlowTime = 0f;
    m_nStep = 0;

    switch (m_State) {
      case State.NONE:
      // Foot effect spawn points, symmetric around x = 0; they are set here and used during PLAY.
      m_vtPos_FootLeft = new Vector3(-1.78f, -2.95f, 26f);
      m_vtPos_FootRight = new Vector3(1.78f, -2.95f, 26f);
        break;

      // 레디
      case State.READY: {
          Update_State = Update_State_Ready;

          // 가격 만큼 아이템 태우기
          csDoc.Take_Item(m_PriceItemCode, -(m_PriceItemCode == csCommon.ItemCode.GOLD ? csBalance.GACHASHOP_PRICE_GOLD : csBalance.GACHASHOP_PRICE_COUPON), false, false);
          
          m_nIdxSelectedGachaBall = Get_IdxSelectedItem(m_GachaRew_ItemCode);
          
          // Length of the intro in seconds before shaking starts.
          m_DestTime = 1.9f;

          m_objEft_Bling.SetActiveRecursively(true);
  
          m_uiBtns.SetActiveRecursively(false);

          m_csAppMng.Play_Sound(csSoundMng.List.SND_VOICE_GACHA_START, false);
      } break;
      
      // 흔들기
      case State.PLAY: {
          Update_State = Update_State_Play;
          
          // Interval between fireworks. RESULT never sets m_DestTime, so it reuses this 0.2 s.
          m_DestTime = 0.2f;
          
          m_vtPos = Vector3.zero;
          m_vtPos.z = 29f;
          
          m_nCntBroken = 0;
          
          m_bIsCheckedJump = false;
          m_nTotalJumpCnt = 0;
          m_nJumpCnt = 0;
          m_Time_CheckJump = 0f;
          
          m_Delay_Snd_GachaBall = 0.1f;
          m_Time_Snd_GachaBall = 0f;
    
          m_objBroken.active = true;
          
          m_objPinLight.SetActiveRecursively(true);

          m_objForcer.SetActiveRecursively(true);
          // The endless ping-pong bob moves the machine down to its start height, and
          // Update_State_Play counts each of those low points as a landing.
          iTween.MoveBy(m_objMachine, iTween.Hash("y", 1, "easeType", iTween.EaseType.easeInQuart, "time", 0.3f, "delay", 0.1f, "loopType", iTween.LoopType.pingPong));

          m_csAppMng.Play_Sound(csSoundMng.List.SND_BGM_FEVER, true);

          m_fSize_Accel = 0f;
          // Seeds the previous reading, so the first frame does not add the full acceleration
          // magnitude as shake.
          m_vtAccel_Old = Input.acceleration;

      } break;
      
      // 폭발
      case State.BOOM: {
          m_csAppMng.Play_Sound(csSoundMng.List.SND_EFT_KING_BOMB, false);

          Update_State = Update_State_Boom;

          m_objMachine.SetActiveRecursively(false);
          m_sprShadow.active = false;
          
          m_vtPos.x = 0f;
          m_vtPos.y = -0.4f;
          m_vtPos.z = 22f;
          
          // The explosion centre sits at z 22; the z is then moved to 17 so the burst effect is
          // drawn in front.
          csUtil.Explode(0.1f, m_vtPos, 2.5f, "GachaBall");
          
          m_vtPos.z = 17f;
          Instantiate(m_pfEft_BreakBoom, m_vtPos, Quaternion.identity);
      } break;
      
      // 결과
      case State.RESULT: {
          Update_State = Update_State_Result;
          
          m_btnRetry.SetActiveRecursively(true);
          m_lblGettingItemMsg.active = true;
          m_lblGettingItemMsg.GetComponent<UILabel>().text = csCommon.GetMsg_GettingItem(m_GachaRew_ItemCode, m_nGachaRew_ItemNum);
          
          m_vtPos.z = 29f;
          
          m_csAppMng.Play_Sound(csSoundMng.List.SND_VOICE_WOW, false);
          
          // 아이템 추가
          csDoc.Take_Item(m_GachaRew_ItemCode, m_nGachaRew_ItemNum, false, false);
      } break;
    }
  }
  
  //! 업데이트(레디)
  private void Update_State_Ready() {
    m_FlowTime += Time.deltaTime;
    
    if (m_FlowTime >= m_DestTime)
      Set_State(State.PLAY);
  }
  
  //! 업데이트(흔들기)
  private void Update_State_Play() {
    float fElapsedTime = Time.deltaTime;
    
    m_FlowTime += fElapsedTime;
    
    if (m_FlowTime >= m_DestTime) {
      // Fireworks land at a random point in the box x ∈ [-2.5, 2.5], y ∈ [-0.6, 4.2].
      m_vtPos.x = Random.Range(-2.5f, 2.5f);
      m_vtPos.y = Random.Range(-0.6f, 4.2f);
      Instantiate(m_pfEft_FireWork, m_vtPos, Quaternion.identity);
      
      m_FlowTime = 0f;
    }
    
    m_Time_Snd_GachaBall += fElapsedTime;
    if (m_Time_Snd_GachaBall > m_Delay_Snd_GachaBall) {
      m_csAppMng.Play_Sound(csSoundMng.List.SND_EFT_BLOCK_NOISE, false);
      
      // A new random gap of 0.1–0.3 s is drawn after each noise, so the rattling sound is
      // irregular.
      m_Delay_Snd_GachaBall = Random.Range(0.1f, 0.3f);
      m_Time_Snd_GachaBall = 0f;
    }
    
    // 감지기
    Vector3 vtAccel = Input.acceleration;
    // Shaking adds up the distance between consecutive readings, so how often the device is shaken
    // matters, not the tilt it is held at.
    float fSizeAccel = Vector3.Distance(vtAccel, m_vtAccel_Old);
    
    m_fSize_Accel += fSizeAccel;
    m_vtAccel_Old = vtAccel;
    
    if (m_fSize_Accel >= MAX_SIZE_ACCEL) {
      Add_CntBreak();
      m_fSize_Accel = 0f;
    }
    
    // The machine counts as landed at or below y 0.02. The latch and the break cap stop counting
    // after the last break.
    if ( m_objMachine.transform.position.y <= 0.02f && !m_bIsCheckedJump && m_nCntBroken <= MAX_BROKEN ) {
      m_csAppMng.Play_Sound(csSoundMng.List.SND_EFT_BLOCK_BOOM, false);
      
      m_Time_CheckJump = 0f;
      m_bIsCheckedJump = true;
      
      m_nTotalJumpCnt += 1;
      m_nJumpCnt += 1;
      
      // The first landing is skipped. From the second on, each landing adds a break because the
      // jump threshold is 1.
      if (m_nTotalJumpCnt > 1) {
        if (m_nJumpCnt >= MAX_BROKEN_JUMP_CNT) {
          // 파괴 발 이펙트
          if (m_nCntBroken < MAX_BROKEN) {
            Instantiate(m_pfEft_Foot, m_vtPos_FootLeft, Quaternion.identity);
            Instantiate(m_pfEft_Foot, m_vtPos_FootRight, Quaternion.identity);
          }
          
          Add_CntBreak();
          m_nJumpCnt = 0;
        }
      }
    } else if (m_bIsCheckedJump) {
      m_Time_CheckJump += fElapsedTime;
      if (m_Time_CheckJump >= MAX_DELAY_CHECK_JUMP) {
        m_bIsCheckedJump = false;
      }
    }
  }
  
  //! 업데이트(폭발)
  private void Update_State_Boom() {
    m_FlowTime += Time.deltaTime;
    
    // Steps run in order: show the ball (0.2 s), open it to show the item (1.7 s), magic effect
    // (0.2 s), then RESULT (0.5 s). Each step resets the timer.
    switch (m_nStep) {
      // 폭발 후 개봉되었습니다. - 바구니 지연
      case 0: {
        if ( m_FlowTime >= 0.2f ) {
          m_objGettingBall.active = true;

          for (int i = 0; i < MAX_GACHA_BALL; i++) {
            // Only the selected prize ball stays active, and every other one is hidden.
            m_objAryGettingBall[i].SetActiveRecursively(i == m_nIdxSelectedGachaBall);
          }
        
          m_FlowTime = 0f;
          m_nStep++;
        }
      } break;
      
      // 빵빠레 지연
      case 1: {
        if (m_FlowTime >= 1.7f) {
          m_objBall.SetActiveRecursively(false);
          m_objGettingBall.SetActiveRecursively(false);

          m_vtPos.y = -0.1f;
          Instantiate(m_pfEft_MiniBoom, m_vtPos, Quaternion.identity);
          m_csAppMng.Play_Sound(csSoundMng.List.SND_EFT_BOMB, false);
          
          m_vtPos.y = -0.4f;
          m_objOpenBall.SetActiveRecursively(true);
          m_objGettingItem.active = true;

          for (int i = 0; i < MAX_GACHA_BALL; i++) {
            m_objAryGettingItem[i].SetActiveRecursively(i == m_nIdxSelectedGachaBall);
          }
          
          m_FlowTime = 0f;
          m_nStep++;
        }
      } break;
      
      // 블랙홀 이펙트 지연
      case 2: {
        if (m_FlowTime >= 0.2f) {
          m_vtPos.z = 19f;
          Instantiate( m_pfEft_CharMagic, m_vtPos, Quaternion.identity );
          m_csAppMng.Play_Sound( csSoundMng.List.SND_EFT_BLACKHALL, false );
          
          m_FlowTime = 0f;
          m_nStep++;
        }
      } break;

      // 결과 지연
      case 3: {
        if (m_FlowTime >= 0.5f)
          Set_State(State.RESULT);
      } break;
    }
  }
  
  //! 업데이트(결과)
  private void Update_State_Result() {
    m_FlowTime += Time.deltaTime;
    
    if (m_FlowTime >= m_DestTime) {
      m_vtPos.x = Random.Range(-2.5f, 2.5f);
      m_vtPos.y = Random.Range(-0.6f, 4.2f);
      Instantiate(m_pfEft_FireWork, m_vtPos, Quaternion.identity);
      
      m_FlowTime = 0f;
    }
  }
  
  //! 파괴 횟수 증가
  private void Add_CntBreak() {
    m_nCntBroken += 1;
    
    // Counts 1–10 show broken sprites 0–9, and count 11 starts BOOM.
    if (m_nCntBroken > MAX_BROKEN)
      Set_State(State.BOOM);
    else {
      m_sprAryBroken[m_nCntBroken - 1].active = true;
      
      int nMaxSnd = 8;
      
      int nIdxAryBrokenSnd = Mathf.Min(m_nCntBroken, nMaxSnd) - 1;
      // The sound offset falls as breaks grow: count 1 gives index 0 and plays TOUCH_8 + 7, and
      // counts of 8 or more play TOUCH_8 itself.
      m_csAppMng.Play_Sound(csSoundMng.List.SND_EFT_BLOCK_TOUCH_8 + (nMaxSnd - 1) - nIdxAryBrokenSnd, false);
    }
  }
  
  #endregion //FUNCTION
}
