/*
 * Spawns star pickups at random frame intervals while the game runs. createCounter drops by one
 * per frame from a value in [minValue, maxValue); once it passes zero it is redrawn and a star
 * from Resources is placed beyond the last entry of PathsManager.paths and parented here.
 */
using UnityEngine;

public class FruitsManager : MonoBehaviour {
	public static FruitsManager instance;
	public float createCounter=0;
	public int minValue = 300;
	public int maxValue = 4000;
	public int scoreValue = 10;
	// Use this for initialization
	void Start () {
		instance = this;
		createCounter = Random.Range (minValue, maxValue);
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerMoveX.GameStatus == (int) Status.Running) {
			if (createCounter-- <= 0) {
				createCounter = Random.Range (minValue, maxValue);
				if(PathsManager.instance!=null && PathsManager.instance.paths!=null){
					Object source = Resources.Load("StarPrefab");
					// Example: a last path at x 100, y 0 puts the star at x 102.5, y 0.75, and z
					// is -2, 0 or 2 from Random.Range(0,3)*2-2.
					GameObject starPrefab = Instantiate (source, new Vector3(PathsManager.instance.paths[PathsManager.instance.paths.Length-1].transform.position.x+2.5f,PathsManager.instance.paths[PathsManager.instance.paths.Length-1].transform.position.y+0.75f,(Random.Range(0,3)*2-2)), transform.rotation) as GameObject;
					starPrefab.transform.SetParent(transform);
				}
			}
		}
	}
	public void reset(){
		// Detached stars have no parent, so FruitsBonus culls them once the camera passes.
		transform.DetachChildren();
		createCounter = Random.Range (minValue, maxValue);
	}
}
