/*
 * Reveals the text of a UI Text component one character at a time after startDelay seconds. It can
 * also jump straight to the full text or show a different message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Collections;

public class UITypewriterEffect : MonoBehaviour
{
    Text mText;
    public float startDelay;
    public float typeDelay = 0.5f;
    private bool startTyping;
    internal string sentence = "Please use this code to reset the password for the Microsoft account...";

    void Awake()
    {
        mText = GetComponent<Text>();
        mText.horizontalOverflow = HorizontalWrapMode.Wrap;
        mText.verticalOverflow = VerticalWrapMode.Overflow;
    }
    // Use this for initialization
    void Start()
    {
        StartTypeWriter();
    }

    IEnumerator SimulateEffect()
    {
        StringBuilder sb = new StringBuilder();
        mText.text = sb.ToString();

        startTyping = true;
        yield return new WaitForSeconds(startDelay);

        // The wait per character is 1 / length, so the full reveal lasts about one second whatever
        // the length. A 50-character sentence waits 0.02 s per character.
        float mDelay = (1f / sentence.Length);

        for (int i = 0; i < sentence.Length; i++)
        {
            sb.Append(sentence[i]);
            mText.text = sb.ToString();
            yield return new WaitForSeconds(mDelay);
        }
        startTyping = false;
    }

    /// <summary>
    /// Acts only while a run is in progress. It ends the coroutine and shows the whole sentence at
    /// once.
    /// </summary>
    internal void StopTypeWriter()
    {
        if (startTyping)
        {
            StopAllCoroutines();
            mText.text = sentence;
            startTyping = false;
        }
    }

    internal void StartTypeWriter()
    {
        // Calling again while a run is active stops it and starts over.
        StopAllCoroutines();
        StartCoroutine(SimulateEffect());
    }
    internal void DisplayText(string mMessage)
    {
        mText.text = mMessage;
    }
}
