// Tests of playing a round and the gacha shop, from the menu through the host's GAME and GACHASHOP
// scenes, and the rules the round rests on. Rounds are short (the server's balance data) and their blocks come from a
// fixed Random.seed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives whole rounds through the host's text commands and checks the results in the game's static
/// state and in the server's member record. Play edits the server's balance and new-member data
/// after Start and before LogIn, so the member logs in with them. It then equips boosters and fixes
/// Random.seed just before the round starts. Chain numbers the blocks and searches them for a
/// linked path, and Drag turns blocks into their indices in Blocks() for a drag command. Each test
/// then reads scores, timers, labels and coins, comparing the client's values with the server's
/// where both exist.
/// </summary>
public class PlayTests : GameTest
{
	/// <summary>
	/// The server's record for member "1000", the one LogIn makes, so it can only be read after a
	/// log-in.
	/// </summary>
	static csServerUser Me { get { return Host.Server.m_dicUser["1000"]; } }

	// log in (a member with `gold`), close the tip, equip the boosters in MY_ITEM, start a round of `seconds` (a continue or the
	// add-time booster gives 5 more) and wait out the ready-go
	string Play(int seconds = 15, int gold = 3000, params string[] boosters)
	{
		Start();
		// Set between Start and LogIn because the log-in is what loads the balance data, so a
		// change made after it would not reach this round.
		Host.Server.m_Data["Balance"]["m_MAX_PLAY_TIME_DEFAULT"] = seconds;
		Host.Server.m_Data["Balance"]["m_ITEM_ADD_PLAY_TIME"] = 5;
		Host.Server.m_Data["NewUser"]["GoldCoin"] = gold;
		LogIn();
		// The first Btn_Start leaves the menu for MY_ITEM; the second one, below, starts the
		// round.
		Run("click Btn_CloseTip", "click Btn_Start");
		// Each name becomes a button, e.g. "KingBomb" clicks Btn_KingBomb.
		foreach (string b in boosters) Run("click Btn_" + b);
		// Set just before the round so the blocks fall in the same layout on each run; tests pick
		// blocks with First and Single, which throw on a layout that lacks them.
		UnityEngine.Random.seed = 1;
		// Returns the screen right after the start, plus whatever the 5 seconds of ready-go print.
		return Run("click Btn_Start", "show") + Run("wait 5");
	}

	/// <summary>
	/// The order is whatever FindGameObjectsWithTag returns. Drag sends positions in this array, so
	/// it expects the numbering made by the last `blocks` command; that is why tests run `blocks`
	/// just before dragging blocks they picked themselves.
	/// </summary>
	static csBlock[] Blocks() { return GameObject.FindGameObjectsWithTag("Block").Select(go => go.GetComponent<csBlock>()).ToArray(); }

	/// <summary>
	/// Only blocks that are none of bomb, king bomb or same block link into Chain's paths.
	/// </summary>
	static bool Plain(csBlock b) { return !b.m_bIsBomb && !b.m_bIsKingBomb && !b.m_bIsSameBlock; }

	// the blocks in a share of the game's reach of b (csBlock.Enter_Touch): a margin for blocks still moving a little
	static IEnumerable<csBlock> Reach(csBlock b, float share)
	{
		// Block b itself lies inside the sphere, so callers exclude it. Passing true takes the
		// radius with the magic finger counted in, and each collider is mapped to the csBlock on
		// its root. Shares of 0.8 and 1.2 give a block that is surely in reach or surely out of
		// it.
		return Physics.OverlapSphere(b.transform.position, csGameCursor.Get_Radius(b.m_fScale, true) * share, csCommon.LAYER_IDX_BLOCK).Select(c => c.transform.root.GetComponent<csBlock>());
	}

