/*
 * Keeps the current run's score, star, shield and dash counts as a per-scene instance, writing
 * score and stars to the HUD as they change. Each score increase checks whether the high score has
 * just been passed, to play the best-score effect, and sets three achievement flags on Game when
 * their conditions hold. The one-point AddScore also starts a background color change every five
 * points.
 */
using UnityEngine;

public class ScoreVelrinorManager : MonoBehaviour
{
    public static ScoreVelrinorManager instance;

    public int score;
    public int stars;
    public int shieldsCount;
    public int dashCount;
    public float multiplierValue = 1;

	void Awake () {
		instance = this;
	}
	void Start () {
        // Only score and stars are reset here; shieldsCount and dashCount keep their serialized
        // values.
        score = 0;
        stars = 0;
	}

	void OnDestroy() {
		instance = null;
	}

    public void AddCoins()
    {
        stars++;
        HudScreen.instance.gameStarsLabel.text = stars.ToString();
        
    }
	
    public void AddScore()
    {
        score++;
        HudScreen.instance.scoreLabel.text = score.ToString();

        HudScreen.instance.scoreTextMesh.text = score.ToString();

        // Fires only on the step that passes the high score. For example, a best of 12 fires when
        // the score goes from 12 to 13. A best of 0 never fires.
        if (Game.highScore > 0 && Game.highScore == (score - 1))
        {
            HudScreen.instance.ActivateBestScoreEffect();
            AudioManager.instance.highScoreSound.Play();

        }

        // Each flag is set once and not cleared here: more than 50 points with no shields, more
        // than 200 with no shields or dashes, or more than 50 with no stars.
        if(Game.achievementRealNinja == 0)
        {
        	if(score > 50 && shieldsCount == 0)
        	{
        		Game.achievementRealNinja = 1;
        	}        	
    	}

        if(Game.achievementLightingFastBuddha == 0)
    	{	
    		if(score > 200 && (shieldsCount + dashCount) == 0)
    		{
    			Game.achievementLightingFastBuddha = 1;
    		}
    	}

    	if(Game.achievementBuddha == 0)
    	{
    		if(score > 50 && stars == 0)
    		{
    			Game.achievementBuddha = 1;
    		}
    	}	

        // Every multiple of 5 (5, 10, 15) starts a background transition. AddScore(int) does not
        // do this.
        if (score % 5 == 0)
        {
            backgroundColorChange.instance.startTransition();
        }

    }

    /// <summary>
    /// Adds value in one jump; the achievement checks match the one-point version.
    /// </summary>
    public void AddScore(int value)
    {
        score+= value;
        HudScreen.instance.scoreLabel.text = score.ToString();
        
        HudScreen.instance.scoreTextMesh.text = score.ToString();

        // Triggers when this bump goes past the high score, e.g. best 12 and score going from 10 to
        // 15 or from 12 to 17.
        if (Game.highScore > 0 && Game.highScore >= (score- value) && Game.highScore < score)
        {
            HudScreen.instance.ActivateBestScoreEffect();
            AudioManager.instance.highScoreSound.Play();
        }
        if(Game.achievementRealNinja == 0)
        {
            if(score > 50 && shieldsCount == 0)
            {
                Game.achievementRealNinja = 1;
            }               
        }

        if(Game.achievementLightingFastBuddha == 0)
        {   
            if(score > 200 && (shieldsCount + dashCount) == 0)
            {
                Game.achievementLightingFastBuddha = 1;
            }
        }

        if(Game.achievementBuddha == 0)
        {
            if(score > 50 && stars == 0)
            {
                Game.achievementBuddha = 1;
            }
        }   
    }
}
