/*
 * Moves a UI element's anchored position from fromPosition to toPosition along an animation curve,
 * stepped in FixedUpdate. The Play methods set the start point, the offset to cover and the state
 * flags. FixedUpdate then advances stepCount from 0 to 1 and places the element at startVector
 * plus deltaVector scaled by the curve. The delayed variants first wait startDelay seconds of real
 * time before stepping begins. When the step reaches 1, onReverseFinish fires after a reverse run
 * and onFinished fires otherwise.
 */
using UnityEngine;
using UnityEngine.Events;

public class UITweenPosition : MonoBehaviour
{
    protected RectTransform myTransform;
    protected Vector3 startVector;
    protected Vector3 deltaVector;
    protected float stepCount;

    public Vector3 fromPosition;
    public Vector3 toPosition;
    public AnimationCurve curve;

    public UnityEvent onFinished;
    public UnityEvent onReverseFinish;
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

        // A zero fromPosition counts as unset, so the element's current position becomes the
        // start. Any other value is applied at once so the element begins there.
        if (fromPosition == Vector3.zero)
        {
            fromPosition = myTransform.anchoredPosition;
        }
        else
        {
            myTransform.anchoredPosition = fromPosition;
        }

    }

    // Use this for initialization
    void Start()
    {
        if (playOnStart)
        {
            PlayForwardDelayed();
        }
    }

    void FixedUpdate()
    {

        // The delay is measured with realtimeSinceStartup, so it counts real seconds from the Play
        // call rather than scaled game time.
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

        // Each fixed step adds fixedDeltaTime / duration. With 0.02 and a duration of 0.5, each
        // step adds 0.04, so the run ends after 25 steps.
        stepCount += dt * (1f / duration);
        stepCount = Mathf.Clamp01(stepCount);

        myTransform.anchoredPosition = startVector + deltaVector * curve.Evaluate(stepCount);


        // Clearing both flags stops further stepping until a Play method is called again.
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

    public void PlayForward()
    {
        myTransform = transform.GetComponent<RectTransform>();

        if (fromPosition == Vector3.zero)
        {
            fromPosition = myTransform.anchoredPosition;
        }
        else
        {
            myTransform.anchoredPosition = fromPosition;
        }

        startVector = fromPosition;

        isForward = true;
        isReversed = false;
        stepCount = 0;
        deltaVector = toPosition - startVector;
    }

    /// <summary>
    /// Runs from toPosition back to fromPosition. It reuses the myTransform set by Awake or by an
    /// earlier Play call.
    /// </summary>
    public void PlayReverse()
    {
        isForward = true;
        startVector = toPosition;
        deltaVector = fromPosition - startVector;

        stepCount = 0;
        isReversed = true;
    }

    public void PlayForwardDelayed()
    {
        myTransform = transform.GetComponent<RectTransform>();

        if (fromPosition == Vector3.zero)
        {
            fromPosition = myTransform.anchoredPosition;
        }
        else
        {
            myTransform.anchoredPosition = fromPosition;
        }

        startVector = fromPosition;

        isForward = false;
        startRecordTime = true;
        isReversed = false;
        startTime = Time.realtimeSinceStartup;
        stepCount = 0;
        deltaVector = toPosition - startVector;
    }

    public void PlayReverseDelayed()
    {
        isForward = false;
        startRecordTime = true;
        isReversed = false;
        startTime = Time.realtimeSinceStartup;
        startVector = toPosition;
        deltaVector = fromPosition - startVector;

        stepCount = 0;
        isReversed = true;
    }

    internal void SetTransform()
    {
        myTransform.anchoredPosition = fromPosition;
        enabled = true;
    }
}
