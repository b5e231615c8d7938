/*
 * Places this object on target each frame, or on targetGame1 when target is unset, and adds
 * offset. The z of offset is negated when the runner's positiveZ is true. offset.z is shown in
 * timeLeft.
 */
using UnityEngine;
using UnityEngine.UI;
public class cameraFollowFendavan : MonoBehaviour {
	public PlayerRun target;
	public PlayerRunGame1 targetGame1;
	public Text timeLeft;
	public Vector3 offset = new Vector3(0f,0.0f,0.0f);
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null) {
			transform.position = target.transform.position;
			// Example: an offset z of 5 becomes -5 for a runner with positiveZ set.
			transform.position += new Vector3(offset.x, offset.y,offset.z*(target.positiveZ?-1:1));
		} else {
			transform.position = targetGame1.transform.position;
			transform.position += new Vector3(offset.x, offset.y,offset.z*(targetGame1.positiveZ?-1:1));
		}
		
		if (timeLeft) {
			timeLeft.text = offset.z.ToString ();
		}
	}
}
