/*
 * Store button component whose Start and Update hooks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreButtonProperty : MonoBehaviour {
       
     
	void Start () {

	}



	void Update () {
		
	}
}
