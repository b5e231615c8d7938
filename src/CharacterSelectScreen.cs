/*
 * Runs a horizontal carousel of CharacterFrame cards. currentIndex picks the focused card, the
 * arrow buttons shift a target x by 125 units per card, and Update eases the holder toward that
 * target. The main button buys a locked character when money suffices and opens a store popup
 * otherwise. For an unlocked character it saves it as current and closes. Unlock state comes from
 * GameData prices and Game saves at Start and lives in each card's unlocked flag, which
 * RefreshBuyButton reads to relabel the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectScreen : MonoBehaviour
{
    public GameObject leftButton;
    public GameObject rightButton;
    public RectTransform itemHolderRect;
    /// <summary>
    /// Index of the focused card, kept between 0 and maxFrameOffset by the arrow handlers.
    /// </summary>
    int currentIndex;
    /// <summary>
    /// Anchored position the holder eases toward. Moves change only x; y is copied from the holder
    /// in SetCharacterFrames.
    /// </summary>
    Vector3 target;

    public CharacterFrame[] characters;
    public UITweenPosition frame;
    public PopupScreen popupScreen;

    public Text totalMoneyLabel;
    public Text buyBtnLabel;
    public GameObject coinGO;
    int moneyToPurchase;

    public int totalFrames;
    /// <summary>
    /// Highest valid card index, set in Start to totalFrames minus one.
    /// </summary>
    int maxFrameOffset = 1;

    int Prompt_Purchase = 1;
    int Prompt_Store_Redirect = 2;

    float startPositionX;
    bool isInit;

    #region UnityAPI
    void Start()
    {
    	totalFrames = characters.Length;
        // The array is replaced by the cards found under the holder, so indexing follows child
        // order. totalFrames keeps the count taken from the inspector array just before.
        characters = itemHolderRect.GetComponentsInChildren<CharacterFrame>();
        maxFrameOffset = totalFrames-1;
        // Opens focused on the saved current character.
        currentIndex = Game.currentPlayerIndex;

        startPositionX = itemHolderRect.anchoredPosition.x;

        SetCharacterFrames();

        isInit = true;

        for (int index = 0; index < characters.Length; index++)
        {
            GameData.GameCharacter data = GameData.instance.characterData[index];

            // A price of 0 counts as unlocked without any saved unlock. Each card index needs a
            // matching characterData entry.
            if (data.moneyToPurchase == 0 || Game.CheckCharacterUnlocked(index))
            {
                characters[index].unlocked = true;
            }
        }
    	RefreshBuyButton();
    }

    void Update()
    {
        if(itemHolderRect != null)
        {
            // A lerp factor of deltaTime*10 closes about a sixth of the remaining gap per frame at
            // 60 fps, giving an ease-out slide.
            itemHolderRect.anchoredPosition = Vector3.Lerp(itemHolderRect.anchoredPosition, target, Time.deltaTime * 10.0f);
        }
    }
    #endregion

    #region BUTTON CALLBACKS
    public void BtnSelectCharacter()
    {
        GameData.GameCharacter data = GameData.instance.characterData[currentIndex];
        moneyToPurchase = data.moneyToPurchase;
        
        if(characters[currentIndex].unlocked == false)
        {
        	ButtonClickSound();
            // Buying needs totalMoney of at least the price. For example, 300 coins buy a
            // character priced 300 and leave 0.
            if (Game.totalMoney >= moneyToPurchase)
            {
                //BUY
                UpdateCharacter(currentIndex);
                // DeductMoney subtracts the moneyToPurchase stored above, so it must run after
                // that assignment.
                DeductMoney();
                Game.totalCharactersUnlocked++;
                Game.SaveGameSettings();
                if (AnalyticsDemo.instance != null)
                {
                }

            }
            else
            {
                // The popup keeps this type, so BtnStorePopup knows to open the store.
                popupScreen.SetPopup(Prompt_Store_Redirect, "You dont have enough\n coins. Goto store?", true, true);
            }
        }
        else
        {
            Game.currentPlayerIndex = currentIndex;
            Game.SaveCurrentCharacter();
            OnBackButtonPressed();
        }
    }

    void UpdateCharacter(int mCharacterID)
    {
        // The card flag uses currentIndex while the saved player uses mCharacterID. Both callers
        // pass currentIndex, so they match.
        characters[currentIndex].unlocked = true;
        Game.currentPlayerIndex = mCharacterID;
        Game.SavePurchasedCharacter();
        Game.SaveCurrentCharacter();
        Game.checkAndUnlockAcheivements(true);
        RefreshBuyButton();
    }

    void RefreshBuyButton()
    {
        if (characters[currentIndex].unlocked)
        {
            buyBtnLabel.text = "SELECT CHARACTER";
            coinGO.SetActive(false);
        }
        else
        {
            buyBtnLabel.text = GameData.instance.characterData[currentIndex].moneyToPurchase.ToString();
            coinGO.SetActive(true);
        }
    }

    public void EnableScreen()
    {
        gameObject.SetActive(true);
    }
    public void DisableScreen()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// On the first enable Start has not run yet, so isInit leaves frame setup to Start. Later
    /// enables reapply the focus.
    /// </summary>
    void OnEnable()
    {
        if(frame)
        {
            frame.PlayForwardDelayed();
        }
        RefreshMoneyText();
        if (!isInit)
            return;

        SetCharacterFrames();
    }

    private void SetCharacterFrames()
    {
        // Clamps a saved index that lies past the last card.
        currentIndex = Mathf.Min(currentIndex, maxFrameOffset);
        characters[currentIndex].UpScaleImage();

        target.x = 0;
        // With target.x reset to 0, the target becomes startPositionX + 125 - 125*index. For
        // example, a start of 0 and index 2 gives -125. The next lines move the holder there at
        // once, without easing.
        MoveFrame(startPositionX + 125f - 125f * currentIndex);

        target.y = itemHolderRect.anchoredPosition.y;
        itemHolderRect.anchoredPosition = new Vector3(target.x, itemHolderRect.anchoredPosition.y, 0);

        // Edge arrows are hidden at the ends; the arrow handlers turn them back on when moving
        // away from an end.
        if(currentIndex == 0)
        {
            leftButton.SetActive(false);
        }
        if(currentIndex == maxFrameOffset)
        {
            rightButton.SetActive(false);
        }
    }

    public void BtnRightPressed()
    {
        // Each step shrinks the old card, grows the new one and shifts the target 125 units left,
        // matching the spacing used in SetCharacterFrames.
        if (currentIndex < maxFrameOffset)
        {
            characters[currentIndex].DownScaleImage();
            currentIndex++;
            leftButton.SetActive(true);

            MoveFrame(-125f);

            characters[currentIndex].UpScaleImage();
            if (currentIndex == maxFrameOffset)
            {
                rightButton.SetActive(false);
            }
            ButtonClickSound();
            RefreshBuyButton();
        }
    }
    public void BtnLeftPressed()
    {
        if (currentIndex > 0)
        {
            characters[currentIndex].DownScaleImage();
            currentIndex--;
            rightButton.SetActive(true);

            MoveFrame(125f);

            characters[currentIndex].UpScaleImage();
            if (currentIndex == 0)
            {
                leftButton.SetActive(false);
            }
            ButtonClickSound();
            RefreshBuyButton();
        }
    }

    void MoveFrame( float mOffSet)
    {
        target.x += mOffSet;
    }
    #endregion

    #region PopupAction
    public void BtnStorePopup()
    {
        if (popupScreen)
        {
            if (popupScreen.popupType == Prompt_Store_Redirect)
            {
                Debug.Log("Prompt_Store_Redirect" + Game.currentScreen);
                ScreenHandler.instance.EnableStoreScreen();
                OnBackButtonPressed();
            }
			else if(popupScreen.popupType == Prompt_Purchase )
			{
				Debug.Log( "Prompt_Purchase" );
			 	// Confirming a purchase prompt unlocks the focused character, then deducts the
			 	// price stored by BtnSelectCharacter.
			 	UpdateCharacter(currentIndex);
			 	DeductMoney();
			}
        }
    }
    #endregion

    void DeductMoney()
    {
        // Subtracts the price stored by the last BtnSelectCharacter call, so it must follow that
        // call.
        Game.totalMoney -= moneyToPurchase;
        Game.SaveMoneyInGame();
        RefreshMoneyText();
        RefreshBuyButton();
    }

    #region Screen Helper Methods
    public void OnBackButtonPressed()
    {
        // Returns to the main menu only when the screen was opened from it, and then records this
        // screen as the last one.
        if (Game.lastScreen == GameScreens.Menu)
        {
            ScreenHandler.instance.EnableMainMenuScreen();
            Game.lastScreen = GameScreens.CharacterSelect;
        }
        gameObject.SetActive(false);
        if(GameData.instance)
        {
            GameData.instance.SetCharacter();
        }
        ButtonClickSound();
    }
    #endregion

    #region SFX
    void ButtonClickSound()
    {
        if(AudioManager.instance)
        {
            AudioManager.instance.buttonClickSound.Play();
        }
    }
    #endregion

    #region UI Rendering
    void RefreshMoneyText()
    {
        totalMoneyLabel.text = Game.totalMoney.ToString();
    }
    #endregion
}
