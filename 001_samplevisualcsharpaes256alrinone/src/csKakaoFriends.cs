using System.Collections.Generic;

/// <summary>
/// 
/// 카카오 친구 랭킹 : 게임하는 친구 (나 포함) 를 주간 점수 순으로 정렬.
/// 
/// </summary>
public class csKakaoFriends
{
	private static csKakaoFriends m_Inst;
	public static csKakaoFriends Instance {
		get {
			if( m_Inst == null )
				m_Inst = new csKakaoFriends();
			return m_Inst;
		}
	}

	// 점수 순으로 정렬 후 m_nRank (1 부터), m_nIdxList (리스트 위치) 설정.
	public void Sort_Rank()
	{
		List<csKakaoMng.KakaoUser> list = csKakaoMng.m_listAppFriends;
		list.Sort( CompareTo_Score );

		for( int i = 0; i < list.Count; i++ ) {
			list[i].m_nRank		= i + 1;
			list[i].m_nIdxList	= i;
		}
	}

	// 점수가 같으면 원래 순서.
	private int CompareTo_Score( csKakaoMng.KakaoUser _X, csKakaoMng.KakaoUser _Y )
	{
		int nRet = _Y.m_nScore.CompareTo( _X.m_nScore );

		if( nRet == 0 )
			nRet = _X.m_nIdxList.CompareTo( _Y.m_nIdxList );

		return nRet;
	}
}