	// numbers the blocks (`blocks`) and finds a path of n plain blocks of one type, each in reach of the one before
	static List<csBlock> Chain(int n)
	{
		Run("blocks");
		List<csBlock> path = new List<csBlock>();
		// A depth-first search with backtracking over the shared path: each call appends b and
		// succeeds once the path holds n blocks.
		bool Walk(csBlock b)
		{
			path.Add(b);
			// Any stops at the first neighbour from which Walk completes; that neighbour must be
			// unvisited, plain and of b's type. For n = 3: start at A, move to a same-typed B in
			// A's reach, then to C in B's reach, which gives Count 3 and passes true back up the
			// calls.
			if (path.Count == n || Reach(b, 0.8f).Any(o => !path.Contains(o) && Plain(o) && o.m_nType == b.m_nType && Walk(o))) return true;
			// Backtrack, so a later route can still use b.
			path.Remove(b);
			return false;
		}
		// Each plain block is tried as a start. A failed Walk leaves path empty, and null means no
		// chain of n exists.
		return Blocks().Any(b => Plain(b) && Walk(b)) ? path : null;
	}

	// a chain of 8 blocks or fewer, at least 4, waiting for one if need be
	static List<csBlock> LongChain()
	{
		// Up to ten passes half a second apart, letting new blocks fall. The wait in the loop step
		// also runs after the last failed pass, before null is returned.
		for (int i = 0; i < 10; i++, Run("wait 0.5"))
			foreach (List<csBlock> c in Enumerable.Range(4, 5).Reverse().Select(Chain)) if (c != null) return c;
		return null;
	}

	static string Drag(IEnumerable<csBlock> path)
	{
		csBlock[] all = Blocks();
		// The blocks become indices within one snapshot taken here, e.g. "drag 12 7 12" for a path
		// that comes back onto its first block.
		return Run("drag " + string.Join(" ", path.Select(b => Array.IndexOf(all, b))));
	}

	/// <summary>
	/// GameObject.Find returns null for a name it cannot find, so a label that is not on screen
	/// throws here.
	/// </summary>
	static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	[Fact]
	public void ARoundFromTheMenuPopsAChainOfThreeAndEndsWhenTheTimeRunsOut()
	{
		Assert.Contains("Lbl_ReadyGo", Play());
		Assert.Equal(csGameMng.GameState.GAME_PLAY, csGameMng.m_GameState);
		Assert.Equal(csBalance.MAX_BLOCK_NUM, Blocks().Length);
		List<csBlock> chain = Chain(3);
		Drag(chain);
		// Unity's == reports a destroyed component as null, so this checks that each block of the
		// chain popped.
		Assert.All(chain, b => Assert.True(b == null));
		Assert.Contains("Lbl_Score: 300", Run("show"));
		// The 15 seconds of the round run out within this wait.
		Assert.Contains("Lbl_TimeOver: TIME OVER", Run("wait 15", "show"));
		Assert.Contains("Lbl_Score_Total: 303", Run("wait 3", "show"));
	}

