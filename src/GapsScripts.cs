/*
 * Ends the game when the player shares this gap's parent, is not dashing, and is within 1 unit of
 * it in z while the gap lies beyond dashStopCounter in x. The gap destroys itself once unparented,
 * or while running once it is more than 20 units from z = 0.
 */
using UnityEngine;

public class GapsScripts : MonoBehaviour {
	public bool forwarddirection = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.parent == null) {
			DestroyImmediate(this.gameObject);
			return;
		}
		if (PlayerMoveX.GameStatus == (int) Status.Running) {
			if (PlayerMoveX.instance != null && PlayerMoveX.instance.transform.parent == transform.parent && !PlayerMoveX.instance.dashOn) {
				if (transform.position.x > PlayerMoveX.instance.dashStopCounter) {

					float distancez = PlayerMoveX.instance.transform.position.z - transform.position.z;
					if (distancez < 0) {
						distancez *= -1;
					}
					if (distancez < 1) {
						PlayerMoveX.instance.endGame ();
					}
				}
			}
			if (transform.position.z > 20.0f || transform.position.z < -20.0f) {
				DestroyImmediate (this.gameObject);
			}
		}
	}
}
