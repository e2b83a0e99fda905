/*
 * Drives one touchable puzzle block: it finds the shared block manager and game cursor, shows or
 * hides its block, glow and coin child sprites, and keeps the manager's per-kind and per-type
 * counters in step as it is selected, deselected or destroyed. The six-argument Init scales the
 * block, sets its flags and then runs the parameterless Init, which resets selection and visuals.
 * Touch input enters through Enter_Touch, which starts a chain, extends it to a same-type block in
 * range, or steps it back by one block. Selected and Selected_Boom update the counts and move the
 * cursor's target.
 */
using UnityEngine;
using System.Collections.Generic;

public class csBlock : MonoBehaviour
{
    // 스프라이트 : 트리거 발동 후 발광 표현
    private const string CHILD_NAME_SPR_BLOCK = "2_Spr_Block";

    // 에니 스프라이트 : 트리거 발동 후 발광 표현
    private const string CHILD_NAME_ANISPR_EFT = "4_AniSpr_Eft";

    // 에니 스프라이트 : 코인 수거 연출
    private const string CHILD_NAME_ANISPR_COIN = "5_AniSpr_Coin";




    // 폭발캐릭터 얼굴 회전 스피드
    private const float ROT_SPEED_RUNAWAY_CHAR = 220;


    private csBlockMng m_csBlockMng;


    // 커서
    private GameObject m_objGameCursor;
    private csGameCursor m_csGameCursor;


    public GameObject m_objSprBomb;
    public GameObject m_objTexHelperProfile;


    // 폭발 캐릭터 얼굴
    public GameObject m_pfRunAway_Char;


	// Block Char
    private csCharAni m_csCharAni;

    private GameObject m_sprBlock;
    private GameObject m_anisprEft;
    private GameObject m_anisprCoin;


    [HideInInspector]
    public float m_fScale;

    [HideInInspector]
    public int m_nType;
    [HideInInspector]
    public bool m_bIsSameBlock;
    [HideInInspector]
    public bool m_bIsKingBomb;
    public bool m_bIsBomb;
    [HideInInspector]
    public bool m_bIsGold;
    /// <summary>
    /// False until the first Update has applied the gold state to the coin child.
    /// </summary>
    private bool m_bIsCheckCoin;

    [HideInInspector]
    public GameObject m_objPrevBlock;
    [HideInInspector]
    public csBlock m_csPrevBlock;

	// 선택된 상태
    [HideInInspector]
    public bool m_bIsSelected;



    //=============================================================================
    // 초기화
    //=============================================================================
    void Awake()
    {
        // The manager is found in Awake so OnDestroy and the six-argument Init can use it even if
        // they run before Start.
        m_csBlockMng = GameObject.FindWithTag("BlockMaker").GetComponent<csBlockMng>();
    }

    void Start()
    {
        // Cursor
        m_objGameCursor = GameObject.FindWithTag("GameCursor");
        m_csGameCursor = m_objGameCursor.GetComponent<csGameCursor>();


        // A bomb block shows only one of its two faces, chosen by the helper flag, and takes its
        // animation from whichever face is active.
        if (m_bIsBomb)
        {
            csUtil.SetActivate(m_objSprBomb, !csHelperMng.m_bIsUse);
            csUtil.SetActivate(m_objTexHelperProfile, csHelperMng.m_bIsUse);

            if (csHelperMng.m_bIsUse)
                m_csCharAni = m_objTexHelperProfile.GetComponent<csCharAni>();
            else
                m_csCharAni = m_objSprBomb.GetComponent<csCharAni>();
        }
        else
            m_csCharAni = GetComponentInChildren<csCharAni>();



        // Eft: 스프라이트           
        m_anisprEft = transform.Find(CHILD_NAME_ANISPR_EFT).gameObject;
        // The glow and block children must exist, because a null from Find makes .gameObject
        // throw; the coin child is optional.
        m_anisprEft.active = false;


        // Coin: 에니 스프라이트
        Transform anisprCoin = transform.Find(CHILD_NAME_ANISPR_COIN);
        if (anisprCoin)
        {
            m_anisprCoin = anisprCoin.gameObject;
            m_anisprCoin.active = false;
        }
        else
            m_anisprCoin = null;

        m_bIsCheckCoin = false;



        m_sprBlock = transform.Find(CHILD_NAME_SPR_BLOCK).gameObject;
    }


