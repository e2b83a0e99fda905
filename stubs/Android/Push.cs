// Stands in for GCM push registration on the game's Android activity (Java Unity_RegsterPush).
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public partial class UnityPlayerActivity
{
	// answers with the registration id of this device for that user
	public void Unity_RegsterPush(string kakaoUserId)
	{
		// Unlike GCM, whose servers issue the id, this derives it from the user id alone.
		string regID = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("gcm:" + kakaoUserId)));
		AndroidJavaClass.UnitySendMessage("csGCM", "OnComplete_Regist", regID);
	}
}
