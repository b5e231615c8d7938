/*
 * Holds the game's music and sound effect sources on one instance kept across scene loads; any
 * later copy destroys itself in Awake. Music switches by enabling one of the two music objects and
 * disabling the other. The mute methods all read Game.musicMuted. For MuteUnmuteAudio and
 * MuteGamePlayWhenAudioIsStopped, 1 means sound on. MuteGamePlay and UnmuteMuteGamePlay act only
 * when it is 1, muting or unmuting every active source.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
	public  static AudioManager instance;


    
    //STK
    [Header("STK")]
    public AudioSource gameplayMusic;
	public AudioSource mainMenuMusic;
    //SFX
    [Header("SFX")]
    public AudioSource buttonClickSound;
	public AudioSource gameOverTimeUpSound;
	public AudioSource cashAdditionSound;
	public AudioSource jumpSound;
    public AudioSource coinCollectSound;
	public AudioSource dashSound;
	public AudioSource highScoreSound;
	public AudioSource gameOverHitSound;
	public AudioSource shieldCollectedSound;
	public AudioSource shieldDroppedSound;
	public AudioSource ElectricHitSound;
    private void Awake()
    {
        if (instance == null)
        {
            // Mute settings are applied before the instance is set, so the first copy starts with
            // the saved setting.
            MuteUnmuteAudio();
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // Start runs once for the kept instance, so this check covers only the scene it was first
        // created in.
        string thisScene = SceneManager.GetActiveScene().name;
        if (thisScene.Equals("MainMenu"))
        {
            if (ScoresDemo.loginFunctionCalled)
            {
            }
        }
        else if (thisScene.Equals("Gameplay"))
        {
            // Opening straight into Gameplay starts its music, and when musicMuted is 1 every
            // active source is muted.
            PlayGameplaySTK();
            MuteGamePlay();
        }
    }
    internal void PlayGameplaySTK()
    {
        gameplayMusic.gameObject.SetActive(true);
        gameplayMusic.Play();
        mainMenuMusic.gameObject.SetActive(false);
    }
	/// <summary>
	/// Main menu music restarts only if it is not already playing, so returning to the menu does
	/// not cut it off.
	/// </summary>
	internal void PlayMainMenuSTK()
	{
		gameplayMusic.gameObject.SetActive(false);
        mainMenuMusic.gameObject.SetActive(true);
        if (!mainMenuMusic.isPlaying)
        {
            mainMenuMusic.Play();
        }
	}
    internal void StopMainMenuSTK()
    {
        mainMenuMusic.gameObject.SetActive(false);
    }
    internal void StopGameplaySTK()
    {
        gameplayMusic.gameObject.SetActive(false);
        mainMenuMusic.gameObject.SetActive(false);
    }

    internal void PlayGameOverTimeUp()
    {
        gameplayMusic.gameObject.SetActive(false);
        // The time-up sound is delayed by the length of the hit clip so the two play one after the
        // other.
        gameOverTimeUpSound.PlayDelayed( gameOverHitSound.clip.length );
    }
    internal void MuteUnmuteAudio()
    {
        // Any value other than 1 mutes all thirteen sources listed on this component.
        bool muteSound = Game.musicMuted == 1 ? false : true;
        buttonClickSound.mute = muteSound;
        gameOverHitSound.mute = muteSound;
        ElectricHitSound.mute = muteSound;
        gameOverTimeUpSound.mute = muteSound;
        gameplayMusic.mute = muteSound;
        mainMenuMusic.mute = muteSound;
        shieldCollectedSound.mute = muteSound;
        shieldDroppedSound.mute = muteSound;
        highScoreSound.mute = muteSound;
        jumpSound.mute = muteSound;
        coinCollectSound.mute = muteSound;
        dashSound.mute = muteSound;
        cashAdditionSound.mute = muteSound;
    }
    internal void MuteGamePlayWhenAudioIsStopped()
    {
        bool muteSound = Game.musicMuted == 1 ? false : true;
        // Unlike MuteUnmuteAudio, this reaches every active AudioSource, including ones on other
        // objects.
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        foreach (AudioSource source in audios)
        {
            source.mute = muteSound;
        }
    }

    internal void MuteGamePlay()
    {
         // Does nothing unless musicMuted is 1, then mutes every active source. PauseGame calls
         // it, and UnmuteMuteGamePlay reverses it on resume under the same condition.
         bool muteSound = Game.musicMuted == 1 ? true : false;
         if (!muteSound)
         {
             return;
         }
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        foreach( AudioSource source in audios)
        {
            source.mute = muteSound;
        }
    }
    internal void UnmuteMuteGamePlay()
    {
        bool muteSound = Game.musicMuted == 1 ? true : false;
        if (!muteSound)
        {
            return;
        }
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        foreach (AudioSource source in audios)
        {
            source.mute = false;
        }
    }
}
