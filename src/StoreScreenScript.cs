using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Store: coin packs and remove ads through IAPDemo, restore, and free coins by rewarded video.
/// </summary>
public class StoreScreenScript : MonoBehaviour
{
	public static StoreScreenScript instance;
	public Text moneyLabel;
	public GameObject noVideoAdsPopUp;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		RefreshMoneyLabel();
	}

	/// <summary>
	/// item is one of IAPDemo.item1 to item4; the purchase callback adds the coins or removes ads.
	/// </summary>
	public void BtnBuyItem(string item)
	{
		ButtonClickSound();
		IAPDemo.buyItem(item);
	}

	public void BtnRestorePurchases()
	{
		ButtonClickSound();
		IAPDemo.restoreClicked();
	}

	/// <summary>
	/// Chartboost is tried first, Unity Ads next, and the popup shows when neither has a video.
	/// </summary>
	public void BtnFreeCoins()
	{
		ButtonClickSound();
		if (ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.HomeScreen))
		{
			ChartboostSDK.Chartboost.didCompleteRewardedVideo += HandledidCompleteRewardedVideo;
			ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);
		}
		else if (VelrinorUnityAds.isReady(VelrinorUnityAds.ZoneRewardString))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			VelrinorUnityAds.ShowAds(VelrinorUnityAds.ZoneRewardString, options);
		}
		else if (noVideoAdsPopUp)
		{
			noVideoAdsPopUp.SetActive(true);
		}
	}

	static void HandledidCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward)
	{
		ChartboostSDK.Chartboost.didCompleteRewardedVideo -= HandledidCompleteRewardedVideo;
		FreeCoinsClaimed();
	}

	static void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
			FreeCoinsClaimed();
	}

	/// <summary>
	/// The same 20 as the game over video; each claim counts toward the Free Loader achievement.
	/// </summary>
	static void FreeCoinsClaimed()
	{
		Game.videoAdsCount++;
		Game.SaveVideoAdsCount();
		Game.freeCoinsClaimedCounter++;
		Game.AddMoneyToVault(20);
		Game.SaveGameSettings();
		if (instance)
			instance.RefreshMoneyLabel();
	}

	/// <summary>
	/// Back to the level select when the store was opened from it, else to the main menu; after game
	/// over only the store closes.
	/// </summary>
	public void OnBackButtonPressed()
	{
		if (Game.lastScreen == GameScreens.StageSelect)
			ScreenHandler.instance.EnableLevelSelectionScreen();
		else if (Game.gameState != GameState.GameOver)
			ScreenHandler.instance.EnableMainMenuScreen();
		gameObject.SetActive(false);
		ButtonClickSound();
	}

	void RefreshMoneyLabel()
	{
		moneyLabel.text = Game.totalMoney.ToString();
	}

	void ButtonClickSound()
	{
		if (AudioManager.instance)
			AudioManager.instance.buttonClickSound.Play();
	}

	void OnDestroy()
	{
		instance = null;
	}
}
