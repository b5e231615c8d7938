using UnityEngine;

/// <summary>
/// Holds only a direction flag; it has no per-frame behaviour.
/// </summary>
public class colliderReverseVelocity : MonoBehaviour {
	public bool positiveZ = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
