// Tests of the way from the start to the menu, through the host.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Takes the game from launch, through the title screen's log-in choices, to the menu, using the
/// host's Start, Run and LogIn. Each test checks the screens along the way and the state the log-in
/// leaves: the client's static data, the server's member list and the session cookie. Some tests
/// stop and restart the server, or step frames directly, to catch the states in between.
/// </summary>
public class StartTests : GameTest
{
	/// <summary>
	/// A text from csHanGul's table, for comparing with screen output.
	/// </summary>
	static string Txt(csHanGul.List s) { return csHanGul.Get(s); }

	[Fact]
	public void StartMakesOneAppMngLoadsTextsAndGoesFromLogoToTitle()
	{
		Assert.Equal("scene: TITLE\n", Start());
		Assert.Single(GameObject.FindGameObjectsWithTag("AppMng"));
		// Confirms the text table is loaded by checking one known entry.
		Assert.Equal("이용 약관에 동의해 주세요.", Txt(csHanGul.List.POPUP_MSG_NEED_AGREEMENT));
	}

	[Fact]
	public void PastTheDateLimitTheOverDateSceneQuitsOnATap()
	{
		// The logo scene, built with a limit that has already passed.
		Assert.Equal("scene: OVER_DATE\n", Start(() => Scene_Logo.Build_Scene(2020, 1, 1)));
		// Waiting alone does not quit; only a touch does.
		Assert.DoesNotContain("app quit", Run("wait 1"));
		Assert.Contains("app quit", Run("touch 360 640"));
	}

	[Fact]
	public void LogInIsRefusedWithAPopupUntilTheTermsAreTicked()
	{
		Start();
		Assert.Contains(Txt(csHanGul.List.POPUP_MSG_NEED_AGREEMENT), Run("click Btn_KakaoLogin"));
		Assert.Contains("Lbl_Agreement", Run("click Btn_Close", "click Btn_Agreement", "show"));
		Assert.Contains("Spr_CheckMark", Run("click Chk_Agree", "show"));
		// Chk_Agree toggles, so the second click unticks it and the guest log-in below is refused.
		Assert.Contains("Spr_ShadowMark", Run("click Chk_Agree", "show"));
		Assert.Contains(Txt(csHanGul.List.POPUP_MSG_NEED_AGREEMENT), Run("click Btn_CloseAgreement", "click Btn_GuestLogin"));
		Assert.Contains("scene: MENU\n", Run("click Btn_Close", "click Btn_Agreement", "click Chk_Agree", "click Btn_GuestLogin"));
	}

	[Fact]
	public void KakaoLogInMakesAMemberAndLoadsItsDataThenMenu()
	{
		Start();
		// Set before LogIn, which reads the code table from the server.
		Host.Server.m_Data["CodeTable"]["PetLevelupPrice"] = 250;
		Assert.EndsWith("scene: MENU\n", LogIn());
		var user = Host.Server.m_dicUser["1000"];
		Assert.Equal((user.m_nAryCoin[csGameServer.POPCORN], user.m_nAryCoin[csGameServer.GOLD], user.m_nAryCoin[csGameServer.GGUM]), (csDoc.m_nPopcorn, csDoc.m_nGold, csDoc.m_nGgum));
		Assert.True(csDoc.m_AryInvenPet[0].m_bIsAwake);				// pet 1001, the new member's
		// Compared sorted, so the order in which friends arrive does not matter.
		Assert.Equal(new[] { "1000", "1001", "1002", "1003", "1004" }, csKakaoMng.m_listAppFriends.Select(u => u.m_strUserID).Order());
		Assert.Equal(22400, csKakaoMng.m_listAppFriends.Find(u => u.m_strUserID == "1003").m_nScore);	// from the lobby
		Assert.Equal(3, csMissionMng.m_AryCategoryList[(int)csMissionMng.Category.Basic].m_nNum);
		Assert.Equal(250, csBalance.PET_LV_UP_GOLD_GAP_LEVEL);		// the code table read from the server
	}

