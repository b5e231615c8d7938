/*
 * Collects a player name and email from two input fields and sends both to VelrinorBoard on login;
 * cancel only hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LBEditScreen : MonoBehaviour
{

	public InputField nameInput;		//as player name
	public InputField emailInput;		//as player email

	void Start ()
	{

	}

	public void ButtonLogin ()
	{
		VelrinorBoard.instance.updateNameEmailId(nameInput.text,emailInput.text);
	}

	public void ButtonCancel ()
	{
		this.gameObject.SetActive (false);
	}
}
