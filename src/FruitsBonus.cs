/*
 * Removes a pickup once the player is within 2 units of it in both x and z while the game runs,
 * adding coins and playing the collect sound when those managers exist.
 */
using UnityEngine;

public class FruitsBonus : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.parent == null) {
			// Only unparented pickups are culled here, once the camera is more than 24 units past
			// them in x.
			if(Camera.main.transform.position.x-transform.position.x>24){
				DestroyImmediate(this.gameObject);
				return;
			}
		}
		if (PlayerMoveX.GameStatus == (int) Status.Running) {
			float distance = PlayerMoveX.instance.transform.position.x - transform.position.x;
			if (distance < 0) {
				distance *= -1;
			}
			if(distance<2){
				distance = PlayerMoveX.instance.transform.position.z - transform.position.z;
				if(distance<0){
					distance*=-1;
				}
				if(distance<2){
					if(ScoreVelrinorManager.instance)
						ScoreVelrinorManager.instance.AddCoins();
					if(AudioManager.instance)
						AudioManager.instance.coinCollectSound.Play();
					DestroyImmediate(this.gameObject);
				}
			}
		}
	}
}
