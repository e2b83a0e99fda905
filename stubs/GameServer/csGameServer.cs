// Stand-in for the game's web server (the ASP.NET site behind csNetMng.m_strServerURL): an HttpListener that answers
// every path the game's scripts call from per-user state in memory, with its starting data in GameServer.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using sample_visual_c_sharp_aes256_alrino_net;

public class csGameServer
{
	// Result values, as csNetMng.ResultCode
	public const int RESULT_OK = 0, RESULT_BAD_REQUEST = -100, RESULT_DISCONNECT_SESSION = -101, RESULT_ALREADY_RECEIVED = -102,
		RESULT_KAKAO_UNREGISTED = -103, RESULT_NO_MAIL = -104, RESULT_NEED_CLIENT_UPDATE = -107,
		RESULT_NOT_ENOUGH_GGUM = -110, RESULT_NOT_ENOUGH_GOLD = -111, RESULT_NOT_ENOUGH_POPCORN = -112, RESULT_NOT_ENOUGH_COUPON = -113,
		RESULT_NOT_ENOUGH_GOLD_START_GAME = -114, RESULT_BAD_PET_EQUIP = -116, RESULT_COUPON_EXPIRE = -120, RESULT_COUPON_NONE_ID = -121;
	static readonly int[] RESULT_NOT_ENOUGH = { 0, RESULT_NOT_ENOUGH_POPCORN, RESULT_NOT_ENOUGH_GOLD, RESULT_NOT_ENOUGH_GGUM, RESULT_NOT_ENOUGH_COUPON };

	public const string KEY_COOKIE_AUTH = "ASP.NET_SessionId";
	public const int MAX_GGUM = 5;
	public const int POPCORN = 1, GOLD = 2, GGUM = 3, COUPON = 4;
	const int MAIL_SOCIAL_COIN = 0, MAIL_FRIEND = 1, MAIL_SEVENT = 4, MAIL_INVITE_REW = 6;	// csGiftMng.GiftType

	public Dictionary<string, csServerUser> m_dicUser = new Dictionary<string, csServerUser>();	// by Kakao id
	public JsonObject m_Data;
	Dictionary<string, csServerUser> m_dicSession = new Dictionary<string, csServerUser>();
	HashSet<string> m_setUsedCoupon = new HashSet<string>();
	Dictionary<string, Func<csForm, JsonObject>> m_dicPath, m_dicGuestPath;
	Random m_Random = new Random();
	HttpListener m_Listener;
	int m_nSeq = 1000;

	public class csError : Exception { public int m_nResult; public csError(int _nResult) { m_nResult = _nResult; } }

	// the request: form fields (repeated keys are lists), the session's user and its AES key
	public class csForm
	{
		public Dictionary<string, List<string>> m_dicField = new Dictionary<string, List<string>>();
		public csServerUser m_User;
		public string m_strKey, m_strNewSession;

		public csForm(string _strBody)
		{
			foreach (string strPair in _strBody.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int n = strPair.IndexOf('=');
				string strKey = WebUtility.UrlDecode(n < 0 ? strPair : strPair.Substring(0, n));
				if (!m_dicField.ContainsKey(strKey)) m_dicField[strKey] = new List<string>();
				m_dicField[strKey].Add(n < 0 ? "" : WebUtility.UrlDecode(strPair.Substring(n + 1)));
			}
		}
		public List<string> All(string _strKey) { return m_dicField.TryGetValue(_strKey, out List<string> list) ? list : new List<string>(); }
		public string Str(string _strKey) { return All(_strKey).FirstOrDefault() ?? throw new csError(RESULT_BAD_REQUEST); }
		public int Int(string _strKey) { return int.Parse(Str(_strKey)); }
		public string Aes(string _strKey) { return AES256Cipher.AES_decrypt(Str(_strKey), m_strKey); }
	}

	// alone: on the address of the game's settings file (Resources/ServerSetting.txt), or the one given
	public static void Main(string[] args)
	{
		string strURL = args.Length > 0 ? args[0] : File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ServerSetting.txt")).Trim();
		new csGameServer().Start(strURL);
		Console.WriteLine("GameServer stand-in on " + strURL + " (Ctrl+C ends it)");
		Thread.Sleep(Timeout.Infinite);
	}

