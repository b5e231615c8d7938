/*
 * Shows one achievement row in one of three states. Each state method sets the background color
 * and toggles the lock, tick and claim objects so exactly one of them is visible. The reward is
 * formatted in thousands.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementStub : MonoBehaviour {

    public Text headerText;
    public Text descriptionText;
    public Text moneyText;

    public Image bg;
    public GameObject lockGO;
    public GameObject tickGO;
    public GameObject claimGO;
    // Use this for initialization
    void Start () {
	
	}
    internal void AchievementLockedUI(Color targetColor)
    {
        lockGO.SetActive(true);
        bg.color = targetColor;
        tickGO.SetActive(false);
        claimGO.SetActive(false);
    }
    internal void AchievementUnlockedUI(Color targetColor)
    {
        lockGO.SetActive(false);
        bg.color = targetColor;
        tickGO.SetActive(false);
        claimGO.SetActive(true);
    }
    internal void AchievementClaimedUI(Color targetColor)
    {
        lockGO.SetActive(false);
        bg.color = targetColor;
        tickGO.SetActive(true);
        claimGO.SetActive(false);
    }

    internal void SetMoneyText(int mValue)
    {
        // Float division keeps fractions: 2500 gives "2.5K" and 500 gives "0.5K".
        float textValue = mValue / 1000f;
        moneyText.text = string.Format("{0}K",textValue);
    }
}
