/*
 * Keeps a row of path segments cycling ahead of the camera. Start numbers the segments and shifts
 * each one after the first by a running random total in x. Each fixed step, unless the player is
 * adjusting, the first segment is moved past the last one once the camera leaves it far enough
 * behind. The array is then rotated so paths stays ordered by x.
 */
using UnityEngine;

public class PathsManager : MonoBehaviour {
	public static PathsManager instance;
	public PathsMoveX[] paths = new PathsMoveX[] { };
	public int indexCurrent = 0;
	public float lastX = 0.0f;
	public Sprite allTimeBest;
	public Sprite sessionBest;
	public Sprite todayBest;
	public Sprite sessionAvg;
	public Sprite dayAvg;
	public Sprite allTimeAvg;
	// Use this for initialization
	void Start () {
		instance = this;
		float incrementValue = 0.0f;
		for (int i = 1; i < paths.Length; i++) {
			// Random.Range(0,100) is an integer 0..99, so each step adds 0 to 0.99 and later
			// segments drift further.
			incrementValue = incrementValue + Random.Range (0, 100) / 100.0f;
			paths [i].index = i;
			paths [i].transform.position = new Vector3 (paths [i].transform.position.x + incrementValue, paths [i].transform.position.y, paths [i].transform.position.z);
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (PlayerMoveX.GameStatus == (int) Status.Running) {
			if (PlayerMoveX.instance.adjustGameOn) {
				return;
			}
			if (paths != null) {
				float recycleDistance = 14.0f;
				// Odd movementDirection values use a 24-unit threshold instead of 14.
				if (PlayerMoveX.movementDirection % 2 == 1) {
					recycleDistance = 24.0f;
				}
				if (Camera.main.transform.position.x - paths [0].transform.position.x > recycleDistance) {
					// The gap is 10 + 2.5·(speed - actualSpeed)/actualSpeed + 0..0.99; for
					// example, speed 12 and actualSpeed 10 place the segment 10.5 to 11.49 past
					// the last one.
					paths [0].transform.position = new Vector3 (paths [paths.Length - 1].transform.position.x + 10.0f + 2.5f * ((PlayerMoveX.instance.speed - PlayerMoveX.instance.actualSpeed) / PlayerMoveX.instance.actualSpeed) + (Random.Range (0, 100) / 100.0f), paths [0].transform.position.y, paths [0].transform.position.z);
	
					PathsMoveX movePath = paths [0];
					for (int i = 1; i < paths.Length; i++) {
						paths [i - 1] = paths [i];
					}
					paths [paths.Length - 1] = movePath;
					// Detaching drops everything spawned on the segment; the renderer is then
					// reattached so it travels with the segment before reposition.
					paths[paths.Length-1].transform.DetachChildren();
					paths[paths.Length-1].pthrenderer.transform.SetParent(paths[paths.Length-1].transform);
					paths[paths.Length-1].reposition();
				}
			}
		}
	}
}