	[Fact]
	public void BoostersGiveAKingBombASameBlockAWiderReachAndMoreTime()
	{
		Play(15, 5000, "KingBomb", "SameBlock", "MagicFinger", "AddTime");
		Assert.InRange(csTimeGage.m_Remain_PlayTime, 15 + 5 - 1, 15 + 5);		// the round and the booster, less what passed since the ready-go
		// With MagicFinger on, the reach Get_Radius(scale, true) is the plain radius times the
		// booster's scale.
		Assert.Equal(csGameCursor.Get_Radius(1) * csBalance.ITEM_MAGIC_FINGER_ADD_RADIUS_SCALE, csGameCursor.Get_Radius(1, true));
		Run("wait 2");		// the blocks at rest
		// Single asserts that each booster put exactly one such block on the field.
		csBlock king = Blocks().Single(b => b.m_bIsKingBomb), same = Blocks().Single(b => b.m_bIsSameBlock);
		// The plain blocks within twice the hit radius of the world origin, taken before the king
		// bomb goes off; all of them must be gone after it.
		csBlock[] near = Physics.OverlapSphere(Vector3.zero, csGameCursor.HIT_AREA_RADIUS * 2, csCommon.LAYER_IDX_BLOCK).Select(c => c.transform.root.GetComponent<csBlock>()).Where(Plain).ToArray();
		Run("blocks");
		Drag(new[] { king });
		Assert.All(near.Append(king), b => Assert.True(b == null));
		csBlock mate = Reach(same, 0.8f).FirstOrDefault(b => Plain(b) && b.m_nType == same.m_nType);
		if (mate == null)		// none of its kind in reach in this layout: one is put beside it
		{
			mate = Blocks().First(b => Plain(b) && b.m_nType == same.m_nType);
			// Moved half a reach to the side that faces x = 0, which puts it within the same
			// block's reach.
			mate.transform.position = same.transform.position + Vector3.right * (same.transform.position.x < 0 ? 1 : -1) * csGameCursor.Get_Radius(same.m_fScale, true) * 0.5f;
			Run("wait 1");
		}
		// Every block of that type, taken before the drag: all of them must pop, not only those in
		// reach.
		csBlock[] kind = Blocks().Where(b => b.m_nType == same.m_nType).ToArray();
		float score = csScore.m_fScore_Dest;
		Run("blocks");
		Drag(new[] { same, mate, same });	// back onto it: the same block alone
		Assert.All(kind, b => Assert.True(b == null));
		Assert.True(csScore.m_fScore_Dest > score);
	}

	[Fact]
	public void PauseStopsTheRoundAndResumeGoesOn()
	{
		Play();
		Assert.Contains("click: Btn_Resume", Run("click Btn_Pause", "show"));
		float left = csTimeGage.m_Remain_PlayTime;
		List<csBlock> chain = Chain(3);
		Drag(chain);
		// While paused, the dragged chain stays in place and the remaining time does not move at
		// all.
		Run("wait 2");
		Assert.Equal(left, csTimeGage.m_Remain_PlayTime);
		Assert.All(chain, b => Assert.False(b == null));
		Assert.Contains("click: Btn_Pause", Run("click Btn_Resume", "show"));
		Run("wait 2");
		// Two seconds of waiting, less a 0.1 margin, show the clock running again.
		Assert.True(csTimeGage.m_Remain_PlayTime < left - 1.9f);
	}

	[Fact]
	public void AfterABestOver20000AContinueAndAnAllClearAreOfferedThenEndGameAndTheResults()
	{
		Play(15, 3000, "KingBomb");
		Run("blocks");
		Drag(Blocks().Where(b => b.m_bIsKingBomb));
		// Twenty seconds cover the 15-second round and the results.
		string screen = Run("wait 20", "show");
		Assert.Contains("Lbl_NewRecord", screen);
		// The results' fixed total becomes the member's weekly best on the server.
		Assert.Equal(csPopup_Result.m_nFixedTotalScore, Me.m_nWeeklyBestScore);
		Assert.Contains("Lbl_Score_Total: " + Me.m_nWeeklyBestScore.ToString("n0"), screen);
		// It is a best over 20000 that brings the continue and all-clear offers below.
		Assert.True(csDoc.m_nWeeklyBestScore > 20000);

		// Retry goes back to the item screen, where two boosters are equipped for a second round.
		Run("click Btn_Retry", "click Btn_KingBomb", "click Btn_SameBlock");
		UnityEngine.Random.seed = 1;
		Run("click Btn_Start", "wait 5", "blocks");
		Drag(Blocks().Where(b => b.m_bIsKingBomb));
		Run("blocks");
		Drag(Blocks().Where(b => b.m_bIsSameBlock));
		Assert.Contains("click: Btn_Pause Btn_Item_Continue Btn_No_Item_Continue", Run("wait 16", "show"));
		Run("click Btn_Item_Continue");
		// The continue spends popcorn, and the client and the server agree on what is left.
		Assert.Equal((15, 15), (csDoc.m_nPopcorn, Me.m_nAryCoin[csGameServer.POPCORN]));
		// Asserted to one decimal place.
		Assert.Equal(csBalance.ITEM_ADD_PLAY_TIME, csTimeGage.m_Remain_PlayTime, 1);
		Assert.Contains("Btn_Item_AllClear Btn_No_Item_AllClear", Run("wait 12", "show"));
		screen = Run("click Btn_Item_AllClear", "wait 3", "show");
		// The all clear spends popcorn as well, again matching on both sides.
		Assert.Equal((13, 13), (csDoc.m_nPopcorn, Me.m_nAryCoin[csGameServer.POPCORN]));
		Assert.Empty(Blocks());
		Assert.Contains("Lbl_Score_Total: " + csPopup_Result.m_nFixedTotalScore.ToString("n0"), screen);
	}

