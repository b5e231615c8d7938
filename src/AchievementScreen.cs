/*
 * Builds the achievement list once on Start by cloning a hidden template row under the template's
 * own parent, in one of two modes chosen by MAIN_MENU. In the main menu every achievement gets a
 * row colored locked, to-claim or claimed. In gameplay only completed achievements also flagged in
 * ScoresDemo.r_achievementsInGame get a row, always in the to-claim state. Each row is named with
 * its achievement index, which ClaimAchievements parses back to pay moneyToClaim into
 * Game.totalMoney and save it. In gameplay mode a count of unclaimed rows lets the skip label
 * change once all are claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementScreen : MonoBehaviour
{
    public UITweenPosition frame;
    public GameObject skeleton;
    public Transform stubParent;
    public Color lockedColor;
    public Color toClaimColor;
    public Color claimedColor;

    public bool MAIN_MENU;
    public Text moneyLabel;
    /// <summary>
    /// Count of to-claim rows built in gameplay mode. ClaimAchievements decrements it, and at zero
    /// or below the skip label is relabeled.
    /// </summary>
    int achievementToClaim;
    public Text skipLabel;
    void Start()
    {
        // The parent is always taken from the template, replacing any inspector value, so clones
        // land in the same container as the template.
        stubParent = skeleton.transform.parent;
        if (MAIN_MENU)
        {
            InitAchievementMainMenu();
        }
        else
        {
            InitAchievementGameplay();
        }
    }

    void InitAchievementGameplay()
    {
        for (int index = 0; index < GameVariables.achievements.Length; index++)
        {
            if (ScoresDemo.achievementsCompleted[index])
            {
            	// Completed achievements not flagged in r_achievementsInGame get no row and are
            	// not counted in achievementToClaim.
            	if(!ScoresDemo.r_achievementsInGame[index])
            		continue;
                GameObject go = Instantiate(skeleton);
                go.transform.SetParent(stubParent);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(270, -40f, 0);

                AchievementStub stub = go.GetComponent<AchievementStub>();
                stub.headerText.text = GameVariables.achievements[index].name;
                stub.descriptionText.text = GameVariables.achievements[index].description;
                stub.SetMoneyText(GameVariables.achievements[index].moneyToClaim);
                stub.AchievementUnlockedUI(toClaimColor);
                // The name holds the index as text, e.g. "3", which ClaimAchievements reads back
                // with int.Parse. Renaming rows breaks claiming.
                go.name = index.ToString();
                go.SetActive(true);
                achievementToClaim++;
            }
        }
    }
    void InitAchievementMainMenu()
    {
        for (int index = 0; index < GameVariables.achievements.Length; index++)
        {
            GameObject go = Instantiate(skeleton);
            go.transform.SetParent(stubParent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(270, -40f, 0);

            AchievementStub stub = go.GetComponent<AchievementStub>();
            stub.headerText.text = GameVariables.achievements[index].name;
            stub.descriptionText.text = GameVariables.achievements[index].description;
            stub.SetMoneyText(GameVariables.achievements[index].moneyToClaim);
            if (ScoresDemo.achievementsCompleted[index])
            {
                // Completed rows split on the saved claimed flag: claimed ones show the tick, the
                // rest show the claim button.
                if (Game.LoadAchievementClaimed(index))
                    stub.AchievementClaimedUI(claimedColor);
                else
                    stub.AchievementUnlockedUI(toClaimColor);
            }
            else
            {
                stub.AchievementLockedUI(lockedColor);
            }
            go.name = index.ToString();
            go.SetActive(true);
        }
    }

    public void OnBackButtonPressed()
    {
        if(ScreenHandler.instance)
        {
            ScreenHandler.instance.EnableMainMenuScreen();
        }
        gameObject.SetActive(false);
        if(AudioManager.instance)
        {
            AudioManager.instance.buttonClickSound.Play();
        }
    }
    /// <summary>
    /// Each time the screen is shown, the frame tween replays and the money label is reread from
    /// Game.totalMoney, so changes made elsewhere appear.
    /// </summary>
    void OnEnable()
    {
        if(frame)
        {
            frame.PlayForwardDelayed();
        }
        RefreshMoneyLabel();
    }

    public void ClaimAchievements(Transform btn)
    {
        // btn must be one of the rows built above: its name has to parse as an integer, or
        // int.Parse throws FormatException, and it must carry an AchievementStub.
        int index = int.Parse(btn.name);
        btn.GetComponent<AchievementStub>().AchievementClaimedUI(claimedColor);
        // Money is added only for a completed achievement whose achievementsClaimed entry is
        // false. For example, claiming index 2 worth 5000 raises totalMoney by 5000 and saves it.
        if (ScoresDemo.achievementsCompleted[index] && ScoresDemo.achievementsClaimed[index] == false)
        {
            Game.PersitAchievementsClaimed(index);
            Game.totalMoney += GameVariables.achievements[index].moneyToClaim;
            Game.SaveMoneyInGame();
            RefreshMoneyLabel();

            if(!MAIN_MENU)
            {
                achievementToClaim -= 1;
                // With two rows to claim, the second successful claim brings the count to 0 and
                // the skip label reads Next.
                if (achievementToClaim <= 0)
                {
                	if(skipLabel){
                    	skipLabel.text = "Next";
					}
                }
            }
        }
    }
    void RefreshMoneyLabel()
    {
        if(moneyLabel)
        {
            moneyLabel.text = Game.totalMoney.ToString();
            if(ScreenHandler.instance)
            {
            }
        }
    }

    /// <summary>
    /// In main menu mode this does nothing; OnBackButtonPressed closes the screen there.
    /// </summary>
    public void BtnSkipAchievementScreen()
    {
        if (!MAIN_MENU)
        {
            gameObject.SetActive(false);
        }
    }
}
