using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelUIStarController : MonoBehaviour {

	public GameObject[] filledStars;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	internal void DisableStars(){
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// count must not exceed filledStars.Length, or this throws. Stars are only turned on, so a
	/// smaller count does not clear earlier ones.
	/// </summary>
	internal void EnableStars(int count){
		for(int i=0;i<count;++i){
			filledStars[i].SetActive(true);
		}
		gameObject.SetActive(true);
	}
	
}
