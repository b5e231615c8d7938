/*
 * Fades a shared material's color between entries of bgColors while the game runs. startTransition
 * picks a new index and sets the counter to transtionSteps. Each frame Update blends from the last
 * color toward the current one by the counter's progress and counts down, then records the current
 * color as the last.
 */
using UnityEngine;

public class backgroundColorChange : MonoBehaviour {
	public static backgroundColorChange instance;
	public int lastColorChange = 0;
	public Color[] bgColors;
	public int currentColorChange = 0;
	public Material barMtl;
	public int counterColorChange = 0;
	public int transtionSteps = 100;
	// Use this for initialization
	void Awake(){
		instance = this;
	}
	void Start () {
		lastColorChange = 0;
		currentColorChange = 0;
		if (bgColors.Length > currentColorChange) {
			barMtl.color = bgColors [currentColorChange];
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerMoveX.GameStatus == (int) Status.Running) {
			if(counterColorChange>0){
				Color color = new Color(1f,1f,1f,1f);
				// Progress is (steps - counter)/steps: with 100 steps, a counter of 75 gives
				// 25/100. The blend tops out at 99/100 here, and the else branch sets the exact
				// target on the next frame.
				color.r = bgColors [lastColorChange].r + (bgColors [currentColorChange].r - bgColors [lastColorChange].r)*(transtionSteps - counterColorChange)/transtionSteps;
				color.g = bgColors [lastColorChange].g + (bgColors [currentColorChange].g - bgColors [lastColorChange].g)*(transtionSteps - counterColorChange)/transtionSteps;
				color.b = bgColors [lastColorChange].b + (bgColors [currentColorChange].b - bgColors [lastColorChange].b)*(transtionSteps - counterColorChange)/transtionSteps;
				barMtl.color = color;
				counterColorChange--;
				if(counterColorChange<1){
					
					lastColorChange = currentColorChange;
				}
			}else{
				counterColorChange = 0;
				barMtl.color = bgColors [currentColorChange];
			}
		}
	}
	public void startTransition(){
		counterColorChange = transtionSteps;
		currentColorChange = Random.Range (0, bgColors.Length);
		// A repeated draw moves to the next index, wrapping to 0; with a single color the index
		// stays 0.
		if (currentColorChange == lastColorChange) {
			currentColorChange = (currentColorChange + 1) % (bgColors.Length);
		}
	}
}
