using UnityEngine;
using SimpleJSON;
using Reign;

/// <summary>
/// Social demo.
/// Shares screenshots and text about the game through the Reign SocialManager.
/// </summary>
public class SocialDemo : MonoBehaviour {

	public static SocialDemo singleton = null;

	/// <summary>
	/// Create this instance lazily.
	/// This method is invoked during the first call to this singleton
	/// </summary>
	public static SocialDemo Create ()
	{
		if (singleton == null)
		{
			singleton = new GameObject().AddComponent<SocialDemo>();
			singleton.name = "SocialDemo";
            SocialManager.Init(new SocialDesc());
			DontDestroyOnLoad(singleton);
		}

		return singleton;
	}

	// Use this for initialization
	void Start () {
	
	}

	public static void shareAndSendPic() {
        // Sharing is async: the screenshot bytes arrive in captureScreenShotCallback.
        ReignServices.CaptureScreenShot(captureScreenShotCallback);
    }

    public static void captureScreenShotCallback(byte[] data) {
		string url = "https://play.google.com/store/apps/details?id=com.velrinor.avoid";
        SocialManager.Share(data, "AvoidSC", "Playing this mad game,Avoid!!. Try it: " + url, "Avoid!!", "Awesome Game", SocialShareDataTypes.Image_PNG);
    }

    void backClicked()
    {
        Application.LoadLevel("MainDemo");
    }

	public static void shareGameText()
    {
		string url = "https://play.google.com/store/apps/details?id=com.velrinor.avoid";
		// Shares text only; no image data is passed even though the type says PNG.
		byte[] bytearr = null;
        SocialManager.Share(bytearr, "AvoidSC", " Playing this mad game, Avoid!! Try it: " + url, "Avoid!!", "Awesome Game", SocialShareDataTypes.Image_PNG);
    }

}
