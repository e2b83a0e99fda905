// Stand-in for one player's record in the game server's database: currencies, pets, scores, mission counters,
// mails, cooldowns, invites and open games, kept in memory by csGameServer.
using System;
using System.Collections.Generic;

public class csServerUser
{
	public class Pet { public int m_nLevel = 1; public bool m_bIsSelected; }

	public class Mail
	{
		public string m_strSeq, m_strSenderID;
		public int m_nItemCode, m_nItemAmount, m_nMailType;
		public DateTime m_dtExpire;
	}

	public string m_strKakaoID;
	public int[] m_nAryCoin = new int[5];	// index = csCommon.ItemCode: POPCORN 1, GOLD 2, GGUM 3, COUPON 4
	public DateTime m_dtNextGgum, m_dtNextFreeTrial, m_dtWeek;
	public int m_nBestScore, m_nWeeklyBestScore, m_nPlayCount, m_nWeeklyPlayCount, m_nInviteCount;
	public bool m_bMessageBlocked;
	public SortedDictionary<int, Pet> m_dicPet = new SortedDictionary<int, Pet>();	// by pet code 1001..3005
	public List<Mail> m_listMail = new List<Mail>();
	public HashSet<string> m_setTakenMail = new HashSet<string>();
	public Dictionary<string, int> m_dicCounter = new Dictionary<string, int>();	// mission counters: Play, Score, Gold, Pet
	public HashSet<int> m_setRewarded = new HashSet<int>();	// missions whose reward was taken
	public Dictionary<string, DateTime> m_dicSentGgum = new Dictionary<string, DateTime>();	// friend -> next gift allowed
	public Dictionary<string, DateTime> m_dicPester = new Dictionary<string, DateTime>();	// friend -> next pester allowed
	public Dictionary<string, DateTime> m_dicInvited = new Dictionary<string, DateTime>();	// friend -> time of the invite
	public List<string> m_listFriends = new List<string>();	// app friends' Kakao ids
	public Dictionary<string, bool> m_dicGame = new Dictionary<string, bool>();	// open ScoreIDs, true = free trial
	public Dictionary<string, int> m_dicTrade = new Dictionary<string, int>();	// open cash trades: token -> shop code

	public csServerUser(string _strKakaoID) { m_strKakaoID = _strKakaoID; Check_Week(); }

	// 주간 랭킹: a new week (from Monday 00:00) starts the weekly best and play count again
	public void Check_Week()
	{
		DateTime dtWeek = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
		if (dtWeek != m_dtWeek) {
			m_dtWeek = dtWeek;
			m_nWeeklyBestScore = m_nWeeklyPlayCount = 0;
		}
	}

	// as csDoc.Take_Item does on the game's side: a currency is added; a new pet comes at that level (at least 1),
	// selected in place of its kind's; an owned one under the cap is set to it (or raised by one when it is 0)
	public void Give(int _nItemCode, int _nAmount, int _nMaxPetLevel)
	{
		if (_nItemCode < m_nAryCoin.Length) {
			m_nAryCoin[_nItemCode] += _nAmount;
		}
		else if (!m_dicPet.TryGetValue(_nItemCode, out Pet pet)) {
			foreach (KeyValuePair<int, Pet> kv in m_dicPet)
				if (kv.Key % 1000 == _nItemCode % 1000) kv.Value.m_bIsSelected = false;
			m_dicPet[_nItemCode] = new Pet { m_nLevel = Math.Max(1, _nAmount), m_bIsSelected = true };
		}
		else if (pet.m_nLevel < _nMaxPetLevel) {
			pet.m_nLevel = _nAmount > 0 ? _nAmount : pet.m_nLevel + 1;
		}
	}

	public void Count(string _strCounter, int _nValue, bool _bIsMax = false)
	{
		m_dicCounter.TryGetValue(_strCounter, out int nOld);
		m_dicCounter[_strCounter] = _bIsMax ? Math.Max(nOld, _nValue) : nOld + _nValue;
	}
}
