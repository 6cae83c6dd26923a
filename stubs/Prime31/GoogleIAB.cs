// Stand-in for Prime31's Google Play billing plug-in. Billing answers unpaid: the inventory holds
// nothing and every purchase fails through purchaseFailedEvent. Only a test's own call may put a
// product into the inventory (ownedProducts).
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
}

public static class GoogleIABManager
{
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void QueryAnswered(List<GooglePurchase> purchases)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, new List<GoogleSkuInfo>());
	}
	internal static void PurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}
}

public static class GoogleIAB
{
	public static readonly List<string> ownedProducts = new List<string>();

	public static void init(string publicKey) { }

	/// <summary>
	/// The answer comes inside this call, before it returns, unlike the plug-in, whose answer
	/// arrives later.
	/// </summary>
	public static void queryInventory(string[] skus)
	{
		var purchases = new List<GooglePurchase>();
		foreach (string sku in skus) if (ownedProducts.Contains(sku)) purchases.Add(new GooglePurchase { productId = sku });
		GoogleIABManager.QueryAnswered(purchases);
	}

	public static void purchaseProduct(string sku) { GoogleIABManager.PurchaseFailed("billing is not available (" + sku + ")"); }
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			var items = new List<string>();
			foreach (object item in (System.Collections.IEnumerable)obj) items.Add(item is GooglePurchase ? ((GooglePurchase)item).productId : item.ToString());
			Debug.Log("[" + string.Join(", ", items) + "]");
		}
	}
}
