/*
 * Share overlay that hides itself on back and passes sharing to SocialDemo.
 */
using UnityEngine;

public class ShareScreen : MonoBehaviour
{
  
    void Start()
    {
        
    }


    public void OnBackButtonPressed()
    {
        gameObject.SetActive(false);
    }

    public void BtnShareGame()
    {
        SocialDemo.shareGameText();
    }
}
