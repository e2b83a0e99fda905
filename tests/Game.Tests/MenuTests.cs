// Tests of the menu jobs (G6-G17, G22, G24, G25, G27, G30) and the rules they rest on, through the host's MENU scene.
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static string Txt(csHanGul.List s) { return csHanGul.Get(s); }

	static csServerUser Me { get { return Host.Server.m_dicUser["1000"]; } }

	[Fact]
	public void G16_StartPaysAGgumAndTheBoostersGoldThenLoadsTheGame()
	{
		Start();
		LogIn();
		Run("click Btn_Start", "click Btn_KingBomb");
		Assert.StartsWith("scene: GAME", Run("click Btn_Start"));
		Assert.Equal((4, 2500), (Me.m_nAryCoin[3], Me.m_nAryCoin[2]));
		Assert.Equal((4, 2500, 1), (csDoc.m_nGgum, csDoc.m_nGold, csDoc.m_nPlayCount));
		Assert.True(Me.m_dicGame.ContainsKey(csDoc.m_strScoreID));
	}
}
