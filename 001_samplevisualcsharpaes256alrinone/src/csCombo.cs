using UnityEngine;

// 콤보: 3개를 넘는 블럭 터뜨리기가 연속된 횟수, PEVER_CHANCE 번이면 피버 타임
public class csCombo : MonoBehaviour
{
	int m_nCombo;

	UILabel m_Label;
	csFeverEft m_csFeverEft;

	void Start()
	{
		m_Label = GetComponent<UILabel>();
		m_csFeverEft = GameObject.FindWithTag(csCommon.TAG_EFT_FEVER).GetComponent<csFeverEft>();

		Set_Combo(0);
	}

	// 피버가 시작되면 true: BROTHERHOOD 펫 매직 (피버 시간 추가)
	public bool Add(int _nNumSelected)
	{
		if (csFeverEft.m_bIsEnable)
			return false;

		if (_nNumSelected <= csBlockMng.EXPLODE_MIN_NUM_BLOCKS)
		{
			Set_Combo(0);
			return false;
		}

		Set_Combo(m_nCombo + 1);
		csGameMng.m_csAppMng.Play_Sound(csSoundMng.List.SND_VOICE_COMBO_1 - (Mathf.Min(m_nCombo, csBalance.COMBO_MAX) - 1));

		if (m_nCombo >= csBalance.PEVER_CHANCE && m_csFeverEft.Show())
		{
			Set_Combo(0);
			csBlockMng.m_Inst.Apply_PetMagic((int)csDoc.ePET.BROTHERHOOD);
			return true;
		}

		return false;
	}

	void Set_Combo(int _nCombo)
	{
		m_nCombo = _nCombo;
		m_Label.text = (m_nCombo > 0) ? m_nCombo.ToString() : string.Empty;
	}
}
