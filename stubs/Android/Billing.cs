// Stands in for Google Play in-app billing on the game's Android activity (Java InAppInit, InAppBuyItem): nobody pays here.
using UnityEngine;

// The game's Android activity (UnityPlayer.currentActivity): the Java methods the scripts Call, answering by UnitySendMessage.
public partial class UnityPlayerActivity
{
	bool m_bPayNext;

	// FOR TESTS ONLY: the next InAppBuyItem is paid (OnFinished_Buy). Nothing else calls it; without it every purchase fails.
	public void Test_PayNextPurchase() { m_bPayNext = true; }

	public void InAppInit(string publicKey, bool debug) { }

	public void InAppBuyItem(string shopItemCode)
	{
		AndroidJavaClass.UnitySendMessage("csInAppAndroid", m_bPayNext ? "OnFinished_Buy" : "OnFailed_Buy", shopItemCode);
		m_bPayNext = false;
	}
}
