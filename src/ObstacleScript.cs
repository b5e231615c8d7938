/*
 * Handles an obstacle's collision with the player and, for moving obstacles, a sweep back and
 * forth in z. Each fixed step it tests a box of diffX by diffZ around the player. A hit kills the
 * player unless the player is dashing, the obstacle is at or behind dashStopCounter in x, or a
 * shield is up; these cases disable the obstacle instead. Static obstacles disable beyond 20 units
 * from z = 0, while moving ones bounce between z = ±8 and are carried by their parent path's
 * speed.
 */
using UnityEngine;

public class ObstacleScript : MonoBehaviour {
	public float diffZ = 1.00f;
	public float diffX = 0.80f;
	public int type = 0;
	public bool isMovingObstacle = false;
	public float movingObstacleSpeed = 0.0f;
	public bool forwarddirection = true;
	public GameObject sprite1;
	public GameObject sprite2;
	public GameObject sprite3;
	// Use this for initialization
	void Start () {
		// Start replaces any inspector value, so moving obstacles sweep at 30 units per second.
		movingObstacleSpeed = 30.0f;
	}
	public void changeSprite(){
		if (isMovingObstacle) {
			// Moving obstacles always report TrophyMovingObstacle, which a fatal hit passes on as
			// deathType.
			type = (int) ObstacleType.TrophyMovingObstacle;
			// About a third each: sprite2 on a 1-in-3 draw, otherwise sprite3 on a 1-in-2 draw
			// (2/3 × 1/2), else sprite1 stays; a missing sprite leaves sprite1 showing.
			bool small = (Random.Range(0,3) == 0);
			if (small && sprite2 != null) {
				if (sprite1) {
					sprite1.SetActive (false);
				}
				sprite2.SetActive (true);
			} else {
				bool smaller = (Random.Range(0,2) == 0);
				if (smaller && sprite3 != null)
				{
					if (sprite1) {
						sprite1.SetActive (false);
					}
					sprite3.SetActive (true);
				}
			}

		} else {
			// Only fixed blockers vary by score: above 80 like moving ones, above 30 half
			// use sprite2.
			if (type == (int) ObstacleType.Blocker) {
				if (ScoreVelrinorManager.instance.score > 80) {
					bool small = (Random.Range (0, 3) == 0);
					if (small && sprite2 != null) {
						if (sprite1) {
							sprite1.SetActive (false);
						}
						sprite2.SetActive (true);
					} else {
						bool smaller = (Random.Range (0, 2) == 0);
						if (smaller && sprite3 != null) {
							if (sprite1) {
								sprite1.SetActive (false);
							}
							sprite3.SetActive (true);
						}
					}
				} else if (ScoreVelrinorManager.instance.score > 30) {
					bool small = (Random.Range(0,2) == 0);
					if (small && sprite2 != null) {
						if (sprite1) {
							sprite1.SetActive (false);
						}
						sprite2.SetActive (true);
					}
				
				}
			}
		}

	}
	// Update is called once per frame
	void FixedUpdate () {
		if (transform.parent == null) {
			gameObject.SetActive (false);
			return;
		}
		if (PlayerMoveX.GameStatus == (int) Status.Running) {
			float distancez = PlayerMoveX.instance.transform.position.z - transform.position.z;
			if (distancez < 0) {
				distancez *= -1;
			}
			float distancex = PlayerMoveX.instance.transform.position.x - transform.position.x;
			if (distancex < 0) {
				distancex *= -1;
			}
			// Both distances are absolute, so with diffX 0.8 and diffZ 1, a player 0.5 away in x
			// and 0.9 in z is a hit.
			if(distancez<diffZ && distancex<diffX)
			{

				if (!PlayerMoveX.instance.dashOn) {
					if (transform.position.x > (PlayerMoveX.instance.dashStopCounter)) {

						if (PlayerMoveX.instance.shieldOn == 0) {
							PlayerMoveX.instance.deathType = type;
							PlayerMoveX.instance.endGame ();
						} else {
							// The shield absorbs the hit: the player is flagged to drop it and
							// this obstacle is disabled.
							PlayerMoveX.instance.destroyShield = true;
							gameObject.SetActive (false);
							return;
						}
					}else{
						gameObject.SetActive (false);
						return;
					}
				}else{
					gameObject.SetActive(false);
					return;
				}
			}
			if (!isMovingObstacle) {
				if (transform.position.z > 20.0f || transform.position.z < -20.0f) {
					gameObject.SetActive (false);
				}
			} else {
				if (transform.parent != null) {
					// Direction flips only when crossing ±8 while heading outward, so an obstacle
					// past the edge turns once and does not toggle every step.
					if(transform.position.z>8.0f && forwarddirection==false){
						forwarddirection = true;
					}else if(transform.position.z<-8.0f && forwarddirection==true){
						forwarddirection = false;
					}
					float actualZChange = 0;
					PathsMoveX move = transform.parent.GetComponent<PathsMoveX> ();
					if(forwarddirection){
						actualZChange = -movingObstacleSpeed;
					}else{
						actualZChange = movingObstacleSpeed;
					}
					// With speed 30 and a path moving forward at 10, a forward sweep gives -30 +
					// 10 = -20 units per second, which is -0.4 per 0.02 s step.
					actualZChange = actualZChange + ((move.speed) * (move.forwardDirection?1:-1));
					transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + actualZChange*Time.fixedDeltaTime);
					// Spins the obstacle at 600 degrees per second about y.
					transform.Rotate(new Vector3(0, 600*Time.fixedDeltaTime, 0));
				}
			}
		}
	}
}
