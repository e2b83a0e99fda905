/*
 * Runs a block-matching board as a scene singleton, holding the counts of selected and special
 * blocks and the timers that ration item blocks. BLOCK_Explode first calls Check_Block_Bomb_Boom,
 * which widens the selection through same-type, king-bomb and bomb blocks. It then destroys every
 * selected block, spawns effects and coins, adds score and bomb gauge, feeds the combo and
 * triggers pet magic. The per-type boom counts in m_nAryCnt_BoomedBlockType are read by
 * Check_PetMagic_BoomBlock and zeroed after each explosion or reset. In the finish phase,
 * Update_GameState_Finish detonates one remaining special block per delay step until none are
 * left, then hands control to the next game state.
 */
using UnityEngine;
using System.Collections;

public class csBlockMng : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake, so the last instance to wake is the one other code reaches.
	/// </summary>
	public static	  csBlockMng				m_Inst;
	
	private			  csGameMng					m_csGameMng;
	private			  csGameCursor				m_csGameCursor;
	public			  csCombo					m_csCombo;

			[HideInInspector]
	public			  int						m_MaxProduct;
			[HideInInspector]
	public			  int						m_CntTotalBlock;				// 블록들의 총합
	
	/// <summary>
	/// Pet magic fires when a type's boom count plus one exceeds this, so a count of 5 or more
	/// triggers it.
	/// </summary>
	public const	  int						EFT_PET_MAGIC_BOOM_BLOCK_NUM	= 5;
	public const	  int						EXPLODE_MIN_NUM_BLOCKS			= 3;
	public const	  float						BLOCK_SIZE_MIN					= 0.95f;
	/// <summary>
	/// Also passed as the third argument of both camera vibrations in BLOCK_Explode.
	/// </summary>
	public const	  float						BLOCK_SIZE_MAX					= 1.25f;
	public const	  float						RATIO_BLOCK_ORIGIN_SIZE			= 20f;
	/// <summary>
	/// Coin value given to each fly-coin spawned from a destroyed gold block.
	/// </summary>
	private			  float						BLOCK_GOLD_PRICE				= 10f;
			[HideInInspector]
	public			  int						LEN_BLOCK_SIZES;
			[HideInInspector]
	public			  float[]					m_fAryBlockSize;
	
			[HideInInspector]
	public			  float						EXPLODE_FORCE_NUM				= 0.1f;
	
			[HideInInspector]
	public			  int						m_BLOCK_NumSelected;
			[HideInInspector]
	public			  int						m_BLOCK_NumSelectedBoomType;	// 블록의 종류별 개수
			[HideInInspector]
	public			  int						m_BLOCK_NumBomb;				// 폭탄블록 개수
			[HideInInspector]
	public			  int						m_BLOCK_NumGold;				// 골드블록 개수
			[HideInInspector]
	public			  int						m_BLOCK_NumKingBomb;			// 킹폭탄블록 개수
			[HideInInspector]
	public			  int						m_BLOCK_NumSameBlock;			// 같은블과 개수

	/// <summary>
	/// Prefab arrays are indexed by block type, 0 to MAX_BLOCK_TYPE - 1.
	/// </summary>
	public			  GameObject[]				m_pfAryBlock				= new GameObject[csCommon.MAX_BLOCK_TYPE];
	public			  GameObject[]				m_pfAryBombBlock			= new GameObject[csCommon.MAX_BLOCK_TYPE];
	public			  GameObject[]				m_pfAryItemKingBombBlock	= new GameObject[csCommon.MAX_BLOCK_TYPE];
	public			  GameObject[]				m_pfAryItemSameBlock		= new GameObject[csCommon.MAX_BLOCK_TYPE];
	public			  GameObject 				m_pfEft_Block_Boom_Big;
	public			  GameObject 				m_pfEft_Block_Boom_Small;
	public			  GameObject 				m_pfEft_Bomb_Boom;
	public			  GameObject 				m_pfEft_KingBomb_Boom;
	public			  GameObject 				m_pfEft_Blackhall;
	public			  GameObject 				m_pfEft_FlyCoin;
	public			  GameObject 				m_pfEft_FlyTime;
	public			  GameObject 				m_pfEft_FlyBombGage;
			[HideInInspector]
	public			  Vector3					m_vtPosBlackHall;
	
	public			  GameObject[]				m_pfAryPet					= new GameObject[csCommon.MAX_BLOCK_TYPE];
	public			  GameObject 				m_objPet_Yellow;
	public			  GameObject 				m_objPet_Green;
	public			  GameObject 				m_objPet_Blue;
	public			  GameObject 				m_Point_Gold;
	public			  GameObject 				m_Point_Time;
	public			  GameObject 				m_Point_BombGage;
	
	private			  csUIPet[]					m_csUIPet					= new csUIPet[csCommon.MAX_BLOCK_TYPE];
			[HideInInspector]
	public			  csCharAni[]				m_csAryCharAni				= new csCharAni[csCommon.MAX_BLOCK_TYPE];
			[HideInInspector]
	public			  Vector3					m_vtPosPet_Yellow;
			[HideInInspector]
	public			  Vector3					m_vtPosPet_Green;
			[HideInInspector]
	public			  Vector3					m_vtPosPet_Blue;
			[HideInInspector]
	public			  Vector3					m_vtPosPoint_Gold;
			[HideInInspector]
	public			  Vector3					m_vtPosPoint_Time;
			[HideInInspector]
	public			  Vector3					m_vtPosPoint_BombGage;
	
			[HideInInspector]
	public			  int[]						m_nAryBlockSizeCnt			= new int[csCommon.MAX_BLOCK_TYPE];

			[HideInInspector]
	public static			int[]						m_nAryBlockTypeCnt			= new int[csCommon.MAX_BLOCK_TYPE];
			/// <summary>
			/// Compared against EFT_PET_MAGIC_BOOM_BLOCK_NUM in Check_PetMagic_BoomBlock and zeroed
			/// after each check or reset.
			/// </summary>
			[HideInInspector]
	public static			int[]						m_nAryCnt_BoomedBlockType	= new int[csCommon.MAX_BLOCK_TYPE];
	/// <summary>
	/// Parallel lists: entry i of the position list and entry i of the scale list describe the same
	/// detonated bomb. They are filled in Check_Block_Bomb_Boom and consumed, then cleared, in
	/// BLOCK_Explode.
	/// </summary>
	private					ArrayList					m_AryList_BoomedBLock_Pos;
	private					ArrayList					m_AryList_BoomedBLock_Scale;


	/// <summary>
	/// Static quotas of special blocks still to be produced; Update raises the item quotas on a
	/// timer.
	/// </summary>
	public static			int							m_nCntBlockSameBlock;
	public static			int							m_nCntBlockKingBomb;
	public static			int							m_nCntBlockCoin;
	public static			int							m_nCntBlockBomb;
	/// <summary>
	/// True when the player held at least one of the item when Init_Product ran.
	/// </summary>
	public static			bool						m_bIsItem_SameBlock;		// A1++
	public static			bool						m_bIsItem_KingBomb;			// B1++
	public static			float						m_fTimeBlockSameBlock;
	public static			float						m_fTimeBlockKingBomb;
			[HideInInspector]
	public					int							m_nIdxStartBlockType;

	/// <summary>
	/// Time since the last finish-phase detonation, measured against m_FinishGap_Delay.
	/// </summary>
	private					float						m_FinishGap_Time;
	private					float						m_FinishGap_Delay				= 1f;
	/// <summary>
	/// Lets the first finish-phase detonation happen without waiting out the delay.
	/// </summary>
	private					bool						m_bIsFirstFinishPang;
	
			[HideInInspector]
	public					int							m_CntProduct;

			[HideInInspector]
	public const			float						READYGO_ANI_TIME				= 4.7f;
			[HideInInspector]
	public					float						m_fFlowTime_AniReadyGo;				// 게임 대기 끝남을 알리는 애니메이션 시간

	// BLOCK의 대기 기준 Pos
	public static			float						LIMIT_ZYRO_Y;


	/// <summary>
	/// Sets the singleton in Awake, which runs before any Start, so other Start methods can already
	/// read m_Inst.
	/// </summary>
	void Awake() {
		m_Inst							= this;
		
		m_nIdxStartBlockType			= Random.Range( 0,  csCommon.MAX_BLOCK_TYPE );
	}
	
	
	void Start() {
		m_csGameMng						= GameObject.FindWithTag("GameMng").GetComponent<csGameMng>();

		// Blocks wait relative to a level 10 units below this manager's own height.
		LIMIT_ZYRO_Y					= transform.position.y - 10f;
	
		m_vtPosPet_Yellow				= m_objPet_Yellow.transform.position;
		// Every flying-effect anchor is placed at z = -6, the same depth used for gold coins in
		// BLOCK_Explode.
		m_vtPosPet_Yellow.z				= -6f;
		m_vtPosPet_Green				= m_objPet_Green.transform.position;
		m_vtPosPet_Green.z				= -6f;
		m_vtPosPet_Blue					= m_objPet_Blue.transform.position;
		m_vtPosPet_Blue.z				= -6f;
		m_vtPosPoint_Gold				= m_Point_Gold.transform.position;
		m_vtPosPoint_Gold.z				= -6f;
		m_vtPosPoint_Time				= m_Point_Time.transform.position;
		m_vtPosPoint_Time.z				= -6f;
		m_vtPosPoint_BombGage			= m_Point_BombGage.transform.position;
		m_vtPosPoint_BombGage.z			= -6f;
		
		for (int i = 0; i < csCommon.MAX_BLOCK_TYPE; i++) {
			m_csUIPet[i]				= m_pfAryPet[i].GetComponent<csUIPet>();
			// Left null so that PET_InitAll fetches the animator from whichever pet is active on
			// its first call.
			m_csAryCharAni[i]			= null;
		}

		m_csGameCursor					= GameObject.FindWithTag("GameCursor").GetComponent<csGameCursor>();
		m_csCombo						= GameObject.FindWithTag("GUI_Combo"  ).GetComponent<csCombo    >();

		m_AryList_BoomedBLock_Pos		= new ArrayList();
		m_AryList_BoomedBLock_Scale		= new ArrayList();

		m_MaxProduct					= csBalance.MIN_PRODUCT_NUM;
		m_CntTotalBlock					= 0;
		m_BLOCK_NumSelected				= 0;
		m_BLOCK_NumSelectedBoomType		= 0;
		m_BLOCK_NumBomb					= 0;
		m_BLOCK_NumGold					= 0;
		m_BLOCK_NumKingBomb				= 0;
		m_BLOCK_NumSameBlock			= 0;
		
		Init_BoomedBlockTypeCnt();
		
		for (int i = 0; i < csCommon.MAX_BLOCK_TYPE; i++) {
			m_nAryBlockTypeCnt[i] = 0;
		}

		m_FinishGap_Time				= 0;
		m_bIsFirstFinishPang			= true;
		
		Init_Product();
		// Spawns one of each blast effect at the cursor once at start.
		csUtil.Create_Obj(m_pfEft_Block_Boom_Big,	m_csGameCursor.transform.position,  1.6f, 1.0f);
		csUtil.Create_Obj(m_pfEft_Block_Boom_Small,	m_csGameCursor.transform.position,  1.5f, 1.0f);
		csUtil.Create_Obj(m_pfEft_Bomb_Boom,		m_csGameCursor.transform.position,  1.4f, 1.0f);
	}
	

	void Init_Product() {
		LEN_BLOCK_SIZES				= 5;
		m_fAryBlockSize				= new float[LEN_BLOCK_SIZES];
		
		int n = LEN_BLOCK_SIZES - 1;
		for (int i = 0; i < n; i++) {
			m_fAryBlockSize[i]		= BLOCK_SIZE_MIN + i * 0.1f;
		}
		
		m_fAryBlockSize[n]			= 1f;
		
		for (int i = 0; i < csCommon.MAX_BLOCK_TYPE; i++) {
			// The integer Random.Range excludes its upper bound, so each index falls between 0 and
			// 4.
			m_nAryBlockSizeCnt[i]	= Random.Range(0, LEN_BLOCK_SIZES);
		}

		m_bIsItem_SameBlock			= (0 < csDoc.m_nAryItem[csCommon.ITEM_TYPE_SAME_BLOCK]);		// A1++
		m_bIsItem_KingBomb			= (0 < csDoc.m_nAryItem[csCommon.ITEM_TYPE_KING_BOMB]);		// B1++
		m_nCntBlockSameBlock		= 0;
		m_nCntBlockKingBomb			= 0;
		m_nCntBlockCoin				= 0;
		m_nCntBlockBomb				= 0;
		m_fTimeBlockSameBlock		= 0;
		m_fTimeBlockKingBomb		= 0;

		m_CntProduct				= 0;

		m_fFlowTime_AniReadyGo		= 0;
	}
	
	
	void Update() {
		switch (csGameMng.m_GameState) {

		case csGameMng.GameState.GAME_PLAY :
			float fFrame			= Time.deltaTime;
			
			// Each item quota goes up by one every time its timer reaches the balance delay. The
			// timer is then reset to 0, so any overshoot past the delay is dropped.
			if (m_bIsItem_SameBlock) {
				m_fTimeBlockSameBlock += fFrame;
				if (csBalance.DELAY_CREATE_ITEM_BLOCK_SAMEBLOCK <= m_fTimeBlockSameBlock) {
					m_nCntBlockSameBlock++;
					m_fTimeBlockSameBlock = 0;
				}
			}
			
			if (m_bIsItem_KingBomb) {
				m_fTimeBlockKingBomb += fFrame;
				if (csBalance.DELAY_CREATE_ITEM_BLOCK_KINGBOMB <= m_fTimeBlockKingBomb) {
					m_nCntBlockKingBomb++;
					m_fTimeBlockKingBomb = 0;
				}
			}

			// For example, with a cap of 60, 55 blocks on the board and a minimum of 8, the result
			// is max(5, 8) = 8. The minimum can therefore let production go past the cap.
			if (m_CntTotalBlock < csBalance.MAX_BLOCK_NUM) {
				m_MaxProduct			= Mathf.Max(csBalance.MAX_BLOCK_NUM - m_CntTotalBlock, csBalance.MIN_PRODUCT_NUM);
			}
			else {
				m_MaxProduct			= 0;
			}
			break;
		
		case csGameMng.GameState.GAME_READY :
			m_fFlowTime_AniReadyGo		+= Time.deltaTime;
			if (READYGO_ANI_TIME <= m_fFlowTime_AniReadyGo) {
				m_csGameMng.Set_GameState(csGameMng.GameState.GAME_PLAY);
			}
			else if (m_bIsItem_KingBomb && m_CntTotalBlock == 5) {
				m_nCntBlockKingBomb = 1;
			}
			else if (m_bIsItem_SameBlock && m_CntTotalBlock == 20) {
				m_nCntBlockSameBlock = 1;
			}
			break;

		}
	}
	
	
	/// <summary>
	/// Walks the chain backwards from the cursor's target block through m_csPrevBlock and calls
	/// Init on each link. This runs only when a target exists and something is selected; counters
	/// and pet states are reset in either case.
	/// </summary>
	public void BLOCK_InitAll() {
		if (m_csGameCursor.m_csTargetBlock && m_BLOCK_NumSelected > 0) {
			csBlock csTargetBlock		= m_csGameCursor.m_csTargetBlock;
			csBlock csPrevBlock			= csTargetBlock.m_csPrevBlock;
			
			csTargetBlock.Init();
			
			while (csPrevBlock != null) {
				csTargetBlock			= csPrevBlock;
				csPrevBlock				= csTargetBlock.m_csPrevBlock;
				csTargetBlock.Init();
			}
		}
		
		Init_BoomedBlockTypeCnt();

		m_BLOCK_NumSelected				= 0;
		m_BLOCK_NumSelectedBoomType		= 0;

		PET_InitAll();
	}
	
	/// <summary>
	/// Caches each type's animator on first use and resets every pet animation state.
	/// </summary>
	public void PET_InitAll() {
		for (int i = 0; i < csCommon.MAX_BLOCK_TYPE; i++) {
			if (m_csAryCharAni[i] == null) {
				m_csAryCharAni[i]			= m_csUIPet[i].Get_Actived_Pet().GetComponent<csCharAni>();
			}
			
			m_csAryCharAni[i].Init_State();
		}
	}


	/// <summary>
	/// _bIsLastBoomBlock adds the big blast and hides small blasts on bombs. _bIsCombo decides
	/// whether the combo counter is fed. _fItemScoreRatio scales the score and may be overridden
	/// below.
	/// </summary>
	public void BLOCK_Explode(Vector3 _vtPos, bool _bIsLastBoomBlock, bool _bIsCombo, float _fItemScoreRatio = 1) {
		GameObject[] objAryBlocks	= GameObject.FindGameObjectsWithTag("Block");
		csBlock csBlock;
		float fScale				= 1f;
		// For example, 7 selected blocks give a combo number of 4 and a ratio of 1.8; 3 or fewer
		// give a ratio of 1.0.
		int comboNumber				= Mathf.Max(m_BLOCK_NumSelected - 3, 0);
		float boomSizeRatio			= 1.0f + comboNumber * 0.2f;
		
		// This snapshot is taken before the chain reactions run. Bomb-gauge points use the
		// snapshot, while score and combo read m_BLOCK_NumSelected afterwards.
		int nNumSelected			= m_BLOCK_NumSelected;
		
		// A triggered same-block item replaces the caller's score ratio with the same-block ratio.
		if (Check_Block_Bomb_Boom(objAryBlocks)) {
			_fItemScoreRatio		= csBalance.ITEM_SCORE_RATIO_SAMEBLOCK;
		}
		
		foreach(GameObject objBlock in objAryBlocks) {
			csBlock					= objBlock.GetComponent<csBlock>();
			
			if (csBlock.m_bIsSelected) {
				csBlock.Create_RunAway_Char();
				
				// The cursor's target block gets no small blast; its scale sizes the big blast and
				// the final push. If the target is not selected, fScale stays 1.
				if (objBlock == m_csGameCursor.m_objTargetBlock) {
					fScale			= csBlock.m_fScale;
				}
				else {
					// A bomb block skips its small blast only when this is the last boom block.
					if (!csBlock.m_bIsBomb || !_bIsLastBoomBlock) {
						csUtil.Create_Obj(m_pfEft_Block_Boom_Small, objBlock.transform.position, 1.5f, 1f);
					}
				}
				
				if (csBlock.m_bIsGold) {
					Vector3 vtPos			= objBlock.transform.position;
					vtPos.z					= -6f;
					
					GameObject goFlyCoin	= (GameObject)Instantiate(m_pfEft_FlyCoin, vtPos, Quaternion.identity);
					csFlyCoin csflyCoin		= goFlyCoin.GetComponent<csFlyCoin>();
					
					csflyCoin.Set(BLOCK_GOLD_PRICE);
				}

				// Unity's Destroy takes effect at the end of the frame.
				Destroy(objBlock);
			}
		}
		
		
		// Each bomb recorded by Check_Block_Bomb_Boom gets its own blast, sound and physics push,
		// with a radius taken from that bomb's scale.
		for (int i = 0; i < m_AryList_BoomedBLock_Pos.Count; i++) {
			Vector3 vtBoomedBlockPos	= (Vector3)m_AryList_BoomedBLock_Pos[i];
			float fBlockScale			= (float)m_AryList_BoomedBLock_Scale[i];
			
			csUtil.Create_Obj(m_pfEft_Bomb_Boom, vtBoomedBlockPos, 1.4f, 1f);
			csGameMng.m_csAppMng.Play_Sound(csSoundMng.List.SND_EFT_BOMB);
			csUtil.Explode(EXPLODE_FORCE_NUM, vtBoomedBlockPos, csGameCursor.Get_Radius(fBlockScale) * 0.55f, "Block");
		}
		
		m_AryList_BoomedBLock_Pos.Clear();
		m_AryList_BoomedBLock_Scale.Clear();

		if (_bIsLastBoomBlock) {
			csUtil.Create_Obj(m_pfEft_Block_Boom_Big, _vtPos, 1.6f, boomSizeRatio * fScale);
		}
		
		csUtil.Explode(EXPLODE_FORCE_NUM, _vtPos, csGameCursor.Get_Radius(fScale) * 0.55f, "Block");
		
		// Once the board is all clear, the score still counts but no bomb gauge is earned.
		bool bIsGetBombGage				= !m_csGameMng.m_bIsAllClear;
		csScore.Add(m_BLOCK_NumSelected, bIsGetBombGage, _fItemScoreRatio);
		
		float fBombPoint				= 0;
		
		if (bIsGetBombGage) {
			fBombPoint					= csBombGage_Bar.Calc_Point(nNumSelected);
		}
		
		// Short-circuit: the combo is fed only when _bIsCombo is true, and every finish-phase call
		// passes false.
		if (_bIsCombo && m_csCombo.Add(m_BLOCK_NumSelected) ) {
			m_csAryCharAni[(int)csDoc.ePET.BROTHERHOOD].Create_Eft_CharMagic();
		}
		
		// Runs before the counters reset below; it zeroes the per-type boom counts itself.
		Check_PetMagic_BoomBlock(fBombPoint);

		m_BLOCK_NumSelected				= 0;
		m_BLOCK_NumSelectedBoomType		= 0;

		PET_InitAll();

		m_csGameMng.m_csMainCameraVibrate.Start_Vibrate(4, 0.025f, BLOCK_SIZE_MAX);
		m_csGameMng.m_csNGUI_CameraVibrate.Start_Vibrate(4, 0.025f, BLOCK_SIZE_MAX);
		
		csGameMng.m_csAppMng.Play_Sound(csSoundMng.List.SND_EFT_BLOCK_BOOM);
		csGameMng.m_csAppMng.Play_Sound(csSoundMng.List.SND_VOICE_WAHHH);

	}

	
	/// <summary>
	/// Per-type flags that make each type's sweep happen only once during one same-block check.
	/// </summary>
	private					bool[]						m_bArySameBlock					= new bool[csCommon.MAX_BLOCK_TYPE];


	
	private void Init_ArySameBlock() {
		for (int i = 0; i < csCommon.MAX_BLOCK_TYPE; i++) {
			m_bArySameBlock[i]		= false;
		}
	}
	
	
	/// <summary>
	/// Runs up to three passes over the blocks, each guarded by its special-block count: same-type
	/// sweep, king bomb, then bombs. It returns true only when a selected same-block was found.
	/// </summary>
	private bool Check_Block_Bomb_Boom(GameObject[] _objAryBlocks) {
		bool bIsBoom				= false;
		
		csBlock csBlock;
		
		if (m_BLOCK_NumSameBlock > 0) {
			Init_ArySameBlock();
			
			csBlock csBlockSub;
			int nType;
			
			foreach(GameObject objBlock in _objAryBlocks) {
				csBlock				= objBlock.GetComponent<csBlock>();
				
				if (csBlock.m_bIsSelected && csBlock.m_bIsSameBlock) {
					nType			= csBlock.m_nType;
					
					// For example, two selected same-blocks of type 2 sweep type 2 only once, but
					// both set bIsBoom.
					if (!m_bArySameBlock[nType]) {
						foreach(GameObject objSubBlock in _objAryBlocks) {
							csBlockSub	= objSubBlock.GetComponent<csBlock>();
							
							// Every block of that type is marked, selected or not.
							if (csBlockSub.m_nType == nType) {
								csBlockSub.Selected_Boom(false);
							}
						}
						
						m_bArySameBlock[nType]	= true;
					}

					bIsBoom		= true;
				}
			}
		}
		
		if (m_BLOCK_NumKingBomb > 0) {
			bool bIsKingBoom	= false;
			
			foreach(GameObject objBlock in _objAryBlocks) {
				csBlock			= objBlock.GetComponent<csBlock>();
				if (csBlock.m_bIsSelected && csBlock.m_bIsKingBomb) {
					// The sphere is centred on the world origin with twice the cursor's hit
					// radius, whatever the king bomb's position.
					Collider[] ccAll = Physics.OverlapSphere(Vector3.zero, csGameCursor.HIT_AREA_RADIUS * 2, csCommon.LAYER_IDX_BLOCK);
					foreach(var collider in ccAll) {
						collider.transform.root.GetComponent<csBlock>().Selected_Boom(false);
					}
					bIsKingBoom	= true;
				}
				
				// Stops at the first selected king bomb, so there is only one sweep and one effect
				// per call.
				if (bIsKingBoom) {
					csUtil.Create_Obj(m_pfEft_KingBomb_Boom, Vector3.zero, 1.3f, 1f);
					break;
				}
			}
		}
		
		if (m_BLOCK_NumBomb > 0) {
			// Cleared here so that the lists hold only the bombs found by this call.
			m_AryList_BoomedBLock_Pos.Clear();
			m_AryList_BoomedBLock_Scale.Clear();
			
			foreach(GameObject objBlock in _objAryBlocks) {
				csBlock = objBlock.GetComponent<csBlock>();
				if (csBlock.m_bIsSelected && csBlock.m_bIsBomb) {
					Vector3 vtBlockPos		= objBlock.transform.position;
					// The overlap test uses z = 0, while the recorded position keeps the block's
					// own z.
					vtBlockPos.z			= 0;
					
					// Marks every block within 1.1 times the bomb's scaled cursor radius.
					Collider[] ccAll = Physics.OverlapSphere(vtBlockPos, csGameCursor.Get_Radius(csBlock.m_fScale) * 1.1f, csCommon.LAYER_IDX_BLOCK);
					foreach(var collider in ccAll) {
						collider.transform.root.GetComponent<csBlock>().Selected_Boom(false);
					}

					m_AryList_BoomedBLock_Pos.Add(objBlock.transform.position);
					m_AryList_BoomedBLock_Scale.Add(csBlock.m_fScale);
				}
			}
		}
		
		return bIsBoom;
	}
	
	
	private void Init_BoomedBlockTypeCnt() {
		for (int i = 0; i < csCommon.MAX_BLOCK_TYPE; i++) {
			m_nAryCnt_BoomedBlockType[i] = 0;
		}
	}
	
	
	/// <summary>
	/// BROTHERHOOD is skipped because its magic comes from the combo path in BLOCK_Explode. DORA
	/// fires only during GAME_PLAY. For example, a boom count of 5 fires the magic and a count of 4
	/// does not.
	/// </summary>
	private void Check_PetMagic_BoomBlock(float _fBombPoint = 0) {
		for (int i = 0; i < csCommon.MAX_BLOCK_TYPE; i++) {
			if (i != (int)csDoc.ePET.BROTHERHOOD) {
				if (csGameMng.m_GameState == csGameMng.GameState.GAME_PLAY || i != (int)csDoc.ePET.DORA) {
					if ((m_nAryCnt_BoomedBlockType[i] + 1) > EFT_PET_MAGIC_BOOM_BLOCK_NUM) {
						m_csAryCharAni[i].Create_Eft_CharMagic();
						Apply_PetMagic(i, _fBombPoint);
					}
				}
			}
		}
		
		Init_BoomedBlockTypeCnt();
	}
	
	
	/// <summary>
	/// A rank of -1 skips the effect entirely. Otherwise fValue comes from the pet's rank and
	/// level. For example, ANGELA with fValue 20 scales the black hole by 1.2, and HANS with fValue
	/// 50 and 10 bomb points sends 5 to the gauge.
	/// </summary>
	public void Apply_PetMagic(int _nBlockType, float _fBombPoint = 0) {
		int nPetRank		= csDoc.m_AryEquipPet[_nBlockType].m_nRank;
		if (nPetRank != -1) {
			GameObject objFly;
			float fValue	= csBalance.GetPet_Stat(_nBlockType, nPetRank, csDoc.m_AryEquipPet[_nBlockType].m_nLevel);
			
			switch ((csDoc.ePET)_nBlockType) {
			case csDoc.ePET.ANGELA :
				csUtil.Create_Obj(m_pfEft_Blackhall, m_vtPosBlackHall, 1.3f, 1f + fValue * 0.01f);
				break;
				
			case csDoc.ePET.BROTHERHOOD :
				csFeverEft.Set_DestTime(fValue);
				break;
				
			case csDoc.ePET.JACK :
				objFly					= (GameObject)Instantiate(m_pfEft_FlyCoin, m_vtPosPet_Yellow, Quaternion.identity);
				objFly.GetComponent<csFlyCoin>().Set(fValue);
				break;
				
			case csDoc.ePET.DORA :
				objFly					= (GameObject)Instantiate(m_pfEft_FlyTime, m_vtPosPet_Green, Quaternion.identity);
				// DORA adds fValue directly to csTimeGage; the spawned fly object is given no
				// value.
				csTimeGage.Add(fValue);
				break;
				
			case csDoc.ePET.HANS :
				objFly					= (GameObject)Instantiate(m_pfEft_FlyBombGage, m_vtPosPet_Blue, Quaternion.identity);
				objFly.GetComponent<csFlyBombGage>().Set(fValue * _fBombPoint * 0.01f);
				break;
			}
		}
	}

	
	/// <summary>
	/// Each call advances the finish sequence. While special or gold blocks remain, it detonates
	/// one at a time; after that it picks the next game state.
	/// </summary>
	public void Update_GameState_Finish() {
		if (m_BLOCK_NumSameBlock > 0 || m_BLOCK_NumKingBomb > 0 || m_BLOCK_NumBomb > 0 || m_BLOCK_NumGold > 0) {
			
			m_FinishGap_Time		= m_FinishGap_Time + Time.deltaTime;
			
			// The first detonation is immediate, and later ones wait m_FinishGap_Delay seconds.
			// The priority is same-block, king bomb, bomb, then gold.
			if (m_FinishGap_Time >= m_FinishGap_Delay || m_bIsFirstFinishPang) {
				
				GameObject[] objAryBlocks	= GameObject.FindGameObjectsWithTag("Block");
				csBlock							csBlock;
				
				// If a count is positive but no block carries that flag, nothing explodes this
				// round, yet the timer still resets.
				if (m_BLOCK_NumSameBlock > 0) {
					foreach (GameObject objBlock in objAryBlocks) {
						csBlock					= objBlock.GetComponent<csBlock>();
						
						if (csBlock.m_bIsSameBlock) {
							csBlock.Selected_Boom(true);
							BLOCK_Explode(objBlock.transform.position, false, false, csBalance.ITEM_SCORE_RATIO_SAMEBLOCK);
							break;
						}
					}
				}
				else if (m_BLOCK_NumKingBomb > 0) {
					foreach (GameObject objBlock in objAryBlocks) {
						csBlock					= objBlock.GetComponent<csBlock>();
						
						if (csBlock.m_bIsKingBomb) {
							csBlock.Selected_Boom(true);
							BLOCK_Explode(objBlock.transform.position, false, false, 1);
							break;
						}
					}
				}
				else if (m_BLOCK_NumBomb > 0) {
					foreach (GameObject objBlock in objAryBlocks) {
						csBlock					= objBlock.GetComponent<csBlock>();
						
						if (csBlock.m_bIsBomb) {
							csBlock.Selected_Boom(true);
							BLOCK_Explode(objBlock.transform.position, false, false, 1);
							break;
						}
					}
				}
				else {
					foreach (GameObject objBlock in objAryBlocks) {
						csBlock					= objBlock.GetComponent<csBlock>();
						
						if (csBlock.m_bIsGold) {
							csBlock.Selected_Boom(true);
							// Only gold detonations pass true for the last-block flag, which gives
							// them the big blast.
							BLOCK_Explode(objBlock.transform.position, true, false, 1);
							break;
						}
					}
				}
				
				m_FinishGap_Time	= 0;
				m_bIsFirstFinishPang= false;
			}
		}
		else {
			// Waits until no end-game request is pending and the displayed score has caught up
			// with its target.
			if (csGameMng.m_bIsNetReq_EndGame == false && csScore.m_fScore_Cur == csScore.m_fScore_Dest) {
				// Proceeds only after every object tagged FinishStateObject is gone.
				if (GameObject.FindGameObjectsWithTag("FinishStateObject").Length < 1) {
					iTween.ScaleBy(m_csGameMng.m_objBonusTime, iTween.Hash("x", 0, "y", 0, "easeType", iTween.EaseType.linear, "time", 0.3f));
					
					if (csKakaoMng.m_bIsKakaoLogIn) {
						// Continuing is offered when more than 30% of the block cap is still on
						// the board; with a cap of 60, that means more than 18 blocks.
						if (csGameMng.m_Inst.m_bIsContinue &&
						    m_CntTotalBlock > csBalance.MAX_BLOCK_NUM * 0.3f) {
							
							m_csGameMng.Set_GameState(csGameMng.GameState.GAME_ITEM_ALLCLEAR);
						}
						else {
							csGameMng.m_Inst.NetReq_EndGame();
						}
					}
					else {
						// Without the login flag, the game goes straight to the score state.
						m_csGameMng.Set_GameState(csGameMng.GameState.GAME_SCORE);
					}
				}
			}
		}
	}
}
