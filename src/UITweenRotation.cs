/*
 * Swings the object's local Y rotation between minPos and maxPos degrees around its starting
 * angle. It uses PingPong on a phase that grows by speed per second. In the delayed mode, the
 * swing toggles on and off each time the delay elapses, and the first toggle comes one to three
 * seconds after Start.
 */
using UnityEngine;

public class UITweenRotation : MonoBehaviour
{
    public float speed = 5;
    public bool xAxis = true;
    public float maxPos = 4;
    public float minPos = -4;

    private bool isPlaying;
    private float phase;
    private float startTime;
    public float delay;
    public EffectType effectType;

    void Update()
    {
        if (effectType == EffectType.DelayedContinous)
        {
            if (Time.time > startTime)
            {
                isPlaying = !isPlaying;
                startTime = Time.time + delay;
            }
        }


        if (isPlaying)
        {
            deltaScale = Mathf.Abs(maxPos - minPos);
            phase += Time.deltaTime * speed;

            // PingPong keeps amt between 0 and deltaScale. With minPos -4 and maxPos 4, amt runs
            // from 0 to 8, so pos sweeps from -4 to 4 and back.
            float amt = Mathf.PingPong(phase, deltaScale);

            float pos = minPos + amt;
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, originalLocalEulerAngle + pos, transform.localEulerAngles.z);
        }
        else
        {
            transform.localScale = Vector3.one;
            phase = 0;
        }

    }
    public enum EffectType
    {
        Continous,
        DelayedContinous

    }

    public bool yAxis;
    private float originalLocalEulerAngle;
    private float deltaScale;
    private Vector2 startPosition;
    // Use this for initialization
    void Start()
    {
        originalLocalEulerAngle = transform.localEulerAngles.y;
        deltaScale = Mathf.Abs(maxPos - minPos);

        if (effectType == EffectType.Continous)
        {
            isPlaying = true;
        }
        else
        {
            isPlaying = false;
            startTime = Time.time + Random.Range(1, 4);
        }
        startPosition = transform.localPosition;
    }
}
