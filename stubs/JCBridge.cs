// Stand-in for the native ads and in-app purchase bridge: ads and billing are not rebuilt, no ad is shown and every purchase is answered unpaid.
using UnityEngine;

public class JCBridge
{
	private static int request;

	/// <summary>Set only by a test's own call, to make the store answer paid; nothing in the game, the example or a scene sets it.</summary>
	public static bool answerPaidForTests;

	public static void LaunchAdInterstitial() { Debug.Log("ad: interstitial (stand-in, none shown)"); }

	public static void LaunchRewardVideoAd() { Debug.Log("ad: reward video (stand-in, none shown, nothing rewarded)"); }

	/// <summary>The pack asked for; the store answers at once and the request drops back to 0.</summary>
	public static int inAppRequest
	{
		get { return request; }
		set
		{
			request = value;
			if (value != 0) Answer();
		}
	}

	private static void Answer()
	{
		int pack = request;
		request = 0;
		Monitor.alertStatus = 0;
		if (!answerPaidForTests)
		{
			Debug.Log("store: pack " + pack + " not paid");
			return;
		}
		((ButtonListener)Object.FindObjectOfType(typeof(ButtonListener))).giveThisGemPack(pack);
	}
}
