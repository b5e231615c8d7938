/*
 * Animates a UI element's localScale from fromScale to toScale along an animation curve, with the
 * same stepping as the position tween. The Play methods set startVector, deltaVector and the
 * flags. FixedUpdate advances stepCount toward 1 and applies startVector + deltaVector *
 * curve(stepCount). Unlike the position tween, fromScale is applied as given, and Start plays
 * without the delay. Reaching the end fires onReverseFinish or onFinished, depending on direction.
 */
using UnityEngine;
using UnityEngine.Events;

public class UITweenScale : MonoBehaviour
{
    protected RectTransform myTransform;
    protected Vector3 startVector;
    protected Vector3 deltaVector;
    protected float stepCount;

    public Vector3 fromScale;
    public Vector3 toScale;
    public UnityEvent onFinished;
    public UnityEvent onReverseFinish;
    public AnimationCurve curve;
    public float startDelay = 1;
    public float duration = 1;
    public bool playOnStart = true;
    protected bool isForward;
    protected bool isReversed;
    private bool startRecordTime;
    private float startTime;


    void Awake()
    {

        myTransform = transform.GetComponent<RectTransform>();
        // Because fromScale is applied here, leaving it at zero starts the element at zero scale.
        myTransform.localScale = fromScale;
    }

    // Use this for initialization
    void Start()
    {
        if (playOnStart)
        {
            PlayForward();
        }
    }

    void FixedUpdate()
    {

        if (startRecordTime && !isForward)
        {
            float time = Time.realtimeSinceStartup - startTime;
            if (time > startDelay)
            {
                isForward = true;
            }

        }

        if (!isForward) return;
        float dt = Time.fixedDeltaTime;

        // Clamping keeps the curve input within 0 to 1 when the last step overshoots. For example,
        // 0.98 plus 0.04 becomes 1.
        stepCount += dt * (1f / duration);
        stepCount = Mathf.Clamp01(stepCount);

        myTransform.localScale = startVector + deltaVector * curve.Evaluate(stepCount);

        if (stepCount >= 1)
        {
            isForward = false;
            startRecordTime = false;
            if (isReversed && onReverseFinish != null)
            {
                onReverseFinish.Invoke();
            }
            if (onFinished != null && !isReversed)
            {
                onFinished.Invoke();

            }
        }
    }

    internal void PlayForward()
    {
        myTransform = transform.GetComponent<RectTransform>();
        myTransform.localScale = fromScale;
        startVector = fromScale;

        isForward = true;
        isReversed = false;
        stepCount = 0;
        deltaVector = toScale - startVector;
    }

    /// <summary>
    /// Does not wait for startDelay, so stepping begins on the next FixedUpdate.
    /// </summary>
    internal void PlayReverse()
    {
        isForward = true;
        startVector = toScale;
        deltaVector = fromScale - startVector;

        stepCount = 0;
        isReversed = true;
    }

    public void PlayForwardDelayed()
    {
        myTransform = transform.GetComponent<RectTransform>();
        myTransform.localScale = fromScale;
        startVector = fromScale;

        isForward = false;
        startRecordTime = true;
        isReversed = false;
        startTime = Time.realtimeSinceStartup;
        stepCount = 0;
        deltaVector = toScale - startVector;
    }

    /// <summary>
    /// isReversed ends true, so finishing raises onReverseFinish. startTime restarts the startDelay
    /// wait.
    /// </summary>
    public void PlayReverseDelayed()
    {
        isForward = false;
        startRecordTime = true;
        isReversed = false;
        startTime = Time.realtimeSinceStartup;
        startVector = toScale;
        deltaVector = fromScale - startVector;

        stepCount = 0;
        isReversed = true;
    }
}
