// Stand-in for the Google Play in-app billing plugin. It answers unpaid: nothing is owned and every
// purchase fails. As on the device, each answer comes on a following frame, never inside the call.
// Only a test's own call may mark a product owned or let a purchase succeed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
	public string productId;
}

public static class GoogleIAB
{
	/// <summary>Set by tests alone: products owned, and whether a purchase goes through.</summary>
	public static readonly List<string> ownedForTest = new List<string>();
	public static bool purchasesSucceedForTest;

	public static void enableLogging(bool shouldEnable) { }

	public static void init(string publicKey) { EngineLoop.Later(GoogleIABManager.AnswerInit); }

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = ownedForTest.ConvertAll(sku => new GooglePurchase { productId = sku });
		List<GoogleSkuInfo> inventory = new List<string>(skus).ConvertAll(sku => new GoogleSkuInfo { productId = sku });
		Debug.Log("billing: inventory of " + string.Join(", ", skus) + ", owned: " + (ownedForTest.Count == 0 ? "none" : string.Join(", ", ownedForTest)));
		EngineLoop.Later(() => GoogleIABManager.AnswerInventory(purchases, inventory));
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("billing: purchase of " + sku + (purchasesSucceedForTest ? " succeeded" : " failed, unpaid"));
		EngineLoop.Later(() => GoogleIABManager.AnswerPurchase(sku, purchasesSucceedForTest));
	}
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void AnswerInit()
	{
		if (billingSupportedEvent != null) billingSupportedEvent();
	}

	internal static void AnswerInventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> inventory)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, inventory);
	}

	internal static void AnswerPurchase(string sku, bool succeeded)
	{
		if (succeeded && purchaseSucceededEvent != null) purchaseSucceededEvent(new GooglePurchase { productId = sku });
		else if (!succeeded && purchaseFailedEvent != null) purchaseFailedEvent("unpaid");
	}
}
