/*
 * One card in the character carousel: it shows its price, holds a buy button, a check mark and an
 * unlocked flag, and grows or shrinks its image through a UITweenScale on it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterFrame : MonoBehaviour {

    public GameObject buyButton;
    public GameObject checkMark;
    public Text priceLabel;
    public RectTransform characterImage;
    public bool unlocked;
    internal void SetPrice(float price)
    {
        priceLabel.text = string.Format("Price : {0}", price);
    }

    internal void UpScaleImage()
    {
        characterImage.transform.GetComponent<UITweenScale>().PlayForward();
    }
    internal void DownScaleImage()
    {
        characterImage.transform.GetComponent<UITweenScale>().PlayReverse();
    }
}
