using UnityEngine;


/// <summary>
/// Store rating actions; the stored flag stops or resumes the rate prompts shown after games.
/// </summary>
public class RateGameHotfoot : MonoBehaviour{

 public void RateNow() {
	AudioManager.instance.buttonClickSound.Play();
	Application.OpenURL("https://play.google.com/store/apps/details?id=com.velrinor.avoid");
	// Rated flag 1 switches the post-game prompt to share only.
	Game.SaveRatedGame (1);
 }
 public static void RateNowStatic() {
	AudioManager.instance.buttonClickSound.Play();
	Application.OpenURL("https://play.google.com/store/apps/details?id=com.velrinor.avoid");
	Game.SaveRatedGame (1);
}

 public static void RateLater() {
}
 public void RateNever() {
   // Stores 1, as rating does, so only the share prompt comes after games.
   Game.SaveRatedGame (1);
 }
 }
