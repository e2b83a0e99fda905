// Tests of the menus and the rules they rest on, through the host's MENU scene.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from Start or Menu, drives the game through typed host commands, and checks
/// both the printed screen and the values the game (csDoc) and the server (Host.Server) keep, so
/// one step's effect is seen on each side.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Reads a game text, so an assertion follows the text table instead of repeating the string.
	/// </summary>
	static string Txt(csHanGul.List s) { return csHanGul.Get(s); }

	/// <summary>
	/// The server's record for user 1000, the Kakao ID the settings screen shows for the logged-in
	/// player; tests read it and also write to it to set up a case.
	/// </summary>
	static csServerUser Me { get { return Host.Server.m_dicUser["1000"]; } }

	// the game logged in with Kakao, at the ranking with the tip closed
	string Menu()
	{
		Start();
		LogIn();
		// The tip has to be closed here because the first menu after the title opens it over the
		// ranking.
		return Run("click Btn_CloseTip", "show");
	}

	// log out and in again: what the server keeps comes back
	static void LogInAgain()
	{
		// The log-out button sits in the settings menu and leads back to the title; logging in
		// again then reads whatever a test put on the server record.
		Run("click Btn_Menu_SETTING", "click Btn_LogOut", "click Btn_KakaoLogin");
	}

	// a friend's row of the ranking
	static csList_Rank_Item Row(string id)
	{
		// First throws when no ranking row has that Kakao ID, which fails the test.
		return Engine.Objects.Select(go => go.GetComponent<csList_Rank_Item>()).First(r => r != null && r.m_pKakaoUser.m_strUserID == id);
	}

	static string Click(GameObject go)
	{
		// Sends OnClick straight to an object that a typed command can't name, such as one of a
		// row's several buttons, and then lets the host settle before the screen is read.
		go.SendMessage("OnClick");
		Host.Settle();
		return Host.Screen(true);
	}

	static string Coupon(string number)
	{
		// Opens the coupon entry, types the number (empty for none) and confirms; the result popup
		// stays open, so callers close it with Btn_Close.
		return Run("click Btn_RegCoupon", "type Input_Coupon " + number, "click Btn_CouponYes");
	}

	[Fact]
	public void MenusChangeAndGoBackAndTheTipOpensAndCloses()
	{
		Start();
		Assert.Contains("Lbl_TipTitle", LogIn() + Run("show"));		// the first menu after the title shows the tip
		Assert.DoesNotContain("Lbl_TipTitle", Run("click Btn_CloseTip", "show"));
		Assert.Contains("Txt_MyName: 하늘", Run("click Btn_Menu_MY_INFO", "show"));
		Assert.Equal(csMenuMng.MENU.MY_INFO, csMenuMng.m_CurMenu);
		string screen = Run("click Btn_Back", "show") + Coupon("WELCOME2014") + Run("click Btn_Close", "click Btn_CouponClose", "show");
		Assert.Contains("UI/Lbl_Name: 서연", screen);
		Assert.DoesNotContain("Lbl_TipTitle", screen);		// once an install
		// Closing the coupon windows leaves the current menu at RANKING, where Btn_Back led.
		Assert.Equal(csMenuMng.MENU.RANKING, csMenuMng.m_CurMenu);
		Assert.Contains("Lbl_TipTitle", Run("click Btn_ShowTip", "show"));
	}

	[Fact]
	public void TheWeeklyRankingListsFriendsByScoreWithMedalsTabsAndTimeLeft()
	{
		string screen = Menu();
		// Takes the name from each row's indented line in screen order, so the array shows the
		// ranking order.
		string[] names = screen.Split('\n').Where(l => l.StartsWith("  UI/Lbl_Name: ")).Select(l => l.Substring(15)).ToArray();
		Assert.Equal(new[] { "서연", "민지", "준호", "도윤", "하늘" }, names);
		Assert.Contains("UI/Lbl_Score: 22,400", screen);
		Assert.Contains("UI/Lbl_Rank: 4", screen);
		Assert.Equal(5, screen.Split('\n').Count(l => l == "  UI/Lbl_FriendCnt: 4명"));		// mine too
		// The top row's friend, 1003, carries the medal at index 0 of m_objAryMedal.
		Assert.True(Row("1003").m_objAryMedal[0].activeInHierarchy && Row("1002").m_objAryMedal[2].activeInHierarchy);
		Assert.Contains("Lbl_RemainTimeWeeklyRank: 주간 랭킹 마감까지", screen);
		Assert.Contains("Spr_Tab_SendGgum", screen);
		// The pester tab swaps the row buttons: pester buttons show and the send-ggum buttons go.
		screen = Run("click Tab_PesterGgum", "show");
		Assert.Contains("Spr_Tab_PesterGgum", screen);
		Assert.Contains("Btn_PesterGgum", screen);
		Assert.DoesNotContain("Btn_SendGgum", screen);
	}

	[Fact]
	public void GgumSentToAFriendWaitsItsDelayAndMyMessagesBlockAndUnblock()
	{
		Menu();
		Assert.Contains(string.Format(Txt(csHanGul.List.ASK_SEND_GIFT_GGUM), "서연"), Run("click Btn_SendGgum"));
		// The delay shows 07:59, one second under 08:00, because time has passed since the gift
		// was sent.
		Assert.Contains("Lbl_RemainTime_SendGgum: 07:59", Run("click Btn_Yes", "show"));
		// The gift reaches 1003's server mailbox as a single ggum mail from 1000, and one Kakao
		// message goes out to 1003.
		Assert.Single(Host.Server.m_dicUser["1003"].m_listMail, m => m.m_strSenderID == "1000" && m.m_nItemCode == csGameServer.GGUM);
		Assert.Equal("1003", Host.Activity.m_listKakaoMessages.Single().m_strTarget);
		// Button 0 of a row is the send button, hidden while its delay runs.
		Assert.False(Row("1003").m_objAryBtn_SendGgum[0].activeInHierarchy);

		// On my own row the send button asks about blocking my messages instead of sending a gift.
		Assert.Contains(Txt(csHanGul.List.ASK_SET_MSG_BLOCK), Click(Row("1000").m_objAryBtn_SendGgum[0]));
		Run("click Btn_Yes");
		Assert.True(Me.m_bMessageBlocked);
		Click(Row("1000").m_objAryBtn_SendGgum[3]);			// unblock on my own row
		// Unblocking also hides button 3 of my row.
		Assert.False(Me.m_bMessageBlocked || Row("1000").m_objAryBtn_SendGgum[3].activeInHierarchy);
	}

	[Fact]
	public void PesteringAFriendSendsAKakaoMessageAndWaitsItsDelay()
	{
		Menu();
		Assert.Contains(string.Format(Txt(csHanGul.List.ASK_PESTER_GGUM_MSG), "서연"), Run("click Tab_PesterGgum", "click Btn_PesterGgum"));
		Assert.Contains("Lbl_RemainTime_PesterGgum: 07:59", Run("click Btn_Yes", "show"));
		// The pester delay is kept on my server record per friend ID, as the time it ends: more
		// than seven hours ahead.
		Assert.True(Me.m_dicPester["1003"] > DateTime.Now.AddHours(7));
		// The Kakao message is the default pester text filled in with my own name, not the
		// friend's.
		Assert.Equal(string.Format(Txt(csHanGul.List.STR_KAKAO_MSG_DEFAULT_PESTER_GGUM), "하늘"), Host.Activity.m_listKakaoMessages.Single().m_strText);
	}

	[Fact]
	public void PopcornGiftedThroughAPurchaseReachesTheFriendsMailbox()
	{
		Menu();
		Run("click Tab_SendPopcorn", "click Btn_SendPopcorn 2", "click Btn_Yes");		// the second row's
		// A popcorn gift is paid with money, so it opens the shop in popcorn mode.
		Assert.Equal(csShopMng.Mode.Popcorn, csShopMng.m_Mode);
		// Without this the purchase fails, as the shop test shows with ERROR_NET_PURCHASE_FAIL.
		Host.Activity.Test_PayNextPurchase();
		Assert.Contains(string.Format(Txt(csHanGul.List.RESULT_MSG_COMPLETE_GIFT_POPCORN), "민지", 10), Run("click Btn_Buy"));
		Assert.Single(Host.Server.m_dicUser["1001"].m_listMail, m => m.m_strSenderID == "1000" && m.m_nItemCode == csGameServer.POPCORN && m.m_nItemAmount == 10);
		// My own popcorn stays at 20, so the 10 sent came from the purchase and not from my
		// balance.
		Assert.Equal(20, Me.m_nAryCoin[csGameServer.POPCORN]);
	}

	[Fact]
	public void TheMailboxListsMailsTakesOneThenAll()
	{
		Menu();
		Coupon("WELCOME2014");
		string screen = Run("click Btn_Close", "click Btn_CouponClose", "click Btn_Menu_GIFT", "show");
		Assert.Contains("UI/Lbl_Comment: " + string.Format(Txt(csHanGul.List.MSG_GIFT_RECV_ITEM), "운영자", "팝콘", 5), screen);
		Assert.Equal(2, screen.Split('\n').Count(l => l.Contains("Lbl_Comment")));
		// Taking the five-popcorn mail gives 20 + 5 = 25 in csDoc and leaves one mail on the
		// server.
		Assert.Contains("팝콘 5개를 얻었습니다", Run("click Btn_Recv_Popcorn"));
		Assert.Equal((25, 1), (csDoc.m_nPopcorn, Me.m_listMail.Count));
		Assert.Contains(Txt(csHanGul.List.MSG_SUCC_GET_ALL_ITEM), Run("click Btn_Close", "click Btn_RecvAll"));
		// Taking all adds the last mail's 10: 25 + 10 = 35 on both sides, and the server mailbox
		// empties.
		Assert.Equal((35, 35, 0), (csDoc.m_nPopcorn, Me.m_nAryCoin[csGameServer.POPCORN], Me.m_listMail.Count));
		Assert.DoesNotContain("Lbl_Comment", Run("click Btn_Close", "show"));
		Assert.Equal("scene: MENU\n", Run("click Btn_Menu_RANKING"));	// an empty mailbox (-104) is no error
	}

	[Fact]
	public void InvitingFriendsCountsTheInvitesAndWarnsOfBlockingFriends()
	{
		Menu();
		string screen = Run("click Btn_Menu_INVITE", "show");
		// Each invite slot shows its reward: 20 coupons for the first, 1250 gold for the second.
		Assert.Contains("Slot_0/Lbl_Reward: 쿠폰20개", screen);
		Assert.Contains("Slot_1/Lbl_Reward: 1250골드", screen);
		Assert.Contains(string.Format(Txt(csHanGul.List.POPUP_CONTENTS_INVITE), "지우"), Run("click Btn_Invite"));
		Assert.Contains(Txt(csHanGul.List.POPUP_CONTENTS_INVITE_SUCC), Run("click Btn_Yes"));
		Assert.Contains("Lbl_InviteCnt: 초대한 친구 1명", Run("click Btn_Close", "show"));
		Assert.Equal(1, Me.m_nInviteCount);
		Run("click Btn_Invite", "click Btn_Yes", "click Btn_Close");
		// Three invites have been tried by now, but the count stays 2.
		Assert.Contains(Txt(csHanGul.List.POPUP_CONTENTS_INVITE_BLOCKED), Run("click Btn_Invite", "click Btn_Yes"));	// 수아
		Assert.Equal(2, Me.m_nInviteCount);
		// Eighteen rounds, for i from 2 to 19, take the count from 2 to 20.
		for (int i = 2; i < 20; i++) Run("click Btn_Close", "click Btn_Invite", "click Btn_Yes");
		Assert.Equal(4, Me.m_listMail.Count(m => m.m_nMailType == (int)csGiftMng.GiftType.InviteRew));		// the rewards of 5, 10, 15 and 20 invites
		Assert.Contains("하루에 20명까지만", Run("click Btn_Close", "click Btn_Invite", "click Btn_Yes"));		// Kakao's limit, the game's number
		// The refused invite leaves the count at 20.
		Assert.Equal(20, Me.m_nInviteCount);
	}

	[Fact]
	public void AMissionDoneIsClaimedOnceForItsReward()
	{
		Menu();
		// At first no mission shows as completed on any of the three tabs.
		Assert.DoesNotContain("Spr_Completed", Run("click Btn_Menu_MISSION", "click Tab_Weekly", "click Tab_Event", "show"));
		Assert.DoesNotContain("Spr_NewMission", Run("show"));
		// Buying the pet in slot 1 completes a mission, and the menu then shows the new-mission
		// mark.
		Run("click Btn_Menu_PET_SHOP", "click Btn_Slot_1", "click Btn_Buy", "click Btn_Close", "click Btn_Menu_RANKING");
		Assert.Contains("Spr_NewMission", Run("show"));
		string screen = Run("click Btn_Menu_MISSION", "show");
		Assert.Contains("Spr_Tab_Basic", screen);
		Assert.Contains("Txt_RewCompleted: " + Txt(csHanGul.List.MISSION_COMPLETE), screen);
		Assert.Contains("Running/Txt_RewRunning: 0 / 1", screen);
		Assert.Contains("쿠폰 10개를 얻었습니다", Run("click Btn_Reward"));
		// The reward is 10 coupons on both sides, and mission 3 goes into the server's rewarded
		// set, so it can't be claimed again.
		Assert.Equal((10, 10), (csDoc.m_nCoupon, Me.m_nAryCoin[csGameServer.COUPON]));
		Assert.Contains(3, Me.m_setRewarded);
		screen = Run("click Btn_Close", "show");
		// Once the reward is claimed, both its button and the new-mission mark are gone.
		Assert.DoesNotContain("Btn_Reward", screen);
		Assert.DoesNotContain("Spr_NewMission", screen);
		screen = Run("click Tab_Event", "show");
		Assert.Contains("Lbl_Name: 3만점 이벤트", screen);
		Assert.DoesNotContain("첫 펫", screen);
	}

	[Fact]
	public void BoostersEquipPetRanksAreChosenAndMyInfoShowsLevelsAndRecords()
	{
		Menu();
		// Choosing King Bomb in MY_ITEM equips one, as its name and csDoc.m_nAryItem show.
		Assert.Contains("Txt_Name: 킹 폭탄", Run("click Btn_Menu_MY_ITEM", "click Btn_KingBomb", "show"));
		Assert.Equal(1, csDoc.m_nAryItem[csCommon.ITEM_TYPE_KING_BOMB]);
		// Btn_KingBomb_On takes it off again, and the count goes back to 0.
		Assert.Contains("Btn_KingBomb ", Run("click Btn_KingBomb_On", "show"));
		Assert.Equal(0, csDoc.m_nAryItem[csCommon.ITEM_TYPE_KING_BOMB]);

		// A rare pet costs 30 popcorn, so both sides get 40 before buying.
		Me.m_nAryCoin[csGameServer.POPCORN] = csDoc.m_nPopcorn = 40;
		// Rank button 1 picks the rare rank for equipped pet 0; buying it sets that pet's rank to
		// 1.
		Assert.Contains("Txt_Name: 엔젤라[레어]", Run("click Btn_Pet_0", "click Btn_Rank_1", "show"));
		Assert.Contains("[레어] 엔젤라", Run("click Btn_BuyNow"));
		Assert.Equal(1, csDoc.m_AryEquipPet[0].m_nRank);
		Assert.Contains("Spr_Rank_1", Run("click Btn_Close", "show"));
		// Rank button 0 goes back to the lower rank without a purchase.
		Run("click Btn_Rank_0");
		Assert.Equal(0, csDoc.m_AryEquipPet[0].m_nRank);

		// The best score is set only on the server, so it shows only after logging in again,
		// printed as 12,345점.
		Me.m_nBestScore = 12345;
		LogInAgain();
		string screen = Run("click Btn_Menu_MY_INFO", "show");
		Assert.Contains("Txt_BestScore: 12,345점", screen);
		Assert.Contains("AryTxt_PetLevel_5: Lv 1", screen);
	}

	[Fact]
	public void PetsAreBoughtWithPopcornAndLeveledWithGoldEachWithItsNotEnoughPopup()
	{
		Menu();
		Assert.Contains("Txt_Name: 브라더후드[노멀]", Run("click Btn_Menu_PET_SHOP", "click Btn_Slot_1", "show"));
		Assert.Contains("[노멀] 브라더후드", Run("click Btn_Buy"));
		// The normal pet costs 10: 20 − 10 = 10 popcorn on both sides, pet 1002 is on the server,
		// and inventory slot 1 is awake.
		Assert.Equal((10, 10), (csDoc.m_nPopcorn, Me.m_nAryCoin[csGameServer.POPCORN]));
		Assert.True(Me.m_dicPet.ContainsKey(1002) && csDoc.m_AryInvenPet[1].m_bIsAwake);
		// Slot 6 costs more than the 10 left, so the not-enough popup comes; its Yes opens the
		// popcorn shop.
		Assert.Contains(Txt(csHanGul.List.ERROR_NET_NOT_ENOUGH_POPCORN), Run("click Btn_Close", "click Btn_Slot_6", "click Btn_Buy"));
		Run("click Btn_Yes");
		Assert.Equal(csShopMng.Mode.Popcorn, csShopMng.m_Mode);
		string screen = Run("click Btn_CloseShop", "click Btn_Slot_12", "show");		// legend Jack without the rare one
		Assert.Contains(Txt(csHanGul.List.UPPER_PET_CAN_NOT_BUY_1), screen);
		// A locked pet shows why it is locked and has no buy button.
		Assert.DoesNotContain("Btn_Buy", screen);

		Assert.Contains("Txt_Price_Gold: 200", Run("click Btn_Menu_MY_ITEM", "click Btn_Pet_0", "show"));
		Assert.Contains("Btn_Pet_0/Txt_Level: Lv.2", Run("click Btn_LvUp", "show"));
		// The first level-up costs 200: 3000 − 200 = 2800 gold, and pet 1001 reaches level 2.
		Assert.Equal((2800, 2800, 2), (csDoc.m_nGold, Me.m_nAryCoin[csGameServer.GOLD], Me.m_dicPet[1001].m_nLevel));
		// 399 gold is short of the next level's price, so the popup's Yes opens the gold shop and
		// the level stays 2.
		Me.m_nAryCoin[csGameServer.GOLD] = csDoc.m_nGold = 399;
		Assert.Contains(Txt(csHanGul.List.ERROR_NET_NOT_ENOUGH_GOLD), Run("click Btn_LvUp"));
		Run("click Btn_Yes");
		Assert.Equal(csShopMng.Mode.Gold, csShopMng.m_Mode);
		Assert.Equal(2, Me.m_dicPet[1001].m_nLevel);
	}

	[Fact]
	public void StartPaysAGgumAndTheBoostersGoldThenLoadsTheGame()
	{
		Menu();
		// The first Btn_Start opens the booster choice; King Bomb is picked there, and the second
		// Btn_Start pays and loads GAME.
		Run("click Btn_Start", "click Btn_KingBomb");
		Assert.StartsWith("scene: GAME", Run("click Btn_Start"));
		// One ggum and King Bomb's 500 gold are paid: 5 − 1 = 4 and 3000 − 500 = 2500, the same in
		// csDoc, which also counts the play.
		Assert.Equal((4, 2500), (Me.m_nAryCoin[csGameServer.GGUM], Me.m_nAryCoin[csGameServer.GOLD]));
		Assert.Equal((4, 2500, 1), (csDoc.m_nGgum, csDoc.m_nGold, csDoc.m_nPlayCount));
		// The server records the game under the score ID that csDoc got.
		Assert.True(Me.m_dicGame.ContainsKey(csDoc.m_strScoreID));
	}

	[Fact]
	public void TheFreeTrialPlaysWithEverythingThenCountsDownToTheNextDay()
	{
		Menu();
		Assert.Contains(Txt(csHanGul.List.ASK_START_FREE_TRIAL_GAME), Run("click Btn_FreeTrial"));
		Assert.StartsWith("scene: GAME", Run("click Btn_Yes"));
		// The trial is marked in csDoc and on the server, the next one is about a day away, all
		// five equipped pets are legend rank at max level, each item is 1, and the button is
		// disabled.
		Assert.True(csDoc.m_bIsFreeTrialGame && Me.m_dicGame[csDoc.m_strScoreID]);
		Assert.True(Me.m_dtNextFreeTrial > DateTime.Now.AddHours(23.9));
		Assert.Equal(5, csDoc.m_AryEquipPet.Count(p => p.m_nRank == csCommon.PET_RANK_LEGEND && p.m_nLevel == csBalance.MAX_PET_LEVEL));
		Assert.All(csDoc.m_nAryItem, n => Assert.Equal(1, n));
		Assert.False(csDoc.m_bIsEnable_FreeTrialGame);
	}

	[Fact]
	public void TheFreeTrialButtonComesBackWhenItsCountdownEnds()
	{
		Menu();
		csDoc.m_bIsEnable_FreeTrialGame = false;
		csDoc.m_Time_RegenFreeTrialGame = DateTime.Now.AddMinutes(90);
		// A regen time 90 minutes ahead shows 01:29:59 after a short wait, and the button stays
		// hidden while it counts down.
		string screen = Run("wait 0.1", "show");
		Assert.Contains("Lbl_RemainTime_FreeTrial: 01:29:59", screen);
		Assert.DoesNotContain("Btn_FreeTrial", screen);
		// Once the regen time is now, the next update brings the button back.
		csDoc.m_Time_RegenFreeTrialGame = DateTime.Now;
		Assert.Contains("Btn_FreeTrial", Run("wait 0.1", "show"));
	}

	[Fact]
	public void GoldAndGgumAreBoughtWithPopcornAndPopcornWithMoneyOnlyWhenPaid()
	{
		Menu();
		Assert.Contains("골드 5000개를 얻었습니다", Run("click Btn_Shop_Gold", "click Btn_Buy"));
		Assert.Contains("꿈 1개를 얻었습니다", Run("click Btn_Close", "click Btn_CloseShop", "click Btn_Shop_Ggum", "click Btn_Buy"));
		// Six ggum against a cap of five shows as +1.
		Assert.Contains("Lbl_Ggum: +1", Run("click Btn_Close", "click Btn_CloseShop", "show"));
		// Popcorn 20 − 14 = 6 paid for both, gold 3000 + 5000 = 8000, ggum 5 + 1 = 6.
		Assert.Equal((14, 8000, 6), (Me.m_nAryCoin[csGameServer.POPCORN], Me.m_nAryCoin[csGameServer.GOLD], Me.m_nAryCoin[csGameServer.GGUM]));
		Assert.Equal((14, 8000, 6), (csDoc.m_nPopcorn, csDoc.m_nGold, csDoc.m_nGgum));

		// With no paid purchase set up, the money purchase fails and popcorn stays at 14.
		Assert.Contains(Txt(csHanGul.List.ERROR_NET_PURCHASE_FAIL), Run("click Btn_Shop_Popcorn", "click Btn_Buy"));
		Assert.Equal(14, Me.m_nAryCoin[csGameServer.POPCORN]);
		Host.Activity.Test_PayNextPurchase();
		Assert.Contains("팝콘 10개를 얻었습니다", Run("click Btn_Yes"));		// the purchase tried again
		// 14 + 10 = 24 on both sides.
		Assert.Equal((24, 24), (csDoc.m_nPopcorn, Me.m_nAryCoin[csGameServer.POPCORN]));
	}

	[Fact]
	public void ACouponNumberIsNeededAGoodOneRewardsOnceBadOnesShowWhy()
	{
		Menu();
		// An empty number is refused with MSG_NONE_COUPON_NUMBER.
		Assert.Contains(Txt(csHanGul.List.MSG_NONE_COUPON_NUMBER), Coupon(""));
		Assert.Contains(Txt(csHanGul.List.RESULT_MSG_COUPON_NONE_ID) + "  buttons: Btn_Close\n", Run("click Btn_Close") + Coupon("XYZ"));	// OK: a resend gets the same
		Assert.Contains(Txt(csHanGul.List.RESULT_MSG_COUPON_EXPIRE), Run("click Btn_Close") + Coupon("XMAS2013"));
		Assert.Contains(Txt(csHanGul.List.RESULT_MSG_COUPON_COMPLETE), Run("click Btn_Close") + Coupon("WELCOME2014"));
		Assert.Equal("scene: MENU\n", Run("click Btn_Close"));			// closing reloads the mailbox
		Assert.Equal(2, csGiftMng.m_Inst.m_listData.Count);
		// Using WELCOME2014 again reports it as expired, and the server mailbox stays at its two
		// mails.
		Assert.Contains(Txt(csHanGul.List.RESULT_MSG_COUPON_EXPIRE), Coupon("WELCOME2014"));
		Assert.Equal(2, Me.m_listMail.Count);
		// Btn_CouponClose closes the coupon entry.
		Assert.DoesNotContain("Input_Coupon", Run("click Btn_Close", "click Btn_CouponClose", "show"));
	}

	[Fact]
	public void SettingsShowIdAndVersionAndAreSavedAppliedAndLoadedAgain()
	{
		Menu();
		string screen = Run("click Btn_Menu_SETTING", "show");
		Assert.Contains("LblKakaoID: 1000", screen);
		Assert.Contains("LblVersion: v.1.2.0", screen);
		Assert.True(GameObject.Find("Channel_32").audio.isPlaying);		// the title's voice
		// The _On buttons turn each setting off: BGM stops channel 0, effects stop channel 32.
		Run("click Btn_BGM_On", "click Btn_EFT_On", "click Btn_ZYRO_On");
		Assert.False(GameObject.Find("Channel_0").audio.isPlaying);
		Assert.False(GameObject.Find("Channel_32").audio.isPlaying);
		// Btn_BGM_Off turns the music back on.
		Run("click Btn_BGM_Off");
		Assert.True(GameObject.Find("Channel_0").audio.isPlaying);

		// Blocking messages asks first; Yes blocks them on the server and swaps the button to
		// Btn_MSG_Off.
		Assert.Contains(Txt(csHanGul.List.ASK_SET_MSG_BLOCK), Run("click Btn_MSG_On"));
		Assert.Contains("Btn_MSG_Off", Run("click Btn_Yes", "show"));
		Assert.True(Me.m_bMessageBlocked);
		Run("click Btn_MSG_Off");
		Assert.False(Me.m_bMessageBlocked);

		// Menu starts the game again with the same PlayerPrefs file, so the saved settings are
		// loaded and effects stay off.
		Menu();
		Assert.Equal(new[] { 1, 0, 1, 0 }, csAppMng.m_nArySetting);
		Assert.Contains("Btn_EFT_Off", Run("click Btn_Menu_SETTING", "show"));
	}

	[Fact]
	public void TheWebPageOpens()
	{
		Menu();
		// The host prints the URL that the page button opens.
		Assert.EndsWith("opened URL: http://www.kakao.com/\n", Run("click Btn_Menu_SETTING", "click Btn_OpenWeb"));
	}

	[Fact]
	public void GgumComesBackOneAtATimeWhileUnderTheCap()
	{
		Menu();
		// With three ggum and a regen time of now, a short wait brings one back (3 + 1 = 4); the
		// next timer restarts at 19:59 and the fifth slot is dimmed.
		csDoc.m_nGgum = 3;
		csDoc.m_Time_RegenGgum = DateTime.Now;
		string screen = Run("wait 0.1", "show");
		Assert.Contains("Lbl_RegenGgumTime: 19:59", screen);
		Assert.Equal(4, csDoc.m_nGgum);
		Assert.Contains("Spr_Ggum_3 Spr_Ggum_4(dim)", screen);
		// One more regen reaches the cap, and the timer and the dimmed slot go.
		csDoc.m_Time_RegenGgum = DateTime.Now;
		screen = Run("wait 0.1", "show");
		Assert.DoesNotContain("Lbl_RegenGgumTime", screen);
		Assert.DoesNotContain("(dim)", screen);
		Assert.Equal(csBalance.MAX_GGUM, csDoc.m_nGgum);
		// At the cap, a regen that falls due adds nothing.
		csDoc.m_Time_RegenGgum = DateTime.Now;
		Run("wait 0.1");
		Assert.Equal(csBalance.MAX_GGUM, csDoc.m_nGgum);
	}

	[Fact]
	public void GiftAndPesterDelaysComeBackFromTheServerAtTheNextLogInAndBlockingFriendsShowIt()
	{
		Menu();
		// Sends ggum and pesters the top friend, then logs in again, so both delays have to come
		// from the server.
		Run("click Btn_SendGgum", "click Btn_Yes", "click Tab_PesterGgum", "click Btn_PesterGgum", "click Btn_Yes");
		LogInAgain();
		Assert.Contains("Lbl_RemainTime_SendGgum: 07:59", Run("show"));
		// Friend 1004's row shows button 2 instead of button 0, on both tabs.
		Assert.True(Row("1004").m_objAryBtn_SendGgum[2].activeInHierarchy && !Row("1004").m_objAryBtn_SendGgum[0].activeInHierarchy);
		Assert.Contains("Lbl_RemainTime_PesterGgum: 07:59", Run("click Tab_PesterGgum", "show"));
		Assert.True(Row("1004").m_objAryBtn_PesterGgum[2].activeInHierarchy && !Row("1004").m_objAryBtn_PesterGgum[0].activeInHierarchy);
	}

	[Fact]
	public void NotEnoughIsCheckedBeforeAskingTheServerAndAgainByIt()
	{
		Menu();
		csDoc.m_nGgum = 0;
		csDoc.m_Time_RegenGgum = DateTime.Now.AddMinutes(20);
		// The start is refused with zero ggum; the popup's Yes opens the ggum shop.
		Assert.Contains(Txt(csHanGul.List.ERROR_NET_NOT_ENOUGH_GGUM), Run("click Btn_Start", "click Btn_Start"));
		Run("click Btn_Yes");
		Assert.Equal(csShopMng.Mode.Ggum, csShopMng.m_Mode);
		csDoc.m_nGgum = csBalance.MAX_GGUM;
		csDoc.m_nGold = 499;
		// 499 gold is one short of King Bomb's 500, so the start fails and the server records no
		// game.
		Assert.Contains(Txt(csHanGul.List.ERROR_NET_NOT_ENOUGH_GOLD_START_GAME), Run("click Btn_CloseShop", "click Btn_KingBomb", "click Btn_Start"));
		Assert.Empty(Me.m_dicGame);

		csDoc.m_nPopcorn = 100;		// the server has 20 for a rare pet of 30
		// The game sees 100 popcorn and sends the request; the server, with 20 against the price
		// of 30, refuses it.
		Assert.Contains(Txt(csHanGul.List.ERROR_NET_NOT_ENOUGH_POPCORN), Run("click Btn_No", "click Btn_Menu_PET_SHOP", "click Btn_Slot_5", "click Btn_Buy"));
		// Neither side gains the pet: it is not on the server, and slot 5 stays asleep.
		Assert.False(Me.m_dicPet.ContainsKey(2001) || csDoc.m_AryInvenPet[5].m_bIsAwake);
		Assert.Equal(20, Me.m_nAryCoin[csGameServer.POPCORN]);
	}

	[Fact]
	public void AFriendIsInvitedOnceIn31DaysAndTheFifthInviteMailsItsReward()
	{
		Menu();
		// Four invites are already on the server, so this invite is the fifth.
		Me.m_nInviteCount = 4;
		Run("click Btn_Menu_INVITE", "click Btn_Invite", "click Btn_Yes", "click Btn_Close");
		LogInAgain();
		string screen = Run("click Btn_Menu_INVITE", "show");
		Assert.Contains("Lbl_InviteCnt: 초대한 친구 5명", screen);
		// After logging in again the first reward slot shows as finished and the second doesn't.
		Assert.True(GameObject.Find("Slot_0").transform.Find("Spr_Finished").gameObject.activeInHierarchy);
		Assert.False(GameObject.Find("Slot_1").transform.Find("Spr_Finished").gameObject.activeInHierarchy);
		Assert.Contains(string.Format(Txt(csHanGul.List.POPUP_CONTENTS_INVITE_WARN_LIMIT_31_DAY), 31), Run("click Btn_Invite", "click Btn_Yes"));	// 지우 again
		// The refused re-invite leaves the count at 5.
		Assert.Equal(5, Me.m_nInviteCount);
		// The reward for five invites, 20 coupons, arrives as mail from the operator.
		Assert.Contains("운영자님에게서 쿠폰 20개를", Run("click Btn_Close", "click Btn_Menu_GIFT", "show"));
	}
}
