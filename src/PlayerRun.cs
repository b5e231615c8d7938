using UnityEngine;

/// <summary>
/// A runner the camera can follow; positiveZ tells which way along Z it faces.
/// </summary>
public class PlayerRun : MonoBehaviour {
	public bool positiveZ;
}