	[Fact]
	public void AGuestPlaysWithGuestItemsAndPetsAndNoServerMember()
	{
		Start();
		string screens = LogIn(false);
		Assert.Contains("scene: MENU\n", screens);
		Assert.Equal(5, csDoc.m_AryEquipPet.Count(p => p.m_bIsAwake));
		csBalance.MAX_PLAY_TIME_DEFAULT = 5;		// a short round: a guest gets no balance data
		// The menus, then a round with all four boosters; 15 seconds cover the ready-go, the
		// 5-second round and the results.
		screens += Run("click Btn_Menu_MISSION", "click Btn_Menu_RANKING", "click Btn_CloseTip", "click Btn_Start", "click Btn_KingBomb_On",
			"click Btn_SameBlock_On", "click Btn_MagicFinger_On", "click Btn_AddTime_On", "click Btn_Start", "wait 15", "show");
		Assert.Contains("Lbl_Score_Total", screens);
		Assert.DoesNotContain("popup:", screens);
		Assert.Equal("scene: MENU\n", Run("click Btn_Retry"));
		// Still 4 members on the server, none of them made for the guest, and no session cookie.
		Assert.Equal(4, Host.Server.m_dicUser.Count);
		Assert.False(csNetMng.m_Cookie.SessionCookieIsSet);
	}

	[Fact]
	public void LogOutKeepsTheMemberUnregisterRemovesIt()
	{
		Start();
		LogIn();
		Run("click Btn_Menu_SETTING");
		Assert.Equal("scene: TITLE\n", Run("click Btn_LogOut"));
		Assert.True(Host.Server.m_dicUser.ContainsKey("1000"));
		Assert.False(csKakaoMng.m_bIsKakaoLogIn || csNetMng.m_Cookie.SessionCookieIsSet);
		// Btn_KakaoLogin goes straight to the menu, with no terms to tick again.
		Assert.Equal("scene: MENU\n", Run("click Btn_KakaoLogin"));
		Assert.Contains(Txt(csHanGul.List.POPUP_TITLE_UNREGIST), Run("click Btn_Menu_SETTING", "click Btn_Unregist"));
		Assert.Equal("scene: TITLE\n", Run("click Btn_Yes"));
		Assert.False(Host.Server.m_dicUser.ContainsKey("1000"));
	}

	[Fact]
	public void EscapeAsksToQuitNoResumesYesQuitsAndEscapeClosesAPopup()
	{
		Start();
		Assert.Contains(Txt(csHanGul.List.POPUP_QUIT_APP), Run("key escape"));
		// The quit popup pauses the game with timeScale 0, and No sets it back to 1.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("scene: TITLE\n", Run("click Btn_No"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains(Txt(csHanGul.List.POPUP_MSG_NEED_AGREEMENT), Run("click Btn_KakaoLogin"));
		// Escape closes the open popup rather than asking to quit.
		Assert.Equal("scene: TITLE\n", Run("key escape"));
		Assert.EndsWith("app quit\n", Run("key escape", "click Btn_Yes"));
	}

	[Fact]
	public void KakaoLogInWaitsForThePushRegistrationBeforeMenu()
	{
		Start();
		Run("click Btn_Agreement", "click Chk_Agree", "click Btn_CloseAll");		// whatever was clicked before
		// Sent as a message rather than through Run, so the test can step frames itself and see
		// the state before the log-in settles.
		GameObject.Find("Btn_KakaoLogin").SendMessage("OnClick");
		// At most 300 frames, until the title reports COMPLETED.
		for (int i = 0; i < 300 && csTitle.m_Inst.m_State != csTitle.STATE.COMPLETED; i++) Engine.Frame();
		Assert.NotNull(GameObject.Find("csGCM"));
		// Still loading: the menu waits for the push registration.
		Assert.Contains("loading: Connecting...", Host.Screen(false));
		Host.Settle();
		Assert.Equal(csAppMng.Scene.MENU, csAppMng.m_Cur_Scene);
	}

	[Fact]
	public void AFailedRequestShowsTheErrorAndReconnectResendsIt()
	{
		Start();
		Run("click Btn_Agreement", "click Chk_Agree");
		Host.Server.Stop();
		string screen = Run("click Btn_KakaoLogin");
		Assert.Contains(Txt(csHanGul.List.NO_NET), screen);
		Assert.Contains("Btn_Yes", screen);
		Host.Server.Start(csNetMng.m_strServerURL);
		// Yes resends the log-in to the restarted server, which then makes the member.
		Assert.Equal("scene: MENU\n", Run("click Btn_Yes"));
		Assert.True(Host.Server.m_dicUser.ContainsKey("1000"));
	}
}
