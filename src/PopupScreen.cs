/*
 * Shows a message popup: SetPopup records the caller's type code, sets the text, shows or hides
 * each button, then activates the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupScreen : MonoBehaviour {
	
	public Text message;
	public RectTransform negativeBtn;
	public RectTransform positiveBtn;
	internal int popupType = 0;

	void OnEnable()
	{

	}

	public void SetPopup(int pType, string mMessage, bool yesEnabled = true, bool noEnabled = true)
	{
		popupType = pType;
		message.text = mMessage;
		positiveBtn.gameObject.SetActive(yesEnabled);
		negativeBtn.gameObject.SetActive(noEnabled);
		gameObject.SetActive(true);
	}

	

}
