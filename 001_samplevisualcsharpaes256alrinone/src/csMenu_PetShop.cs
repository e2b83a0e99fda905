/*
 * Drives the pet shop screen: a grid of pet slots marked owned or locked, a cursor that enlarges
 * the selected slot, and an info window with the pet name, skill text, buy button and popcorn
 * price. Redraws are deferred: OnEnable and the static Set_Cursor only set m_bIsReset, and the
 * next Update does one full refresh and clears the flag. A slot index holds the pet as rank times
 * csBalance.MAX_KIND_PET plus type.
 */
using UnityEngine;

public class csMenu_PetShop : MonoBehaviour
{
	public GameObject m_objInfoWnd;
	public GameObject m_objBtn_Buy;
	public GameObject m_objTxt_Name;
	public GameObject[] m_objArySlot = new GameObject[csDefine.F_LIMIT_PET_NUM];
	public GameObject[] m_objAryCheck = new GameObject[csDefine.F_LIMIT_PET_NUM];
	public GameObject[] m_objAryLock = new GameObject[csDefine.F_LIMIT_PET_NUM];
	public GameObject[] m_objAryCursor = new GameObject[csDefine.F_LIMIT_PET_NUM];
	public GameObject[] m_objAryTxt_Info = new GameObject[3];

	private readonly Vector3 SCALE_ENABLE = new Vector3(1.1f, 1.1f, 1.0f);
	private readonly Vector3 SCALE_DISABLE = new Vector3(0.9f, 0.9f, 1.0f);
	private csCharAni[] m_aniAryPet = new csCharAni[csDefine.F_LIMIT_PET_NUM];

	/// <summary>
	/// -1 means no slot is selected, and the info window is then hidden.
	/// </summary>
	public static int m_nCursor;
	public static bool m_bIsReset;

	public GameObject m_objBox_Price_PopCorn;
	public GameObject m_objTxt_Price_PopCorn;

	private int m_nPrice_PopCorn;

	void Awake ()
	{
		for(int i=0;i<csDefine.F_LIMIT_PET_NUM;++i)
		{
			// Each slot's animation component is found once, in its children, and cached by slot
			// index.
			m_aniAryPet[i] = m_objArySlot[i].GetComponentInChildren<csCharAni>();
		}
	}

	void OnEnable()
	{
		m_nCursor = -1;
		m_bIsReset = true;
	}

	void Update()
	{
		if(m_bIsReset)
		{
			Reset();
		}
	}

	public static void Set_Cursor(int _nCusor)
	{
		m_nCursor = _nCusor;
		m_bIsReset = true;
	}

	private void Reset()
	{
		Reset_Check();
		Reset_Cursor();
		
		Reset_Info();

		m_bIsReset = false;
	}

	private void Reset_Info()
	{
		bool flgIsActive = !(m_nCursor == -1);
		csUtil.SetActivate(m_objInfoWnd, flgIsActive);
		if(flgIsActive)
		{
			// Example: if MAX_KIND_PET were 4, cursor 9 would give rank 2 and type 1.
			int nIdxRank = m_nCursor / csBalance.MAX_KIND_PET;
			int nIdxType = m_nCursor % csBalance.MAX_KIND_PET;

			// A pet can be bought only if it is not yet awakened and it is either the lowest rank
			// or the same type one rank below is awakened.
			flgIsActive = !csDoc.m_AryInvenPet[m_nCursor].m_bIsAwake && (nIdxRank == 0 || csDoc.Get_Inven_Pet(nIdxType, nIdxRank - 1).m_bIsAwake);
			csUtil.SetActivate(m_objBtn_Buy, flgIsActive);

			csUtil.SetActivate(m_objBox_Price_PopCorn, flgIsActive);

			if(flgIsActive)
			{
				// The price comes from the selected pet's rank.
				m_nPrice_PopCorn = csBalance.m_nAryPopCorn_PetPrice[csDoc.m_AryInvenPet[m_nCursor].m_nRank];
				csUtil.SetUILabel_Txt(m_objTxt_Price_PopCorn, m_nPrice_PopCorn.ToString());
			}

			// The name joins the type and rank strings found by offsetting from PET_0 and
			// PET_RANK_0.
			csUtil.SetUILabel_Txt(m_objTxt_Name, csHanGul.Get(csHanGul.List.PET_0 + nIdxType) + csHanGul.Get(csHanGul.List.PET_RANK_0 + nIdxRank));

			// A locked higher rank whose lower rank is also locked shows a notice in place of the
			// skill text.
			if( nIdxRank > 0 && !csDoc.Get_Inven_Pet(nIdxType, nIdxRank).m_bIsAwake && !csDoc.Get_Inven_Pet(nIdxType, nIdxRank-1).m_bIsAwake )
			{
				string strTmp = string.Format("{0} {1} {2} {3}", csHanGul.Get(csHanGul.List.MARK_CONSULT), csHanGul.Get(csHanGul.List.PET_RANK_EX_0 + nIdxRank), csHanGul.Get(csHanGul.List.PET_0 + nIdxType), csHanGul.Get(csHanGul.List.UPPER_PET_CAN_NOT_BUY_0));
				csUtil.SetUILabel_Txt(m_objAryTxt_Info[0], strTmp);
				csUtil.SetUILabel_Txt(m_objAryTxt_Info[1], string.Format("    {0}", csHanGul.Get(csHanGul.List.UPPER_PET_CAN_NOT_BUY_1)));
				csUtil.SetUILabel_Txt(m_objAryTxt_Info[2], string.Empty);
			}
			else
			{	
				csMenuMng.Reset_InfoWindow_PetSkill_Txt(m_objAryTxt_Info, nIdxType, nIdxRank);
			}
		}
	}

	private void Reset_Check()
	{
		for(int i=0;i<csDefine.F_LIMIT_PET_NUM;++i)
		{
			csUtil.SetActivate(m_objAryCheck[i], csDoc.m_AryInvenPet[i].m_bIsAwake);
			csUtil.SetActivate(m_objAryLock[i], !csDoc.m_AryInvenPet[i].m_bIsAwake);
		}
	}

	private void Reset_Cursor()
	{
		for(int i=0;i<csDefine.F_LIMIT_PET_NUM;++i)
		{
			if(i == m_nCursor)
			{
				// The cursor, scale and animation change only when the cursor state changes, so
				// repeated refreshes do not restart the select animation.
				if(!m_objAryCursor[i].active)
				{
					m_objAryCursor[i].active = true;
					m_objArySlot[i].transform.localScale = SCALE_ENABLE;

					if(!csDoc.m_AryInvenPet[i].m_bIsAwake)
					{
						m_aniAryPet[i].Set_State(csCharAni.State.STATE_SELECT);
					}
				}
			}
			else
			{
				if(m_objAryCursor[i].active)
				{
					m_objAryCursor[i].active = false;
					m_objArySlot[i].transform.localScale = SCALE_DISABLE;

					// Only a pet still in the select state is set back to idle, so any other
					// animation state is kept.
					if(m_aniAryPet[i].Get_State() == csCharAni.State.STATE_SELECT)
					{
						m_aniAryPet[i].Set_State(csCharAni.State.STATE_IDLE);
					}
				}
			}
		}
	}
}
