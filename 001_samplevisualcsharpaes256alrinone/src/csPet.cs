// 펫 한 마리 (장착, 인벤)
public class csPet
{
	public bool m_bIsAwake;		// 보유(해제) 여부
	public int m_nBlockType;	// [0~4]
	public int m_nRank;			// [0~2], -1: 없음
	public int m_nLevel;

	/// <summary>
	/// Copies all four fields from another pet. Afterwards the two pets hold equal values but
	/// change independently.
	/// </summary>
	public void Set( csPet _csPet )
	{
		Set( _csPet.m_bIsAwake, _csPet.m_nBlockType, _csPet.m_nRank, _csPet.m_nLevel );
	}

	public void Set( bool _bIsAwake, int _nBlockType, int _nRank, int _nLevel )
	{
		m_bIsAwake		= _bIsAwake;
		m_nBlockType	= _nBlockType;
		m_nRank			= _nRank;
		m_nLevel		= _nLevel;
	}
}
