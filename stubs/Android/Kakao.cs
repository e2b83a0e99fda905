// Stands in for the Kakao SDK on the game's Android activity: log-in of the account in Kakao.json, log-out, messages, invites.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public partial class UnityPlayerActivity
{
	// a message the game asked Kakao to send, with the answer it got (NativeHelper's result codes)
	public class KakaoMessage
	{
		public string	m_strMethod;		// KakaoSendMessage, KakaoSendInviteMessage or KakaoEndGame
		public string	m_strTarget;		// the receiver's user id (the score for KakaoEndGame)
		public string	m_strText;
		public DateTime	m_Time;
		public int		m_nResult;
	}

	const int INVITE_SAME_PEOPLE_DELAY = 31;		// days
	const int MAX_INVITE_CNT_1DAY = 20;

	static readonly string s_strFolder = Path.GetDirectoryName(typeof(UnityPlayerActivity).Assembly.Location);

	public List<KakaoMessage> m_listKakaoMessages = new List<KakaoMessage>();
	JsonObject m_Account;		// the signed-in account, null when logged out

	public void KakaoLogin()
	{
		m_Account = JsonNode.Parse(File.ReadAllText(Path.Combine(s_strFolder, "Kakao.json"))).AsObject();
		JsonObject answer = new JsonObject { ["result"] = 0 };
		foreach (KeyValuePair<string, JsonNode> p in m_Account) answer[p.Key] = p.Value.DeepClone();
		foreach (JsonNode user in answer["friends"].AsArray().Append(answer))
		{
			string file = (string)user["profileImageURL"];
			if (file.Length > 0) user["profileImageURL"] = new Uri(Path.Combine(s_strFolder, file)).AbsoluteUri;
		}
		AndroidJavaClass.UnitySendMessage("NativeHelper", "OnKakaoLogin", answer.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
	}

	public void KakaoLogout()
	{
		m_Account = null;
		Answer("OnKakaoLogout", 0);
	}

	public void KakaoSendMessage(string receiverID, string message) { Answer("OnKakaoSendMessage", Send("KakaoSendMessage", receiverID, message)); }

	public void KakaoSendInviteMessage(string receiverID, string message) { Answer("OnKakaoSendInviteMessage", Send("KakaoSendInviteMessage", receiverID, message)); }

	public void KakaoEndGame(string score, string message) { Send("KakaoEndGame", score, message); }

	int Send(string method, string target, string text)
	{
		KakaoMessage msg = new KakaoMessage { m_strMethod = method, m_strTarget = target, m_strText = text, m_Time = DateTime.Now };
		msg.m_nResult = Result(msg);
		m_listKakaoMessages.Add(msg);
		return msg.m_nResult;
	}

	// 0 sent, 1 the friend blocks messages, 2 invited within 31 days, 3 past today's invites, -1 failed (logged out, no such friend)
	int Result(KakaoMessage msg)
	{
		if (m_Account == null) return -1;
		if (msg.m_strMethod == "KakaoEndGame") return 0;
		JsonNode friend = m_Account["friends"].AsArray().FirstOrDefault(f => (string)f["userID"] == msg.m_strTarget);
		if (friend == null) return -1;
		if ((bool)friend["messageBlocked"]) return 1;
		if (msg.m_strMethod != "KakaoSendInviteMessage") return 0;
		KakaoMessage[] invites = m_listKakaoMessages.Where(m => m.m_strMethod == msg.m_strMethod && m.m_nResult == 0).ToArray();
		if (invites.Any(m => m.m_strTarget == msg.m_strTarget && msg.m_Time - m.m_Time < TimeSpan.FromDays(INVITE_SAME_PEOPLE_DELAY))) return 2;
		if (invites.Count(m => m.m_Time.Date == msg.m_Time.Date) >= MAX_INVITE_CNT_1DAY) return 3;
		return 0;
	}

	static void Answer(string method, int result) { AndroidJavaClass.UnitySendMessage("NativeHelper", method, "{\"result\":" + result + "}"); }
}
