/*
 * Keeps one banner ad across scenes through Audience Network. The first instance survives scene
 * loads and builds the banner, and later copies destroy themselves. A loaded banner is shown at
 * screenheight, or at -50 when ads are hidden, and the other ad provider is hidden. If the banner
 * fails, that provider's visibility follows visibiltyOfAd.
 */
using UnityEngine;
using AudienceNetwork;
using AudienceNetwork.Utility;
using UnityEngine.SceneManagement;

public class facebookBannerads : MonoBehaviour
{
	private AdView adView;
	public static facebookBannerads instance;

	public static double screenheight=100;
	public static bool visibiltyOfAd = true;
	void Awake(){
		
		if (instance == null) {
			DontDestroyOnLoad(transform.gameObject); //activate only once and never destroy
			instance = this;
			init();
			// adsRemoved equal to 1 makes a loaded banner show at -50 instead of screenheight.
			if (Game.adsRemoved == 1) {
				visibiltyOfAd = false;
			}
		} else {
			Destroy (gameObject);  //an instance already exists, so this copy is removed
		}
		// Runs in every Awake, including copies about to be destroyed: converted screen height
		// minus 50.
		var bannerHeight = 50;
		screenheight = AdUtility.convert(Screen.height)-bannerHeight;

	}
	void init ()
	{
		var adView = new AdView("YOUR_BANNER_PLACEMENT_ID", AdSize.BANNER_HEIGHT_50);

		this.adView = adView;
		adView.Register(gameObject);

		adView.AdViewDidLoad = delegate() {
			if (visibiltyOfAd) {
				this.adView.Show(screenheight);
			} else {
				this.adView.Show(-50);
			}
			AdsDemo.admobAdVisibility (false);

		};

		adView.AdViewDidFailWithError = delegate(string error) {
			Debug.Log("ad failed to load with error: " + error);
			AdsDemo.admobAdVisibility (visibiltyOfAd);
		};

		adView.AdViewWillLogImpression = delegate() {
		};

		adView.AdViewDidClick = delegate() {
		};
		adView.LoadAd();
}

	void OnDestroy ()
	{
		if ((bool)this.adView) {
			this.adView.Dispose();
		}
	}
    public void NextScene()
    {
        Application.LoadLevel("NativeAdScene");
    }
	/// <summary>
	/// Turning ads on builds and loads a new banner through init; turning them off disposes the
	/// current one.
	/// </summary>
	public static void visibilityChangeAd(bool visibilty){
		if (facebookBannerads.instance) {
			visibiltyOfAd = visibilty;
			if (visibilty) {
				facebookBannerads.instance.init ();
			} else {
				if((bool)facebookBannerads.instance.adView)
					facebookBannerads.instance.adView.Dispose() ;
			}
		}
	}
}
