using UnityEngine;

/// <summary>
/// Quit dialog; Application.Quit has no effect in the editor.
/// </summary>
public class GameQuitScreen : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void BtnQuitGame()
    {
        Application.Quit();
    }
    public void OnBackbuttonPressed()
    {
        gameObject.SetActive(false);
    }
}
