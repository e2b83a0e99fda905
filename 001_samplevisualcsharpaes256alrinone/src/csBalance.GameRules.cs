/*
 * Game-balance constants for block scoring, round timing, combo thresholds, prices and starting
 * item counts. Several are derived from others at compile time, so changing a base value also
 * shifts everything built on it.
 */
using UnityEngine;

public partial class csBalance 
{
	public const int    POINT_BLOCK_1 = 22;
	public const int    POINT_BLOCK_2 = 38;
	public const int    POINT_BLOCK_3 = 54;
	/// <summary>
	/// Points for one combo of all three block tiers: 22 + 38 + 54 = 114.
	/// </summary>
	public const int    POINT_EACH_COMBO   = POINT_BLOCK_1 + POINT_BLOCK_2 + POINT_BLOCK_3;
	public const int    POINT_BOOM_BLOCK   = 86; // kingbomb, 폭탄	
	public const int    POINT_COLOR_RAIN   = 410;

    // 게임 기본 설정
    public const int    GAME_INIT_BOARD    = csBoard.BOARD_COUNT_X / 2;
    public const int    MAX_TIME           = 60;
    public const float  FEVER_TIME         = 10.0f;                 // 피버 타임
    public const int    PEVER_CHANCE       = 5;                     // 피버타임 완화
    public const int    SPAWN_BLOCK        = csBoard.BOARD_COUNT_X / 2;      // 블럭 생성 개수

    // ETC
    public const int    COMBO_BASE = 2;  public const int COMBO_MAX = 4;
    public const int    RECOVERY_COMBO_1 = 3;
    public const int    RECOVERY_COMBO_2 = 5;  

    public const float  RECOVERY_TIME_1 = 1.0f; // 3 Combo
    public const float  RECOVERY_TIME_2 = 2.5f; // 5 Combo

    public const int    GGUM_COMBO_1 = 3;
    public const int    GGUM_COMBO_2 = 4;
    public const int    GGUM_COMBO_3 = 5;        

    // 펫 가격
    public static int[] m_nAryGgum_PetPrice = new int[] { 50, 150, 300 };
    public static int[] m_nAryGold_Price = new int[] {50, 150, 300, 4000, 10000, 30000}; // 낱개(각각) 골드 가격

    // 아이템
	public const int    ITEM_COUNT         = 4;
	/// <summary>
	/// Item counts are instance fields rather than constants, so each object holds its own editable
	/// values.
	/// </summary>
	public int    ITM_NUM_PENET	   = 20;
	public int    ITM_NUM_KINGBOMB	   = 20;
	public int    ITM_NUM_SAMEBLOCK    = 3;
	public int    ITM_NUM_MAGICFINGER  = 3;
	public int    ITM_NUM_BLACKHALL    = 0;
	public int    ITM_NUM_ADDTIME      = 0;
	public static float  BOMB_ANI_TIME = 2.0f;
	public const int    KINGBOMB_DAMEGE_BLOCK = POINT_BLOCK_3;
    /// <summary>
    /// Integer division truncates: 54 / 22 = 2, which makes ITEM_PET_MAX below 2 * 2 = 4.
    /// </summary>
    public const int ITEM_PET_FILL_BOMB = KINGBOMB_DAMEGE_BLOCK / POINT_BLOCK_1;
    public const int ITEM_PET_MIN = 0;
    public const int ITEM_PET_MAX = ITEM_PET_FILL_BOMB * 2;
}