	[Fact]
	public void TheGachaShopTakesGoldAndAfterTheShakingGivesThePrize()
	{
		Start();
		// A single entry with weight 1, so every draw gives 10 of item 4, which the test then
		// expects as coupons.
		Host.Server.m_Data["CodeTable"]["GachaPrizeList"] = System.Text.Json.Nodes.JsonNode.Parse("[{\"ItemCode\": 4, \"ItemAmount\": 10, \"Weight\": 1}]");
		LogIn();
		Assert.Contains("Lbl_My_COUPON: 0", Run("click Btn_CloseTip", "click Btn_GachaShop", "show"));
		// With no coupons, the coupon draw is refused with the not-enough-coupon error.
		Assert.Contains(csHanGul.Get(csHanGul.List.ERROR_NET_NOT_ENOUGH_COUPON), Run("click Btn_Gacha_COUPON"));
		Run("click Btn_Close", "click Btn_Gacha_GOLD", "wait 2");
		Assert.Equal(csGachaShopMng.State.PLAY, csGachaShopMng.m_State);
		// Two shakes in opposite directions show the first broken sprite.
		Assert.Contains("Spr_Broken_1", Run("shake 9 9 0", "shake -9 -9 0", "show"));
		string screen = Run("wait 10", "show");
		Assert.Contains("Lbl_GettingItemMsg: " + csCommon.GetMsg_GettingItem(csCommon.ItemCode.COUPON, 10), screen);
		Assert.Contains("Spr_Prize_COUPON", screen);
		Assert.Contains("Lbl_My_GOLD: 2,500", screen);
		Assert.Contains("Lbl_My_COUPON: 10", screen);
		// The label and the server record both show the gold paid and the 10 coupons won.
		Assert.Equal((2500, 10), (Me.m_nAryCoin[csGameServer.GOLD], Me.m_nAryCoin[csGameServer.COUPON]));
		Assert.Contains("click: Btn_Gacha_GOLD", Run("click Btn_Retry", "show"));
		Assert.Equal("scene: MENU\n", Run("click Btn_Exit"));
	}

	[Fact]
	public void AFrameAnimationPlayedOnceAfterAPingPongStoppedOnItsWayBackRunsToItsEnd()
	{
		Play();
		csNGUI_Animation ani = GameObject.Find("Ani_BombBlock").GetComponent<csNGUI_Animation>();	// 5 frames
		ani.Play(0, csNGUI_Animation.AniWrapMode.ANIWRAP_MODE_PINGPONG, 10);
		// At 10 frames a second, 0.65 seconds is six and a half steps, so the stop comes on the
		// way back at frame 2.
		Run("wait 0.65");		// 0-1-2-3-4-3-2
		ani.Stop();
		bool bDone = false;
		// A new ONCE play from frame 0 must run forward to frame 4, not carry on from the stopped
		// backward run, and must call its end callback; 5 frames at 10 a second fit inside the
		// 1-second wait.
		ani.Play(0, csNGUI_Animation.AniWrapMode.ANIWRAP_MODE_ONCE, 10, () => bDone = true);
		Run("wait 1");
		Assert.True(bDone);
		Assert.Equal(4, ani.m_nCurFrm);
	}

