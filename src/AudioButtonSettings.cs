/*
 * Mutes or unmutes every AudioSource on objects tagged "sound" or "music" using flags stored in
 * PlayerPrefs, and shows the state on the On/Off labels. The static instance exposes the toggles.
 * Each toggle flips its flag, applies it to the tagged objects present at that moment and stores
 * the new value.
 */
using UnityEngine;

public class AudioButtonSettings : MonoBehaviour {
	
	private bool isSoundOff = false,isMusicOff = false;
	public GameObject soundButton,musicButton;
	public GUIText soundLabel,musicLabel;
	public static AudioButtonSettings instance;

	void Awake()
	{
		instance = this;
		// A stored 1 means playing and 0 means muted, so a missing key counts as playing.
		isSoundOff = PlayerPrefs.GetInt("soundMute",1) == 0;
		isMusicOff = PlayerPrefs.GetInt("musicMute",1) == 0;
		
		CheckSound();
		CheckMusic();
	}
	
	
	private void CheckSound(){
		GameObject[] soundList = GameObject.FindGameObjectsWithTag("sound");				
		for(int i = 0; i < soundList.Length; i++)
			soundList[i].GetComponent<AudioSource>().mute = isSoundOff ;
		
		if(soundLabel)
			soundLabel.text = isSoundOff?"Off":"On";

		if(soundButton != null)
    		Debug.Log("Toggle Sound");
	}

	private void CheckMusic(){
		GameObject[] musicList = GameObject.FindGameObjectsWithTag("music");				
		for(int i = 0; i < musicList.Length; i++)
		     musicList[i].GetComponent<AudioSource>().mute = isMusicOff ;
		
		if(musicLabel)
			musicLabel.text = isMusicOff?"Off":"On";
		
		if(musicButton != null)
    		Debug.Log("Toggle Music");
	}
	
	/**************TOGGLE MUSIC*************/
	
	internal void  ToggleSound (){
		isSoundOff = !isSoundOff;
		CheckSound();
		PlayerPrefs.SetInt("soundMute", isSoundOff?0:1);
	}
	
	internal void  ToggleMusic () {
		isMusicOff = !isMusicOff;
		CheckMusic();
		PlayerPrefs.SetInt("musicMute", isMusicOff?0:1);
	}
	
	void OnDestroy () {
		instance = null;
	}
}
