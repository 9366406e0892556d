// Stand-in for the EasySDK billing service. It answers unpaid: it logs the product code and
// grants nothing.
using UnityEngine;

public static class EasySDK
{
	public static void CallPurchases (string code)
	{
		Debug.Log ("EasySDK: purchase " + code + " not paid");
	}
}