	[Fact]
	public void AChainTakesOnlyBlocksOfItsTypeInReachAndPopsFromThree()
	{
		Play();
		List<csBlock> pair = Chain(2);
		csBlock other = Reach(pair[1], 0.8f).First(b => Plain(b) && b.m_nType != pair[1].m_nType);
		// The pair's type, but beyond 1.2 times the reach, so surely out of it.
		csBlock far = Blocks().First(b => Plain(b) && b.m_nType == pair[1].m_nType && !pair.Contains(b) && !Reach(pair[1], 1.2f).Contains(b));
		// Two blocks are too few to pop; adding a wrong type or an out-of-reach block leaves each
		// chain at two.
		Drag(pair);
		Drag(pair.Append(other));
		Drag(pair.Append(far));
		Assert.All(pair.Append(other).Append(far), b => Assert.False(b == null));
		Assert.Equal(0, csScore.m_fScore_Dest);
	}

	[Fact]
	public void LongChainsScoreMoreCountCombosUpToTheFeverAndFillTheBombGauge()
	{
		Play(60, 3000, "MagicFinger");
		Drag(Chain(4));
		// 460 = 300 + (100 + 0.2 × 300) and 430 = 300 + (100 + 0.1 × 300).
		Assert.Equal((460f, 430f), (csScore.m_fScore_Dest, csBombGage_Bar.m_Point_Dest));	// 3 x 100, then 100 + 20 % (10 % for the gauge) of the rest
		Assert.Equal("1", Label("Lbl_Combo"));
		Drag(Chain(3));
		Assert.Equal(760f, csScore.m_fScore_Dest);
		// A chain of three adds the plain 300 and clears the combo label.
		Assert.Equal("", Label("Lbl_Combo"));
		for (int i = 0; i < csBalance.PEVER_CHANCE; i++) Drag(LongChain());
		Assert.True(csFeverEft.m_bIsEnable);
		Run("blocks");
		// Per type, the first block and others beyond 1.2 times its reach, three in all, taken
		// from the first type that has three. Distance is measured only from the first block.
		csBlock[] far = Blocks().Where(Plain).GroupBy(b => b.m_nType).Select(g => g.Where(b => !Reach(g.First(), 1.2f).Contains(b)).Prepend(g.First()).Take(3).ToArray()).First(g => g.Length == 3);
		float score = csScore.m_fScore_Dest;
		Drag(far);
		Assert.Equal(score + 300, csScore.m_fScore_Dest);	// in the fever any distance links

		// Up to ten more long chains, until the bomb gauge makes a bomb.
		for (int i = 0; i < 10 && !Blocks().Any(b => b.m_bIsBomb); i++) Drag(LongChain());
		Run("wait 1");		// the new bomb at rest
		csBlock bomb = Blocks().First(b => b.m_bIsBomb);
		// Plain blocks within 1.1 times the bomb's radius without the magic finger; all of them
		// must pop with it.
		csBlock[] near = Physics.OverlapSphere(bomb.transform.position, csGameCursor.Get_Radius(bomb.m_fScale) * 1.1f, csCommon.LAYER_IDX_BLOCK).Select(c => c.transform.root.GetComponent<csBlock>()).Where(Plain).ToArray();
		Run("blocks");
		Drag(new[] { bomb });
		Assert.All(near.Append(bomb), b => Assert.True(b == null));
	}

