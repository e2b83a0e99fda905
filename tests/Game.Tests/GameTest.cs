// Test infrastructure: each test starts the game afresh in the host (stubs/UnityPlayer) with the game server stand-in on
// a free port, the game's setting pointed at it (a Resources folder of its own) and PlayerPrefs in a temporary file.
// The game is static state: the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance per test, so each test gets its own directory, which Dispose
	/// deletes.
	/// </summary>
	protected readonly string m_strDir = Directory.CreateTempSubdirectory("game").FullName;

	// the game from its LOGO (or the LOGO given) to the settled TITLE; returns the screen
	protected string Start(Action logo = null)
	{
		// Port 0 lets the system pick a free port; the listener stops so the game server can bind
		// it.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		File.WriteAllText(Path.Combine(m_strDir, "ServerSetting.txt"), "http://localhost:" + port);
		// Once Resources.Folder points here, the game reads its text table from the same folder as
		// its setting.
		File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources", "Txt_Hangul.txt"), Path.Combine(m_strDir, "Txt_Hangul.txt"), true);
		Resources.Folder = m_strDir;
		PlayerPrefs.FilePath = Path.Combine(m_strDir, "PlayerPrefs.json");
		return Host.Start(logo);
	}

	// typed commands; what they printed
	protected static string Run(params string[] lines) { return string.Concat(lines.Select(Host.Run)); }

	// at the title: agree to the terms and log in (Kakao or guest) up to MENU
	protected static string LogIn(bool kakao = true)
	{
		return Run("click Btn_Agreement", "click Chk_Agree", kakao ? "click Btn_KakaoLogin" : "click Btn_GuestLogin");
	}

	public void Dispose()
	{
		Host.Stop();
		Directory.Delete(m_strDir, true);
	}
}
