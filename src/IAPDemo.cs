/*
 * Sets up and handles in-app purchases through Reign's InAppPurchaseManager, as a static API hung
 * on one persistent GameObject. Create builds the object once and calls createIAP, which registers
 * four product IDs for every platform and starts the manager. The manager's init callback then
 * asks the store to redeliver interrupted purchases. Purchases, redeliveries and restores all end
 * in callbacks that credit coins or the ad-removal flag to Game's saved state, then refresh
 * whichever store and game-over labels exist.
 */
using UnityEngine;
using System;
using Reign;


public class IAPDemo : MonoBehaviour
{
	public static IAPDemo singleton = null;
	public static string item1 = "com.velrinor.avoid.moneypack1";
	public static string item2 = "com.velrinor.avoid.moneypack2";
	public static string item3 = "com.velrinor.avoid.moneypack3";
	public static string item4 = "com.velrinor.avoid.removead";


	/// <summary>
	/// Returns the single instance and builds it only on the first call, so createIAP and
	/// InAppPurchaseManager.Init run once per singleton. DontDestroyOnLoad keeps it alive across
	/// scene loads, such as the one in backClicked.
	/// </summary>
	public static IAPDemo Create()
	{
		if (singleton == null)
		{
			GameObject gameObj = new GameObject();
			singleton = gameObj.AddComponent<IAPDemo>();
			singleton.name = "IAPDemo";
			createIAP();
			DontDestroyOnLoad(singleton);
		}
		return singleton;
	}


	public static void createIAP()
	{

		// Every platform below gets this one shared array, so prices, currency symbol and types
		// stay in step. It holds three consumable coin packs and one persistent purchase, which
		// the callbacks treat as ad removal.
		InAppPurchaseID[] inAppIDs = new InAppPurchaseID[4] {
			new InAppPurchaseID(item1, 0.99m, "$", InAppPurchaseTypes.Consumable),
			new InAppPurchaseID(item2, 1.99m, "$", InAppPurchaseTypes.Consumable),
			new InAppPurchaseID(item3, 2.99m, "$", InAppPurchaseTypes.Consumable), 
			new InAppPurchaseID(item4, 0.99m, "$", InAppPurchaseTypes.Persistent )
		};
		InAppPurchaseDesc inAppPurchaseDesc = new InAppPurchaseDesc();
		inAppPurchaseDesc.Testing = false;
		inAppPurchaseDesc.ClearNativeCache = false;

		inAppPurchaseDesc.Editor_InAppIDs = inAppIDs;

		inAppPurchaseDesc.WinRT_InAppPurchaseAPI = InAppPurchaseAPIs.Microsoft_Store;
		inAppPurchaseDesc.WinRT_MicrosoftStore_InAppIDs = inAppIDs;

		inAppPurchaseDesc.WP8_InAppPurchaseAPI = InAppPurchaseAPIs.Microsoft_Store;
		inAppPurchaseDesc.WP8_MicrosoftStore_InAppIDs = inAppIDs;

		inAppPurchaseDesc.BB10_InAppPurchaseAPI = InAppPurchaseAPIs.BlackBerry_World;
		inAppPurchaseDesc.BB10_BlackBerryWorld_InAppIDs = inAppIDs;

		inAppPurchaseDesc.iOS_InAppPurchaseAPI = InAppPurchaseAPIs.Apple_Stores;
		inAppPurchaseDesc.iOS_AppleStore_InAppIDs = inAppIDs;
		inAppPurchaseDesc.iOS_AppleStore_SharedSecretKey = "YOUR_APPLE_SHARED_SECRET"; //Get this in iOS Developer Centre.  Go to "iTunes Connect" tab > "My Apps" > Select your App > View In-App Purchases > Shared Secret - click "Generate Shared Secret"

		inAppPurchaseDesc.Android_InAppPurchaseAPI = InAppPurchaseAPIs.Google_Play;
		inAppPurchaseDesc.Android_GooglePlay_InAppIDs = inAppIDs;
		inAppPurchaseDesc.Android_GooglePlay_Base64Key = "YOUR_GOOGLE_PLAY_BASE64_KEY"; //Get this from Google Play > Services & APIs > Licensing & In-app Billing"

		inAppPurchaseDesc.Android_Amazon_InAppIDs = inAppIDs;

		inAppPurchaseDesc.Android_Samsung_InAppIDs = inAppIDs;
		inAppPurchaseDesc.Android_Samsung_ItemGroupID = string.Empty;
		

		
		// Init must complete before buyItem, restoreClicked or getPriceInfoClicked use
		// MainInAppAPI; createdCallback is the continuation.
		InAppPurchaseManager.Init(inAppPurchaseDesc, createdCallback);
	}

	/// <summary>
	/// The item should be one of item1 to item4, because buyAppCallback ignores any other ID, even
	/// on success.
	/// </summary>
	public static void buyItem(string item) {
		InAppPurchaseManager.MainInAppAPI.Buy(item, buyAppCallback);
	}