	[Fact]
	public void EveryFeverLastsItsDefaultTimeAndTheBrotherhoodPetsBonus()
	{
		Start();
		LogIn();
		Run("click Btn_CloseTip", "click Btn_FreeTrial");
		UnityEngine.Random.seed = 2;
		Run("click Btn_Yes", "wait 5");		// legend pets at the top level
		// The fever's end time is a private static field, so it is read by reflection.
		FieldInfo dest = typeof(csFeverEft).GetField("m_fDest_Time", BindingFlags.NonPublic | BindingFlags.Static);
		// The expected length: the fever's default time plus the BROTHERHOOD pet's stat at legend
		// rank and top level.
		float time = GameObject.FindWithTag(csCommon.TAG_EFT_FEVER).GetComponent<csFeverEft>().TIME_DEFAULT
			+ csBalance.GetPet_Stat((int)csDoc.ePET.BROTHERHOOD, csCommon.PET_RANK_LEGEND, csBalance.MAX_PET_LEVEL);
		// Two fevers, so the second one must also get the pet's bonus.
		for (int n = 0; n < 2; n++)
		{
			for (int i = 0; i < 20 && !csFeverEft.m_bIsEnable; i++) Drag(LongChain());
			Assert.True(csFeverEft.m_bIsEnable);
			Assert.Equal(time, (float)dest.GetValue(null));
			Run("wait " + time);
		}
		// the fever's pet magic over, a touch held on its blocks keeps the pet chosen
		csCharAni pet = csBlockMng.m_Inst.m_csAryCharAni[(int)csDoc.ePET.BROTHERHOOD];
		// A touch held on a plain block whose type is the BROTHERHOOD pet's index.
		Input.SetMouse(Scene_Game.Point(Blocks().First(b => Plain(b) && b.m_nType == (int)csDoc.ePET.BROTHERHOOD).transform.position), true, false);
		Run("wait 2");
		Assert.Equal(csCharAni.State.STATE_SELECT, pet.Get_State());
	}

	[Fact]
	public void AtTheTimeOutTheBlocksStopComingAndTheItemsLeftPopInTheBonusFinishBeforeEndGame()
	{
		Play(8, 3000, "KingBomb");
		// About 0.7 of the 8 seconds are left for the chain.
		Run("wait 7.3");
		Drag(Chain(3));
		Assert.Equal(csGameMng.GameState.GAME_TIMEOVER, csGameMng.m_GameState);
		Run("wait 2");
		Assert.Equal(csGameMng.GameState.GAME_TIMEOVER, csGameMng.m_GameState);
		// Two seconds later, the three popped blocks have still not been replaced.
		Assert.Equal(csBalance.MAX_BLOCK_NUM - 3, Blocks().Length);
		string screen = Run("wait 3", "show");		// no continue under a best of 20000: the bonus finish pops the king bomb
		Assert.Equal(csGameMng.GameState.GAME_SCORE, csGameMng.m_GameState);
		Assert.DoesNotContain(Blocks(), b => b.m_bIsKingBomb);
		// The bonus finish scored on top of the chain's 300.
		Assert.True(csScore.m_fScore_Dest > 300);
		Assert.Contains("Lbl_Score_Total: " + Me.m_nWeeklyBestScore.ToString("n0"), screen);
	}

	[Fact]
	public void AnEndGameThatFailsAsksToResendOrLeaveWithoutSaving()
	{
		Play(5);
		Drag(Chain(3));
		Host.Server.Stop();
		// Eight seconds cover the 5-second round and the failing end-game request.
		Assert.Contains(csHanGul.Get(csHanGul.List.ERROR_NET_BASIC_ASK_RECONN), Run("wait 8"));
		Assert.Contains(csHanGul.Get(csHanGul.List.ERROR_EXIT_GAME_WITHOUT_SAVE), Run("click Btn_No"));
		// Declining the warning asks about resending again.
		Assert.Contains(csHanGul.Get(csHanGul.List.ERROR_NET_BASIC_ASK_RECONN), Run("click Btn_No"));
		Host.Server.Start(csNetMng.m_strServerURL);
		Assert.Contains("Lbl_Score_Total: 303", Run("click Btn_Yes", "show"));
		// The resent end game saved the score as the best.
		Assert.Equal(303, Me.m_nWeeklyBestScore);
	}
}
