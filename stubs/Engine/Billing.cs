// A plain stand-in of the in-app billing plug-in, not the plug-in itself. No store is reached: every
// purchase answers unpaid (purchaseFailedEvent) unless a test's own call to SetPaidForTest says
// otherwise. Its events arrive on the next frame, as a native plug-in's messages do.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;

	public override string ToString()
	{
		return "<GooglePurchase> productId: " + productId;
	}
}

public class GoogleSkuInfo
{
	public string productId;

	public override string ToString()
	{
		return "<GoogleSkuInfo> productId: " + productId;
	}
}

static public class GoogleIABManager
{
	static public event Action billingSupportedEvent;
	static public event Action<string> billingNotSupportedEvent;
	static public event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	static public event Action<string> queryInventoryFailedEvent;
	static public event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	static public event Action<GooglePurchase> purchaseSucceededEvent;
	static public event Action<string> purchaseFailedEvent;
	static public event Action<GooglePurchase> consumePurchaseSucceededEvent;
	static public event Action<string> consumePurchaseFailedEvent;

	static internal void BillingSupported()
	{
		if(billingSupportedEvent != null) billingSupportedEvent();
	}

	static internal void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if(queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}

	static internal void PurchaseSucceeded(GooglePurchase purchase)
	{
		if(purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
	}

	static internal void PurchaseFailed(string error)
	{
		if(purchaseFailedEvent != null) purchaseFailedEvent(error);
	}

	static internal void ConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		if(consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase);
	}

	static internal void ConsumePurchaseFailed(string error)
	{
		if(consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
	}
}

static public class GoogleIAB
{
	static bool paid;
	static List<string> owned = new List<string>();

	// Only a test's own call makes purchases go through.
	static public void SetPaidForTest(bool value)
	{
		paid = value;
		owned.Clear();
	}

	static public void init(string publicKey)
	{
		Engine.Later(GoogleIABManager.BillingSupported);
	}

	static public void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		foreach(string sku in owned)
		{
			purchases.Add(new GooglePurchase { productId = sku });
		}
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach(string sku in skus)
		{
			infos.Add(new GoogleSkuInfo { productId = sku });
		}
		Engine.Later(() => GoogleIABManager.QueryInventorySucceeded(purchases, infos));
	}

	static public void purchaseProduct(string sku)
	{
		if(!paid)
		{
			Engine.Later(() => GoogleIABManager.PurchaseFailed("unpaid: " + sku));
			return;
		}
		owned.Add(sku);
		Engine.Later(() => GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku }));
	}

	static public void consumeProduct(string sku)
	{
		if(!owned.Remove(sku))
		{
			Engine.Later(() => GoogleIABManager.ConsumePurchaseFailed("not owned: " + sku));
			return;
		}
		Engine.Later(() => GoogleIABManager.ConsumePurchaseSucceeded(new GooglePurchase { productId = sku }));
	}
}

namespace Prime31
{
	static public class Utils
	{
		static public void logObject(object o)
		{
			IEnumerable list = o as IEnumerable;
			if(list == null)
			{
				Debug.Log(o);
				return;
			}
			foreach(object item in list)
			{
				Debug.Log(item);
			}
		}
	}
}