	public static void restoreClicked()
	{
		InAppPurchaseManager.MainInAppAPI.Restore(restoreAppsCallback);
	}

	public static void getPriceInfoClicked()
	{
		InAppPurchaseManager.MainInAppAPI.GetProductInfo(productInfoCallback);
	}

	public static void backClicked() {
		
		Application.LoadLevel ("MainDemo");
	}

	/// <summary>
	/// Once the manager is initialised, this redelivers earlier unfinished purchases to
	/// awardInterruptedPurchases, which credits them the same way buyAppCallback does.
	/// </summary>
	public static void createdCallback(bool succeeded)
	{
		InAppPurchaseManager.MainInAppAPI.AwardInterruptedPurchases(awardInterruptedPurchases);
	}
	
	public static void awardInterruptedPurchases(string inAppID, bool succeeded)
	{
		// Credits mirror buyAppCallback: item1 adds 250 coins, item2 600 and item3 1000, while
		// item4 sets adsRemoved to 1 and hides the ad. Failures and unknown IDs change nothing.
		if (succeeded)
		{
			if (item1.Equals(inAppID)) {
				Game.totalMoney += 250;
				Game.SaveMoneyInGame();
				if (ScreenHandler.instance != null)
					ScreenHandler.instance.gameOverScreen.refreshCoinLabel();
				if (ScreenHandler.instance)
					ScreenHandler.instance.storeScreen.GetComponent<StoreScreenScript>().moneyLabel.text = Game.totalMoney.ToString();
			} else if (item2.Equals(inAppID)) {
				Game.totalMoney += 600;
				Game.SaveMoneyInGame();
				if (ScreenHandler.instance != null)
					ScreenHandler.instance.gameOverScreen.refreshCoinLabel();
				if (ScreenHandler.instance)
					ScreenHandler.instance.storeScreen.GetComponent<StoreScreenScript>().moneyLabel.text = Game.totalMoney.ToString();
			} else if (item3.Equals(inAppID)) {
				Game.totalMoney += 1000;
				Game.SaveMoneyInGame();
				if (ScreenHandler.instance != null)
					ScreenHandler.instance.gameOverScreen.refreshCoinLabel();
				if (ScreenHandler.instance)
					ScreenHandler.instance.storeScreen.GetComponent<StoreScreenScript>().moneyLabel.text = Game.totalMoney.ToString();
			} else if (item4.Equals(inAppID)) {
				Game.adsRemoved = 1;
				Game.SaveRemoveAds();
				AdsDemo.visibilityChangeAd(false);
			}
		}
	}

	public static void productInfoCallback(InAppPurchaseInfo[] priceInfos, bool succeeded)
	{
		if (succeeded) {
			foreach (InAppPurchaseInfo priceInfo in priceInfos) {
			}
		} 
		else
		{
		}
	}
	
	public static void buyAppCallback(string inAppID, string receipt, bool succeeded)
	{
		// Money is saved before the labels are refreshed, so a missing ScreenHandler skips only
		// the display. Example: with 100 coins, buying item2 gives 700, and both labels show 700.
		if (succeeded) {
			if (item1.Equals(inAppID)) {
				Game.totalMoney += 250;
				Game.SaveMoneyInGame();
				if (ScreenHandler.instance != null)
					ScreenHandler.instance.gameOverScreen.refreshCoinLabel();
				if (ScreenHandler.instance)
					ScreenHandler.instance.storeScreen.GetComponent<StoreScreenScript>().moneyLabel.text = Game.totalMoney.ToString();
			} else if (item2.Equals(inAppID)) {
				Game.totalMoney += 600;
				Game.SaveMoneyInGame();
				if (ScreenHandler.instance != null)
					ScreenHandler.instance.gameOverScreen.refreshCoinLabel();
				if (ScreenHandler.instance)
					ScreenHandler.instance.storeScreen.GetComponent<StoreScreenScript>().moneyLabel.text = Game.totalMoney.ToString();
			} else if (item3.Equals(inAppID)) {
				Game.totalMoney += 1000;
				Game.SaveMoneyInGame();
				if (ScreenHandler.instance != null)
					ScreenHandler.instance.gameOverScreen.refreshCoinLabel();
				if (ScreenHandler.instance)
					ScreenHandler.instance.storeScreen.GetComponent<StoreScreenScript>().moneyLabel.text = Game.totalMoney.ToString();
			} else if (item4.Equals(inAppID)) {
				Game.adsRemoved = 1;
				Game.SaveRemoveAds();
				AdsDemo.visibilityChangeAd(false);
			}
		} 
	}
	
	public static void restoreAppsCallback(string inAppID, bool succeeded)
	{
		if (succeeded) {

			// Only the persistent ad-removal item is acted on here; restored coin-pack IDs fall
			// through without crediting coins.
			if (item4.Equals(inAppID)) {
				Game.adsRemoved = 1;
				Game.SaveRemoveAds();
				AdsDemo.visibilityChangeAd(false);
			}
		} 
		else
		{
		}
	}
}
