// Tests of the game's start, title and log-in jobs (G1-G5, G26, G28, G29, G31) through the host.
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void G1_StartMakesOneAppMngLoadsTextsAndGoesFromLogoToTitle()
	{
		Assert.Equal("scene: TITLE\n", Start());
		Assert.Single(GameObject.FindGameObjectsWithTag("AppMng"));
		Assert.Equal("이용 약관에 동의해 주세요.", csHanGul.Get(csHanGul.List.POPUP_MSG_NEED_AGREEMENT));
	}
}
