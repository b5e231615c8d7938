/*
 * Holds one interstitial ad across scenes. The first instance survives scene loads and starts a
 * load, and later copies destroy themselves. isLoaded is set by the load callback and cleared
 * after each show, so ShowInterstitial shows only a loaded ad and otherwise requests a load.
 */
using UnityEngine;
using AudienceNetwork;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class facebookIntertesads : MonoBehaviour
{
	private InterstitialAd interstitialAd;

    private bool isLoaded;
	public static facebookIntertesads instance;
	void Awake(){
		
		if (instance == null) {
			DontDestroyOnLoad(transform.gameObject); //activate only once and never destroy
			instance = this;
			LoadInterstitial();
		} else {
			Destroy (gameObject);  //an instance already exists, so this copy is removed
		}
	}
    public void LoadInterstitial()
    {
		var interstitialAd = new InterstitialAd("YOUR_INTERSTITIAL_PLACEMENT_ID");
        this.interstitialAd = interstitialAd;
        interstitialAd.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialAd.InterstitialAdDidLoad = delegate() {
            isLoaded = true;
        };
        interstitialAd.InterstitialAdDidFailWithError = delegate(string error) {
        };
        interstitialAd.InterstitialAdWillLogImpression = delegate() {
        };
        interstitialAd.InterstitialAdDidClick = delegate() {
        };

        interstitialAd.LoadAd();
    }

    public void ShowInterstitial()
    {
        if (isLoaded)
        {
            interstitialAd.Show();
            // After a show, this class reloads only on a later ShowInterstitial or isAdLoaded
            // call.
            isLoaded = false;
        }
        else
        {
            interstitialAd.LoadAd();
        }
    }
	public bool isAdLoaded()
	{
		// Querying also starts a load when none is ready, so this may return false now and true on
		// a later check.
		if (!isLoaded) {
			interstitialAd.LoadAd ();
		}
		return isLoaded;
	}

    void OnDestroy()
    {
        if (this.interstitialAd != null)
        {
            this.interstitialAd.Dispose();
        }
    }
    public void NextScene()
    {
        SceneManager.LoadScene("AdViewScene");
    }
}