	public csGameServer()
	{
		m_Data = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(csGameServer).Assembly.Location), "GameServer.json")));
		foreach (JsonNode p in m_Data["Players"].AsArray()) {
			csServerUser user = New_User((string)p["KakaoID"]);
			user.m_nWeeklyBestScore = (int)p["Score"];
			user.m_nBestScore = (int)p["BestScore"];
			user.m_bMessageBlocked = (bool)p["MessageBlocked"];
		}
		foreach (csServerUser user in m_dicUser.Values)
			user.m_listFriends.AddRange(m_dicUser.Keys.Where(id => id != user.m_strKakaoID));

		m_dicPath = new Dictionary<string, Func<csForm, JsonObject>> {
			["/Precheck/GetBalanceData"] = f => (JsonObject)m_Data["Balance"].DeepClone(),
			["/Precheck/GetCodeTableData"] = f => (JsonObject)m_Data["CodeTable"].DeepClone(),
			["/Mission/GetMissions"] = f => new JsonObject { ["ResponseMissions"] = m_Data["Missions"].DeepClone() },
			["/Mission/GetMissionsOfUser"] = Missions_Of_User,
			["/Mission/RequestReward"] = Mission_Reward,
			["/MailBox/GetMailList"] = f => new JsonObject { ["MailList"] = new JsonArray(Mails(f.m_User).Select(Mail_Json).ToArray()) },
			["/MailBox/GetMail"] = Get_Mail,
			["/MailBox/GetAllMail"] = Get_All_Mail,
			["/Lobby/GetLobbyInfo"] = Lobby,
			["/Friend/GetFrinedInfo"] = f => {
				JsonObject l = Lobby(f);
				return new JsonObject { ["MessageBlockList"] = l["FriendMessageBlockList"].DeepClone(), ["ScoreList"] = l["FriendScoreList"].DeepClone(), ["CountList"] = l["FriendCountList"].DeepClone() };
			},
			["/Pet/GetPetList"] = f => new JsonObject { ["PetList"] = new JsonArray(f.m_User.m_dicPet.Select(kv => new JsonObject { ["PetCode"] = kv.Key, ["Level"] = kv.Value.m_nLevel, ["IsSelected"] = kv.Value.m_bIsSelected }).ToArray()) },
			["/Pet/BuyPet"] = Buy_Pet,
			["/Pet/PetLevelUp"] = Pet_LevelUp,
			["/Item/GetSocialCoinInfo"] = f => { Regen_Ggum(f.m_User); return new JsonObject { ["ItemAmount"] = f.m_User.m_nAryCoin[GGUM], ["NextGenTimeForSocialCoin"] = Ggum_Ticks(f.m_User) }; },
			["/Game/StartGame"] = Start_Game,
			["/Game/StartFreeTrialGame"] = Start_FreeTrialGame,
			["/Game/EndGame"] = f => End_Game(f, false),
			["/Game/EndFreeTrialGame"] = f => End_Game(f, true),
			["/Game/BuyFinishItem"] = f => {
				int nCode = f.Int("itemCode");
				if (nCode != 10005 && nCode != 10006) throw new csError(RESULT_BAD_REQUEST);
				Pay(f.m_User, POPCORN, Price(nCode));
				return new JsonObject();
			},
			["/Gacha/RequestGacha"] = Gacha,
			["/Item/BeginCashTrade"] = Begin_CashTrade,
			["/Item/EndCashTrade"] = f => new JsonObject { ["ItemCode"] = POPCORN, ["ItemAmount"] = End_CashTrade(f, f.m_User) },
			["/Item/EndCashTradeForGift"] = Gift_Popcorn,
			["/Item/BuyCoinItem"] = Buy_CoinItem,
			["/Event/RequestCouponItem"] = Coupon,
			["/Member/Login"] = f => Login(f, false),
			["/Member/Regist"] = f => Login(f, true),
			["/Member/Unregist"] = f => {
				m_dicUser.Remove(f.m_User.m_strKakaoID);
				foreach (string strSession in m_dicSession.Where(kv => kv.Value == f.m_User).Select(kv => kv.Key).ToList()) m_dicSession.Remove(strSession);
				return new JsonObject();
			},
			["/Friend/GetInvitationCount"] = f => new JsonObject { ["InvitationCount"] = f.m_User.m_nInviteCount },
			["/Friend/SendInvitation"] = Invite,
			["/Friend/SendSocialCoin"] = f => Friend_Msg(f, true),
			["/Friend/PesterSocialCoin"] = f => Friend_Msg(f, false),
			["/Friend/SetMessageBlock"] = f => { f.m_User.m_bMessageBlocked = bool.Parse(f.Str("messageBlocked")); return new JsonObject(); },
		};
		// a guest's game (no session): answered as for a player with no account, nothing stored
		m_dicGuestPath = new Dictionary<string, Func<csForm, JsonObject>> {
			["/Mission/GetMissionsOfUser"] = f => new JsonObject { ["ResponseMissionsOfUser"] = new JsonArray() },
			["/Game/StartGame"] = f => new JsonObject { ["ScoreID"] = New_Seq() },
			["/Game/StartFreeTrialGame"] = f => new JsonObject { ["ScoreID"] = New_Seq() },
			["/MailBox/GetMailList"] = f => throw new csError(RESULT_NO_MAIL),	// an empty mailbox
		};
	}

	//=================================================================================
	//   L I S T E N E R
	//=================================================================================
	public void Start(string _strURL)
	{
		m_Listener = new HttpListener();
		m_Listener.Prefixes.Add(_strURL.TrimEnd('/') + "/");
		m_Listener.Start();
		new Thread(() => {
			while (m_Listener.IsListening) {
				try { Serve(m_Listener.GetContext()); }
				catch (Exception) { }	// a request HttpListener refused itself, or the listener was stopped
			}
		}) { IsBackground = true }.Start();
	}

	public void Stop() { m_Listener.Close(); }

	void Serve(HttpListenerContext _Ctx)
	{
		JsonObject reply;
		csForm form = null;
		lock (this) {
			try {
				form = new csForm(new StreamReader(_Ctx.Request.InputStream).ReadToEnd());
				string strSession = _Ctx.Request.Cookies[KEY_COOKIE_AUTH]?.Value;
				if (strSession != null && m_dicSession.TryGetValue(strSession, out form.m_User))
					form.m_strKey = KEY_COOKIE_AUTH + "=" + strSession;	// what csSessionCookie.GetSessionCookie() holds
				string strPath = _Ctx.Request.Url.AbsolutePath;
				if (!m_dicPath.TryGetValue(strPath, out Func<csForm, JsonObject> handler)) throw new csError(RESULT_BAD_REQUEST);
				if (form.m_User == null && !strPath.StartsWith("/Precheck/") && strPath != "/Member/Login" && strPath != "/Member/Regist")
					handler = m_dicGuestPath.GetValueOrDefault(strPath) ?? throw new csError(RESULT_DISCONNECT_SESSION);
				reply = handler(form);
				reply["Result"] = RESULT_OK;
			}
			catch (csError e) { reply = new JsonObject { ["Result"] = e.m_nResult }; }
			catch (Exception) { reply = new JsonObject { ["Result"] = RESULT_BAD_REQUEST }; }	// unreadable field or AES
		}
		reply["GetDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
		reply["Adjust"] = "";
		if (form?.m_strNewSession != null)
			_Ctx.Response.Headers.Add("Set-Cookie", KEY_COOKIE_AUTH + "=" + form.m_strNewSession + "; path=/; HttpOnly");
		byte[] buf = Encoding.UTF8.GetBytes(reply.ToJsonString());
		_Ctx.Response.ContentType = "application/json; charset=utf-8";
		_Ctx.Response.OutputStream.Write(buf, 0, buf.Length);
		_Ctx.Response.Close();
	}

	//=================================================================================
	//   D A T A
	//=================================================================================
	int Code(string _strKey) { return (int)m_Data["CodeTable"][_strKey]; }

	JsonNode Shop_Item(int _nCode)
	{
		return m_Data["CodeTable"]["DisplayItemInfo"].AsArray().FirstOrDefault(n => (int)n["ItemCode"] == _nCode) ?? throw new csError(RESULT_BAD_REQUEST);
	}

	// the price the shop shows: the sale price while bit 1 of EventType is on
	int Price(int _nCode)
	{
		JsonNode item = Shop_Item(_nCode);
		return ((int?)item["EventType"] & 1) == 1 ? (int)item["SalePrice"] : (int)item["Price"];	// no EventType: 0
	}

	// the amount the shop shows: with the present while bit 2 of EventType is on
	int Amount(int _nCode)
	{
		JsonNode item = Shop_Item(_nCode);
		return (int)item["ItemAmount"] + (((int)item["EventType"] & 2) != 0 ? (int)item["PresentAmount"] : 0);
	}

	string New_Seq() { return (++m_nSeq).ToString(); }

	static JsonObject Ticks(TimeSpan _Time) { return new JsonObject { ["Ticks"] = Math.Max(0, _Time.Ticks) }; }

	csServerUser New_User(string _strKakaoID)
	{
		JsonNode start = m_Data["NewUser"];
		csServerUser user = m_dicUser[_strKakaoID] = new csServerUser(_strKakaoID);
		user.m_nAryCoin = new[] { 0, (int)start["CashCoin"], (int)start["GoldCoin"], (int)start["SocialCoin"], (int)start["CouponCoin"] };
		foreach (JsonNode pet in start["Pets"].AsArray())
			user.m_dicPet[(int)pet] = new csServerUser.Pet { m_bIsSelected = true };
		foreach (JsonNode mail in start["Mails"].AsArray())
			New_Mail(user, "1", (int)mail["ItemCode"], (int)mail["ItemAmount"], (int)mail["MailType"]);
		return user;
	}

	//=================================================================================
	//   C U R R E N C Y
	//=================================================================================
	// one ggum back per NextGenTimeForSocialCoin minutes while under the cap
	void Regen_Ggum(csServerUser _User)
	{
		TimeSpan period = TimeSpan.FromMinutes(Code("NextGenTimeForSocialCoin"));
		while (_User.m_nAryCoin[GGUM] < MAX_GGUM && DateTime.Now >= _User.m_dtNextGgum) {
			_User.m_nAryCoin[GGUM]++;
			_User.m_dtNextGgum += period;
		}
	}

	JsonObject Ggum_Ticks(csServerUser _User)
	{
		return Ticks(_User.m_nAryCoin[GGUM] < MAX_GGUM ? _User.m_dtNextGgum - DateTime.Now : TimeSpan.Zero);
	}

	void Check(csServerUser _User, int _nCoin, int _nAmount)
	{
		if (_nCoin == GGUM) Regen_Ggum(_User);
		if (_User.m_nAryCoin[_nCoin] < _nAmount) throw new csError(RESULT_NOT_ENOUGH[_nCoin]);
	}

	void Pay(csServerUser _User, int _nCoin, int _nAmount)
	{
		Check(_User, _nCoin, _nAmount);
		if (_nCoin == GGUM && _User.m_nAryCoin[GGUM] >= MAX_GGUM)	// the regen clock starts when it drops under the cap
			_User.m_dtNextGgum = DateTime.Now.AddMinutes(Code("NextGenTimeForSocialCoin"));
		_User.m_nAryCoin[_nCoin] -= _nAmount;
	}

	void Give(csServerUser _User, int _nItemCode, int _nAmount) { _User.Give(_nItemCode, _nAmount, Code("MaxPetLevel")); }

	//=================================================================================
	//   M I S S I O N
	//=================================================================================
	// a mission's point is its counter (Play, Score, Gold, Pet) up to its target; status 0 = reward to take, 1 = running, 2 = taken
	JsonObject Mission_Json(csServerUser _User, JsonNode _Mission)
	{
		int nID = (int)_Mission["MissionID"], nTarget = (int)_Mission["TargetPoint"];
		_User.m_dicCounter.TryGetValue((string)_Mission["Counter"], out int nPoint);
		nPoint = Math.Min(nPoint, nTarget);
		return new JsonObject { ["MissionID"] = nID, ["CurrentPoint"] = nPoint, ["Completed"] = _User.m_setRewarded.Contains(nID) ? 2 : nPoint >= nTarget ? 0 : 1 };
	}

	JsonObject Missions_Of_User(csForm _Form)
	{
		string strClass = _Form.All("missionClass").FirstOrDefault();
		return new JsonObject { ["ResponseMissionsOfUser"] = new JsonArray(m_Data["Missions"].AsArray()
			.Where(m => strClass == null || (int)m["MissionClass"] == int.Parse(strClass))
			.Select(m => Mission_Json(_Form.m_User, m)).ToArray()) };
	}

	JsonObject Mission_Reward(csForm _Form)
	{
		int nID = _Form.Int("missionID");
		JsonNode mission = m_Data["Missions"].AsArray().FirstOrDefault(m => (int)m["MissionID"] == nID);
		if (mission == null || (int)Mission_Json(_Form.m_User, mission)["Completed"] != 0) throw new csError(RESULT_BAD_REQUEST);
		_Form.m_User.m_setRewarded.Add(nID);
		Give(_Form.m_User, (int)mission["RewardItem"], (int)mission["RewardAmount"]);	// the game takes it at once (csMissionMng.OnComplete_Reward_Item)
		return new JsonObject();
	}

	//=================================================================================
	//   M A I L
	//=================================================================================
	void New_Mail(csServerUser _User, string _strSenderID, int _nItemCode, int _nAmount, int _nMailType)
	{
		_User.m_listMail.Add(new csServerUser.Mail {
			m_strSeq = New_Seq(), m_strSenderID = _strSenderID, m_nItemCode = _nItemCode, m_nItemAmount = _nAmount,
			m_nMailType = _nMailType, m_dtExpire = DateTime.Now.AddDays((int)m_Data["MailLifeDays"]) });
	}

	// the mails not yet expired; none is -104
	List<csServerUser.Mail> Mails(csServerUser _User)
	{
		_User.m_listMail.RemoveAll(m => m.m_dtExpire <= DateTime.Now);
		if (_User.m_listMail.Count == 0) throw new csError(RESULT_NO_MAIL);
		return _User.m_listMail;
	}

	static JsonNode Mail_Json(csServerUser.Mail _Mail)
	{
		return new JsonObject {
			["MailSeq"] = _Mail.m_strSeq, ["SenderID"] = _Mail.m_strSenderID, ["ItemCode"] = _Mail.m_nItemCode,
			["ItemAmount"] = _Mail.m_nItemAmount, ["MailType"] = _Mail.m_nMailType, ["RemainingTime"] = Ticks(_Mail.m_dtExpire - DateTime.Now) };
	}

	JsonNode Take_Mail(csServerUser _User, csServerUser.Mail _Mail)
	{
		_User.m_listMail.Remove(_Mail);
		_User.m_setTakenMail.Add(_Mail.m_strSeq);
		Give(_User, _Mail.m_nItemCode, _Mail.m_nItemAmount);
		return Mail_Json(_Mail);
	}

	JsonObject Get_Mail(csForm _Form)
	{
		string strID = _Form.Str("mailID");
		if (_Form.m_User.m_setTakenMail.Contains(strID)) throw new csError(RESULT_ALREADY_RECEIVED);
		csServerUser.Mail mail = Mails(_Form.m_User).Find(m => m.m_strSeq == strID) ?? throw new csError(RESULT_NO_MAIL);
		return new JsonObject { ["MailItem"] = Take_Mail(_Form.m_User, mail) };
	}

	JsonObject Get_All_Mail(csForm _Form)
	{
		return new JsonObject { ["MailItemList"] = new JsonArray(Mails(_Form.m_User).ToList().Select(m => Take_Mail(_Form.m_User, m)).ToArray()) };
	}

	//=================================================================================
	//   L O B B Y
	//=================================================================================
	// the player and the friends it names, and the friends' scores, flags, cooldowns and friend counts
	JsonObject Lobby(csForm _Form)
	{
		csServerUser user = _Form.m_User;
		Regen_Ggum(user);
		user.Check_Week();
		user.m_listFriends = _Form.All("friendsID").Distinct().ToList();
		JsonArray block = new JsonArray(), score = new JsonArray(), sent = new JsonArray(), pester = new JsonArray(), count = new JsonArray();
		foreach (string strID in user.m_listFriends.Where(m_dicUser.ContainsKey)) {
			csServerUser friend = m_dicUser[strID];
			friend.Check_Week();
			if (!friend.m_listFriends.Contains(user.m_strKakaoID)) friend.m_listFriends.Add(user.m_strKakaoID);
			user.m_dicSentGgum.TryGetValue(strID, out DateTime dtSent);
			user.m_dicPester.TryGetValue(strID, out DateTime dtPester);
			block.Add(new JsonObject { ["KakaoID"] = strID, ["MessageBlocked"] = friend.m_bMessageBlocked });
			score.Add(new JsonObject { ["KakaoID"] = strID, ["Score"] = friend.m_nWeeklyBestScore });
			sent.Add(new JsonObject { ["KakaoID"] = strID, ["RemainingDelay"] = Ticks(dtSent - DateTime.Now) });
			pester.Add(new JsonObject { ["PesterID"] = strID, ["RemainingDelay"] = Ticks(dtPester - DateTime.Now) });
			count.Add(new JsonObject { ["KakaoID"] = strID, ["Count"] = friend.m_listFriends.Count });
		}
		return new JsonObject {
			["BestScore"] = user.m_nBestScore, ["RankScore"] = user.m_nWeeklyBestScore,
			["TotalPlayCount"] = user.m_nPlayCount, ["RankPlayCount"] = user.m_nWeeklyPlayCount, ["MessageBlocked"] = user.m_bMessageBlocked,
			["CashCoin"] = user.m_nAryCoin[POPCORN], ["GoldCoin"] = user.m_nAryCoin[GOLD], ["SocialCoin"] = user.m_nAryCoin[GGUM], ["CouponCoin"] = user.m_nAryCoin[COUPON],
			["NextGenTimeForSocialCoin"] = Ggum_Ticks(user), ["NextGenTimeForFreeTrialGame"] = Ticks(user.m_dtNextFreeTrial - DateTime.Now),
			["RemainingRankTime"] = Ticks(user.m_dtWeek.AddDays(7) - DateTime.Now),
			["FriendMessageBlockList"] = block, ["FriendScoreList"] = score, ["SentSocialCoinList"] = sent, ["PesterSocialCoinList"] = pester, ["FriendCountList"] = count };
	}

	//=================================================================================
	//   P E T
	//=================================================================================
	static JsonObject Pet_Json(int _nCode, csServerUser.Pet _Pet) { return new JsonObject { ["PetCode"] = _nCode, ["Level"] = _Pet.m_nLevel }; }

	// a pet not yet owned, for popcorn at its rank's price; a higher rank only after the lower one of its kind
	JsonObject Buy_Pet(csForm _Form)
	{
		csServerUser user = _Form.m_User;
		int nCode = _Form.Int("petCode"), nRank = nCode / 1000;
		if (nRank < 1 || nRank > 3 || nCode % 1000 < 1 || nCode % 1000 > 5 || user.m_dicPet.ContainsKey(nCode)
		 || (nRank > 1 && !user.m_dicPet.ContainsKey(nCode - 1000))) throw new csError(RESULT_BAD_REQUEST);
		Pay(user, POPCORN, Price(nRank * 1000 + 1));
		Give(user, nCode, 1);
		user.Count("Pet", 1);
		return new JsonObject { ["CoinAmount"] = user.m_nAryCoin[POPCORN], ["PetInfo"] = Pet_Json(nCode, user.m_dicPet[nCode]) };
	}

	// gold = level * (PetLevelupPrice + rank * PetLevelupRank), as csBalance.GetGold_Pet_LvUp
	JsonObject Pet_LevelUp(csForm _Form)
	{
		csServerUser user = _Form.m_User;
		int nCode = _Form.Int("petCode");
		if (!user.m_dicPet.TryGetValue(nCode, out csServerUser.Pet pet) || pet.m_nLevel >= Code("MaxPetLevel")) throw new csError(RESULT_BAD_REQUEST);
		Pay(user, GOLD, pet.m_nLevel * (Code("PetLevelupPrice") + (nCode / 1000 - 1) * Code("PetLevelupRank")));
		pet.m_nLevel++;
		return new JsonObject { ["CoinAmount"] = user.m_nAryCoin[GOLD], ["PetInfo"] = Pet_Json(nCode, pet) };
	}

	//=================================================================================
	//   G A M E
	//=================================================================================
	// one ggum and the gold of the items; the pets sent become the selected ones
	JsonObject Start_Game(csForm _Form)
	{
		csServerUser user = _Form.m_User;
		int nGold = _Form.All("itemList").Select(int.Parse).Sum(n => n >= 10001 && n <= 10004 ? Price(n) : throw new csError(RESULT_BAD_REQUEST));
		List<int> listPet = _Form.All("petList").Select(int.Parse).ToList();
		if (!listPet.All(user.m_dicPet.ContainsKey)) throw new csError(RESULT_BAD_PET_EQUIP);
		Check(user, GGUM, 1);
		if (user.m_nAryCoin[GOLD] < nGold) throw new csError(RESULT_NOT_ENOUGH_GOLD_START_GAME);
		Pay(user, GOLD, nGold);
		Pay(user, GGUM, 1);
		foreach (KeyValuePair<int, csServerUser.Pet> kv in user.m_dicPet)
			kv.Value.m_bIsSelected = listPet.Contains(kv.Key);
		user.Check_Week();
		user.m_nPlayCount++;
		user.m_nWeeklyPlayCount++;
		user.Count("Play", 1);
		string strID = New_Seq();
		user.m_dicGame[strID] = false;
		return new JsonObject { ["ScoreID"] = strID };
	}

	// once per NextGenTimeForFreeTrialGame hours
	JsonObject Start_FreeTrialGame(csForm _Form)
	{
		csServerUser user = _Form.m_User;
		if (DateTime.Now < user.m_dtNextFreeTrial) throw new csError(RESULT_BAD_REQUEST);
		user.m_dtNextFreeTrial = DateTime.Now.AddHours(Code("NextGenTimeForFreeTrialGame"));
		string strID = New_Seq();
		user.m_dicGame[strID] = true;
		return new JsonObject { ["ScoreID"] = strID };
	}

	// score and gold come AES-encrypted with the session id
	JsonObject End_Game(csForm _Form, bool _bIsTrial)
	{
		csServerUser user = _Form.m_User;
		string strID = _Form.Str("scoreID");
		if (!user.m_dicGame.TryGetValue(strID, out bool bIsTrial) || bIsTrial != _bIsTrial) throw new csError(RESULT_BAD_REQUEST);
		int nGold = int.Parse(_Form.Aes("gold"));
		int nScore = _bIsTrial ? 0 : int.Parse(_Form.Aes("score"));
		user.m_dicGame.Remove(strID);
		user.m_nAryCoin[GOLD] += nGold;
		user.Count("Gold", nGold);
		if (_bIsTrial) return new JsonObject { ["Gold"] = nGold };
		user.Check_Week();
		user.m_nWeeklyBestScore = Math.Max(user.m_nWeeklyBestScore, nScore);
		user.m_nBestScore = Math.Max(user.m_nBestScore, nScore);
		user.Count("Score", nScore, true);
		return new JsonObject { ["Score"] = nScore, ["Gold"] = nGold };
	}

	//=================================================================================
	//   S H O P
	//=================================================================================
	// gold (2) or coupons (4) for a prize drawn by weight from GachaPrizeList; a pet comes at level 1 or one level up
	JsonObject Gacha(csForm _Form)
	{
		csServerUser user = _Form.m_User;
		int nPay = _Form.Int("payItemCode");
		if (nPay != GOLD && nPay != COUPON) throw new csError(RESULT_BAD_REQUEST);
		Pay(user, nPay, Code(nPay == GOLD ? "GachaPriceForGold" : "GachaPriceForCoupon"));
		JsonArray prizes = m_Data["CodeTable"]["GachaPrizeList"].AsArray();
		int nDraw = m_Random.Next(prizes.Sum(p => (int)p["Weight"]));
		JsonNode prize = prizes.First(p => (nDraw -= (int)p["Weight"]) < 0);
		int nCode = (int)prize["ItemCode"];
		int nAmount = nCode < 1000 ? (int)prize["ItemAmount"]
			: user.m_dicPet.TryGetValue(nCode, out csServerUser.Pet pet) ? Math.Min(pet.m_nLevel + 1, Code("MaxPetLevel")) : 1;
		Give(user, nCode, nAmount);
		return new JsonObject { ["PrizeCode"] = nCode, ["PrizeAmount"] = nAmount };
	}

	// a popcorn purchase (shop code 101..200, AES) opens a trade; billing happens on the phone
	JsonObject Begin_CashTrade(csForm _Form)
	{
		int nCode = int.Parse(_Form.Aes("itemCode"));
		if (nCode < 101 || nCode > 200) throw new csError(RESULT_BAD_REQUEST);
		Shop_Item(nCode);
		string strToken = Guid.NewGuid().ToString("N");
		_Form.m_User.m_dicTrade[strToken] = nCode;
		return new JsonObject { ["TransactionToken"] = strToken };
	}

	// closes the trade and gives its popcorn to the receiver; returns the amount
	int End_CashTrade(csForm _Form, csServerUser _Receiver)
	{
		int nCode = int.Parse(_Form.Aes("itemCode"));
		if (!_Form.m_User.m_dicTrade.Remove(_Form.Aes("transToken"), out int nTradeCode) || nTradeCode != nCode) throw new csError(RESULT_BAD_REQUEST);
		if (_Receiver == _Form.m_User) _Receiver.m_nAryCoin[POPCORN] += Amount(nCode);
		else New_Mail(_Receiver, _Form.m_User.m_strKakaoID, POPCORN, Amount(nCode), MAIL_FRIEND);
		return Amount(nCode);
	}

	JsonObject Gift_Popcorn(csForm _Form)
	{
		csServerUser friend = m_dicUser.GetValueOrDefault(_Form.Aes("friendID")) ?? throw new csError(RESULT_BAD_REQUEST);
		return new JsonObject { ["ItemAmount"] = End_CashTrade(_Form, friend) };
	}

	// gold (201..300) or ggum (301..1000) for popcorn; ItemAmount is the new total
	JsonObject Buy_CoinItem(csForm _Form)
	{
		csServerUser user = _Form.m_User;
		int nCode = _Form.Int("itemCode"), nCoin = nCode <= 300 ? GOLD : GGUM;
		if (nCode < 201 || nCode > 1000) throw new csError(RESULT_BAD_REQUEST);
		Pay(user, POPCORN, Price(nCode));
		if (nCoin == GGUM) Regen_Ggum(user);
		user.m_nAryCoin[nCoin] += Amount(nCode);
		return new JsonObject { ["ItemCode"] = nCoin, ["ItemAmount"] = user.m_nAryCoin[nCoin], ["PayAmount"] = user.m_nAryCoin[POPCORN] };
	}

	// a coupon number is good once, before its date; its item comes as a mail
	JsonObject Coupon(csForm _Form)
	{
		string strNum = _Form.Str("couponNum").Trim().ToUpperInvariant();
		JsonNode coupon = m_Data["Coupons"].AsArray().FirstOrDefault(c => (string)c["CouponNum"] == strNum) ?? throw new csError(RESULT_COUPON_NONE_ID);
		if (m_setUsedCoupon.Contains(strNum) || DateTime.Parse((string)coupon["Expire"]) < DateTime.Today) throw new csError(RESULT_COUPON_EXPIRE);
		m_setUsedCoupon.Add(strNum);
		New_Mail(_Form.m_User, "1", (int)coupon["ItemCode"], (int)coupon["ItemAmount"], MAIL_SEVENT);
		return new JsonObject();
	}

	//=================================================================================
	//   M E M B E R   A N D   F R I E N D S
	//=================================================================================
	// log-in of a member (an unknown Kakao id is -103) or a new member; a new session each time
	JsonObject Login(csForm _Form, bool _bIsRegist)
	{
		string strKakaoID = _Form.Str("kakaoID");
		if (_Form.Int("appVersion") < (int)m_Data["MinAppVersion"]) throw new csError(RESULT_NEED_CLIENT_UPDATE);
		if (!m_dicUser.TryGetValue(strKakaoID, out csServerUser user)) {
			if (!_bIsRegist) throw new csError(RESULT_KAKAO_UNREGISTED);
			user = New_User(strKakaoID);
		}
		_Form.m_strNewSession = Guid.NewGuid().ToString("N").Substring(0, 24);
		m_dicSession[_Form.m_strNewSession] = user;
		return new JsonObject();
	}

	// a ggum gift (a mail of one ggum for a friend who takes game messages) or a pester, each once per its delay in hours per friend
	JsonObject Friend_Msg(csForm _Form, bool _bIsGift)
	{
		string strID = _Form.Str("friendID");
		Dictionary<string, DateTime> dicNext = _bIsGift ? _Form.m_User.m_dicSentGgum : _Form.m_User.m_dicPester;
		if (!m_dicUser.TryGetValue(strID, out csServerUser friend) || (_bIsGift && friend.m_bMessageBlocked)
		 || (dicNext.TryGetValue(strID, out DateTime dtNext) && DateTime.Now < dtNext)) throw new csError(RESULT_BAD_REQUEST);
		dicNext[strID] = DateTime.Now.AddHours(Code(_bIsGift ? "SendSocialCoinDelay" : "PesterSocialCoinDelay"));
		if (_bIsGift) New_Mail(friend, _Form.m_User.m_strKakaoID, GGUM, 1, MAIL_SOCIAL_COIN);
		return new JsonObject();
	}

	// InvitationLimitPerDay invites a day, the same friend again after InvitationDelay days; each reward count reached sends its mail
	JsonObject Invite(csForm _Form)
	{
		csServerUser user = _Form.m_User;
		string strID = _Form.Str("friendID");
		if (user.m_dicInvited.Values.Count(dt => dt.Date == DateTime.Today) >= Code("InvitationLimitPerDay")
		 || (user.m_dicInvited.TryGetValue(strID, out DateTime dtSent) && DateTime.Now < dtSent.AddDays(Code("InvitationDelay")))) throw new csError(RESULT_BAD_REQUEST);
		user.m_dicInvited[strID] = DateTime.Now;
		user.m_nInviteCount++;
		foreach (JsonNode reward in m_Data["CodeTable"]["InvitationRewardList"].AsArray().Where(r => (int)r["InvitationCount"] == user.m_nInviteCount))
			New_Mail(user, "1", (int)reward["RewardItemCode"], (int)reward["RewardItemAmount"], MAIL_INVITE_REW);
		return new JsonObject { ["InvitationCount"] = user.m_nInviteCount };
	}
}
