/*
 * Sways an object in local x between -0.5 and 0.5, pausing at the ends and at the midpoint. Start
 * randomizes speed and direction. Each frame it either counts down waitTime or lerps toward the
 * next stop, and reaching a stop starts the wait.
 */
using UnityEngine;

public class movingObject : MonoBehaviour {
	public float initialX;
	public int waitTime = 0;
	/// <summary>
	/// Static, so one pause length of 90 frames is shared by all instances.
	/// </summary>
	public static int maxWaitTime = 90;
	public bool movePositive = true;
	public float speed = 0.1f;
	// Use this for initialization
	void Start () {
		// initialX is overwritten from localPosition every Update, so this value is replaced on
		// the first frame.
		initialX = Random.Range (0, 100) * 0.5f * (Random.Range (0, 2) == 0 ? 1 : -1);
		// Speed ranges from 0.07 to 1980.07 in steps of 20; Lerp clamps its factor to 1, so large
		// speeds jump straight to the target, while 20.07 at 0.02 s moves 40% of the way.
		speed = Random.Range (0, 100) * 20.0f + 0.07f;
		movePositive = Random.Range (0, 2) == 0;
	}
	
	// Update is called once per frame
	void Update () {
		initialX = transform.localPosition.x;
		if (waitTime == 0) {
			if (movePositive)
			{
				// Already at or past the edge: one more lerp, then the wait starts at once.
				if (transform.localPosition.x >= 0.5f) {
					transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (0.5f, transform.localPosition.y, transform.localPosition.z), speed * Time.deltaTime);
					waitTime = maxWaitTime;
				} else if (transform.localPosition.x >= 0.0f) {
					transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (0.5f, transform.localPosition.y, transform.localPosition.z), speed * Time.deltaTime);
					if (transform.localPosition.x >= 0.5f) {
						waitTime = maxWaitTime;
					}
				} else {
					// From the negative side the next stop is the midpoint, so a rightward sweep
					// pauses at 0 before heading for 0.5.
					transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (0.0f, transform.localPosition.y, transform.localPosition.z), speed * Time.deltaTime);
					if (transform.localPosition.x >= 0.0f) {
						waitTime = maxWaitTime;
					}
				}
			} else {
				if (transform.localPosition.x <= -0.5f) {
					transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (-0.5f, transform.localPosition.y, transform.localPosition.z), speed * Time.deltaTime);
					waitTime = maxWaitTime;
				} else if (transform.localPosition.x <= 0.0f) {
					transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (-0.5f, transform.localPosition.y, transform.localPosition.z), speed * Time.deltaTime);
					if (transform.localPosition.x <= -0.5f) {
						waitTime = maxWaitTime;
					}
				} else {
					transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (0.0f, transform.localPosition.y, transform.localPosition.z), speed * Time.deltaTime);
					if (transform.localPosition.x <= 0.0f) {
						waitTime = maxWaitTime;
					}
				}
			}
		} else {
			waitTime--;
			// Direction flips only when a wait ends at an edge; after a midpoint pause it keeps
			// the same way.
			if (waitTime == 0) {
				if (transform.localPosition.x >= 0.5f) {
					movePositive = false;
				} else if (transform.localPosition.x <= -0.5f) {
					movePositive = true;
				}
			}
		}
	}
}
