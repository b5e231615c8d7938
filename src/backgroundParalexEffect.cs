/*
 * Scrolls a background texture with the player's progress and places the backdrop once at startup.
 */
using UnityEngine;

public class backgroundParalexEffect : MonoBehaviour {
	public Renderer rend;
	private Material mtrl;
	public GameObject quad1;
	public GameObject quad2;
	void Start () {
		if (rend) {
			mtrl = rend.material;
		}
		// Moves to the x of the camera's top-right viewport corner, with a floor of -9.
		transform.localPosition = new Vector3 (Camera.main.ViewportToWorldPoint (new Vector3 (1, 1, transform.position.z)).x, transform.localPosition.y, transform.localPosition.z);
		float curx = transform.localPosition.x;
		if (curx < -9) {
			transform.localPosition = new Vector3 (-9, transform.localPosition.y, transform.localPosition.z);
		}
		if (quad1 != null && quad2 != null) {
			// quad2 mirrors quad1 across the camera's z: with the camera at 0 and quad1 at 5,
			// quad2 goes to -5.
			quad2.transform.position = new Vector3 (quad2.transform.position.x, quad2.transform.position.y,(Camera.main.transform.position.z*2)-quad1.transform.position.z);
		}
	}
	// Update is called once per frame
	void Update () {
		if (PlayerMoveX.GameStatus == (int) Status.Running) {
			float movespeed = PlayerMoveX.instance.speed+PlayerMoveX.instance.dashOnSpeed;
			if(mtrl){
				// The vertical offset is the player's x plus one fixed step of speed and dash
				// speed, divided by 30, so the texture moves one full length every 30 units.
				mtrl.SetTextureOffset ("_MainTex", new Vector2 (0,(PlayerMoveX.instance.transform.position.x + (movespeed * Time.fixedDeltaTime))/30.0f));
			}
		}
	}
}