    //=============================================================================
    // 업데이트
    //=============================================================================
    void Update()
    {
        // Placement: Check Coin
        if (m_bIsCheckCoin == false)
        {
            // Runs once, on the first frame: if Init ran before Start had found the coin child,
            // its coin visibility was skipped there, so it is applied here from m_bIsGold.
            if (m_anisprCoin)
                m_anisprCoin.active = m_bIsGold;

            m_bIsCheckCoin = true;
        }


        // A block that falls below y = -3.5 is removed, and OnDestroy then lowers the manager's
        // counters.
        if (transform.position.y < -3.5f)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The push is applied in FixedUpdate, once per physics step, for as long as the block stays
    /// under the limit; ForceMode.Force scales it by the step time.
    /// </summary>
    void FixedUpdate()
    {
        // 자이로일 경우에만 체크
        if (csShake.m_bIsGameZyro)
        {
            // 한계선 아래일 경우, 검은 고리로 이동
            if (transform.position.y < csBlockMng.LIMIT_ZYRO_Y)
            {
                // 중력의 반대 방향으로 이동 (Z축으로 이동 불가)
                rigidbody.AddForce(csShake.m_vtAryMove_World[csShake.SCENE_IDX_GAME], ForceMode.Force);
            }
        }
    }


    //=============================================================================
    // 블럭 파괴 시
    //=============================================================================
    void OnDestroy()
    {
        // Each flag set on this block lowers the matching manager counter, while the total and the
        // per-type count always drop by one, so m_nType must be a valid index into
        // m_nAryBlockTypeCnt.
        if (m_bIsSameBlock)
            m_csBlockMng.m_BLOCK_NumSameBlock--;

        if (m_bIsKingBomb)
            m_csBlockMng.m_BLOCK_NumKingBomb--;

        if (m_bIsBomb)
            m_csBlockMng.m_BLOCK_NumBomb--;

        if (m_bIsGold)
            m_csBlockMng.m_BLOCK_NumGold--;

        m_csBlockMng.m_CntTotalBlock--;

        csBlockMng.m_nAryBlockTypeCnt[m_nType]--;
    }




    //=============================================================================
    // 초기화
    //=============================================================================
    public void Init()
    {
        // 이전 블록 없도록
        m_objPrevBlock = null;
        // The references below can still be null if this runs before Start has looked them up,
        // which is why each one is checked.
        m_csPrevBlock = null;


        // "선택" 상태 초기화
        m_bIsSelected = false;



        // Skin일 경우: Idle로 설정
        if (m_bIsBomb)
        {
            csUtil.SetActivate(m_objSprBomb, !csHelperMng.m_bIsUse);
            csUtil.SetActivate(m_objTexHelperProfile, csHelperMng.m_bIsUse);
        }

        if (m_csCharAni)
            m_csCharAni.Set_State(csCharAni.State.STATE_IDLE, false);


        // Spr: 블럭 스프라이트
        if (m_sprBlock)
            m_sprBlock.active = true;

        // Eft: 에니 스프라이트
        if (m_anisprEft)
            m_anisprEft.active = false;

        // Coin: 에니 스프라이트
        if (m_anisprCoin)
            m_anisprCoin.active = m_bIsGold;
    }

    public void Init(float _fScale, int _nType, bool _bIsBomb, bool _bIsGold, bool _bIsSameBlock, bool _bIsKingBomb)
    {
        // Only x and y are multiplied, and by the current scale, so calling this twice compounds:
        // a scale of (1, 1, 1) with _fScale 0.8 becomes (0.8, 0.8, 1), then (0.64, 0.64, 1).
        Vector3 vtScale = this.transform.localScale;
        vtScale.x *= _fScale;
        vtScale.y *= _fScale;
        this.transform.localScale = vtScale;

        m_fScale = _fScale;

        m_nType = _nType;

        m_bIsSameBlock = _bIsSameBlock;
        m_bIsKingBomb = _bIsKingBomb;

        m_bIsBomb = _bIsBomb;

        m_bIsGold = _bIsGold;
        // The gold counter is raised here and lowered again in OnDestroy.
        if (m_bIsGold)
            m_csBlockMng.m_BLOCK_NumGold++;


        Init();
    }




    //=============================================================================
    // 선택, 해제
    //=============================================================================
    // Add=true: 선택, false: 해제
    public void Selected(bool _bIsTouch, bool _bIsAdd = true, GameObject _objPrevBlock = null)
    {
        // 선택
        if (_bIsAdd)
        {
            // 이전: 블럭 저장
            m_objPrevBlock = _objPrevBlock;
            // The previous block is the chain link that Enter_Touch checks to detect a step
            // backwards.
            if (m_objPrevBlock)
                m_csPrevBlock = m_objPrevBlock.GetComponent<csBlock>();
            else
                m_csPrevBlock = null;


            Selected_Boom(_bIsTouch);
        }

        // 해제 (Selected Cursor 일 경우에만 실행, 제외: 포폭 조건 충족 블럭)
        else
        {
            // Deselection resets the cursor's current target, which is the most recently selected
            // block and not necessarily this one; the counts then drop, and the cursor target
            // moves to this block below, so the chain loses its last block.
            m_csGameCursor.m_csTargetBlock.Init();

            m_csBlockMng.m_BLOCK_NumSelected--;

            if (m_csGameCursor.m_csTargetBlock.m_bIsBomb || m_csGameCursor.m_csTargetBlock.m_bIsSameBlock || m_csGameCursor.m_csTargetBlock.m_bIsKingBomb)
                m_csBlockMng.m_BLOCK_NumSelectedBoomType--;

            csBlockMng.m_nAryCnt_BoomedBlockType[m_nType]--;
        }


        // sfx: 콤보 블록 터지는 시퀀스에 따른 사운드
        int nNum_SND_COMBO_BOOM1 = Mathf.Min(m_csBlockMng.m_BLOCK_NumSelected, 8) - 1; // 최대 9가지 소리
        // The sound index counts backwards from the first touch sound: 3 selected gives an offset
        // of 2, 10 is capped to 7, and 0 would give -1, one entry past the first.
        csGameMng.m_csAppMng.Play_Sound(csSoundMng.List.SND_EFT_BLOCK_TOUCH_1 - nNum_SND_COMBO_BOOM1, false);



        m_csGameCursor.SetTargetBlock(transform.gameObject);
    }

    // 폭발 블럭 체크
    public void Selected_Boom(bool _bIsTouch)
    {
        // An already selected block is ignored, so its counters rise only once per selection.
        if (m_bIsSelected == false)
        {
            // 터치가 아닐 경우: 폭발 타입 블럭은 제외
            if ( (_bIsTouch == false) &&
                ( m_bIsSameBlock || m_bIsKingBomb || m_bIsBomb ) )
                return;



            m_bIsSelected = true;

            if (m_csCharAni)
                m_csCharAni.Set_State(csCharAni.State.STATE_SELECT, false);


            m_anisprEft.active = true;
            m_sprBlock.active = false;


            m_csBlockMng.m_BLOCK_NumSelected++;

            if (m_bIsBomb || m_bIsSameBlock || m_bIsKingBomb)
                m_csBlockMng.m_BLOCK_NumSelectedBoomType++;

            // The count is checked after the increment, so 1 means this is the first selected
            // black-hole block, and its position becomes the effect point.
            csBlockMng.m_nAryCnt_BoomedBlockType[m_nType]++;

            // 블랙홀 연출: 첫번째 선택된 폭발블럭 좌표를 구함
            if
                (
                (csBlockMng.m_nAryCnt_BoomedBlockType[m_nType] == 1) &&
                (m_nType == (int)csBlock_Type.TYPE_BLOCK_BLACKHOLE)
                )
            {
                m_csBlockMng.m_vtPosBlackHall = this.transform.position;
            }
        }
    }

    //=============================================================================
    #region 선택 상태에서 다른 블럭 터치 시
    public void Enter_Touch()
    {
        // Touching a selected block deselects only when it is the previous block of the current
        // target, meaning the touch slid back one step; NumSelected must exceed 1, so the lone
        // first block stays selected.
        if (m_bIsSelected == true)
        {
            // 1초과 블럭
            if (m_csBlockMng.m_BLOCK_NumSelected > 1)
            {
                // 선택 해제 (Excpet. 첫번째 블럭)
                if (this.gameObject == m_csGameCursor.m_csTargetBlock.m_objPrevBlock) // 이전
                {
                    Selected(true, false, null); // 첫번째 터치, 선택 해제, 이전 블럭 널
                }
            }
        }

        // 미선택
        else
        {
            if (m_csBlockMng.m_BLOCK_NumSelected > 0)
            {
                // Only a block of the same type as the current target can extend the chain.
                if (m_nType == m_csGameCursor.m_csTargetBlock.m_nType)
                {
                    // 폭발 Eft - 최대 풀 게이지 시
                    if (csFeverEft.m_bIsEnable)
                    {
                        // While the fever effect is active, a same-type block joins regardless of
                        // distance.
                        Selected(true, true, m_csGameCursor.m_objTargetBlock);
                    }

                    // 폭발 Eft - 일반
                    else
                    {
                        // 보석 선택 블럭의 구형 영역
                        float fRadius = csGameCursor.Get_Radius(m_csGameCursor.m_csTargetBlock.m_fScale, true);

                        // 구형 영역 충돌체 모두 찾기
                        Collider[] hitColliders = Physics.OverlapSphere(m_csGameCursor.m_objTargetBlock.transform.position, fRadius, csCommon.LAYER_IDX_BLOCK);

                        // 각 요소(충돌체) 체크
                        int i;
                        // The sphere is centred on the current target, so this block joins only if
                        // a collider found there shares its root transform, meaning it lies within
                        // the target's radius; the break stops it being selected twice.
                        for (i=0 ; i<hitColliders.Length ; i++)
                        {
                            // 충돌체의 부모체 찾아서 부모체가 같을 경우에만 Selected() 실행    
                            if (hitColliders[i].transform.root == this.transform.root)
                            {
                                Selected(true, true, m_csGameCursor.m_objTargetBlock); // 인접 블럭 선택
                                break;
                            }
                        }
                    }
                }
            }

            // 첫 블럭 터치
            else
            {
                // With nothing selected this block starts a new chain, so no previous block is
                // passed, and the character for its type plays its select animation.
                Selected(true);


                // 캐릭터 연출: 게이지 카운트
                m_csBlockMng.m_csAryCharAni[m_nType].Set_State(csCharAni.State.STATE_SELECT, false);
            }
        }
    }
    #endregion

    //=============================================================================
    // 폭발 시: 폭발 연출 캐릭터
    //=============================================================================
    public void Create_RunAway_Char()
    {
        // 생성 위치
        Vector3 vtPos = transform.position;


        // 생성 객체 (비율: 전체, 비율: 스케일, 피벗)
        GameObject objRunAwayChar = csUtil.Create_Obj(m_pfRunAway_Char, vtPos, 1.4f, 0.6f);


        // 폭발 캐릭터 설정 (방향, 속도, 회전 방향, 회전 스피드)
        csRunAway csRunAwayChar = objRunAwayChar.GetComponent<csRunAway>();
        // The character flies toward the world origin at speed 10 and spins forward or back with
        // even odds, since Random.Range(0, 100) returns 0 to 99; a block exactly at the origin
        // gives a zero direction.
        csRunAwayChar.Set
            (
            Vector3.Normalize (Vector3.zero - vtPos), 
            10f, 
            (Random.Range(0, 100) < 50) ? Vector3.forward : Vector3.back, 
            ROT_SPEED_RUNAWAY_CHAR
            );
    }
}
