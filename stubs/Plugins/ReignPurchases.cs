// Stand-in for the Reign in-app purchase API (not its code): a Google Play billing counter where nothing gets paid, except in tests.
using System;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace Reign
{
	public enum InAppPurchaseTypes { Consumable, Persistent }
	public enum InAppPurchaseAPIs { Microsoft_Store, BlackBerry_World, Apple_Stores, Google_Play }

	public delegate void InAppPurchaseCreatedCallbackMethod(bool succeeded);
	public delegate void PurchasedCallbackMethod(string inAppID, string receipt, bool succeeded);
	public delegate void RestoreCallbackMethod(string inAppID, bool succeeded);
	public delegate void ProductInfoCallbackMethod(InAppPurchaseInfo[] infos, bool succeeded);

	public class InAppPurchaseID
	{
		public readonly string ID, Currency;
		public readonly decimal Price;
		public readonly InAppPurchaseTypes Type;

		public InAppPurchaseID(string id, decimal price, string currency, InAppPurchaseTypes type)
		{
			ID = id;
			Price = price;
			Currency = currency;
			Type = type;
		}
	}

	public class InAppPurchaseInfo
	{
		public string ID, Currency, FormattedPrice;
		public decimal Price;
	}

	public class InAppPurchaseDesc
	{
		public bool Testing, ClearNativeCache;
		public InAppPurchaseID[] Editor_InAppIDs, WinRT_MicrosoftStore_InAppIDs, WP8_MicrosoftStore_InAppIDs, BB10_BlackBerryWorld_InAppIDs, iOS_AppleStore_InAppIDs, Android_GooglePlay_InAppIDs, Android_Amazon_InAppIDs, Android_Samsung_InAppIDs;
		public InAppPurchaseAPIs WinRT_InAppPurchaseAPI, WP8_InAppPurchaseAPI, BB10_InAppPurchaseAPI, iOS_InAppPurchaseAPI, Android_InAppPurchaseAPI;
		public string iOS_AppleStore_SharedSecretKey, Android_GooglePlay_Base64Key, Android_Samsung_ItemGroupID;
	}

	/// <summary>The billing service of the stand-in device (an Android one: it sells desc.Android_GooglePlay_InAppIDs).</summary>
	public class InAppPurchaseAPI
	{
		readonly InAppPurchaseID[] products;

		/// <summary>Only for tests: when a test sets it, Buy answers paid with a receipt. Nothing else sets it.</summary>
		public bool TestPurchasesPay { get; set; }

		internal InAppPurchaseAPI(InAppPurchaseDesc desc)
		{
			products = desc.Android_GooglePlay_InAppIDs ?? Array.Empty<InAppPurchaseID>();
		}

		public void Buy(string inAppID, PurchasedCallbackMethod purchasedCallback)
		{
			InAppPurchaseID product = Array.Find(products, p => p != null && p.ID == inAppID);
			if (product == null || !TestPurchasesPay)
			{
				Debug.Log("[billing] purchase of " + inAppID + (product == null ? " failed: not a product of this game" : " not paid"));
				if (purchasedCallback != null)
					purchasedCallback(inAppID, null, false);
				return;
			}
			string receipt = JsonSerializer.Serialize(new
			{
				orderId = Guid.NewGuid().ToString("N"),
				productId = product.ID,
				price = product.Price,
				currency = product.Currency,
				purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
			});
			Debug.Log("[billing] purchase of " + inAppID + " paid " + Format(product));
			if (purchasedCallback != null)
				purchasedCallback(inAppID, receipt, true);
		}

		public void Restore(RestoreCallbackMethod restoreCallback)
		{
			// No purchase was ever paid on this device, so there is nothing to restore and no callback.
			Debug.Log("[billing] no purchases to restore");
		}

		public void AwardInterruptedPurchases(RestoreCallbackMethod awardCallback)
		{
			// No purchase can have been interrupted: none was ever paid.
		}

		public void GetProductInfo(ProductInfoCallbackMethod productInfoCallback)
		{
			InAppPurchaseInfo[] infos = Array.ConvertAll(Array.FindAll(products, p => p != null), p => new InAppPurchaseInfo { ID = p.ID, Price = p.Price, Currency = p.Currency, FormattedPrice = Format(p) });
			if (productInfoCallback != null)
				productInfoCallback(infos, true);
		}

		static string Format(InAppPurchaseID product)
		{
			return product.Currency + product.Price.ToString(CultureInfo.InvariantCulture);
		}
	}

	public static class InAppPurchaseManager
	{
		public static InAppPurchaseAPI MainInAppAPI { get; private set; }

		public static void Init(InAppPurchaseDesc desc, InAppPurchaseCreatedCallbackMethod createdCallback)
		{
			MainInAppAPI = new InAppPurchaseAPI(desc ?? new InAppPurchaseDesc());
			if (createdCallback != null)
				createdCallback(true);
		}
	}
}
