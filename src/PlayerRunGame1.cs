using UnityEngine;

/// <summary>
/// The runner of the first game mode; the camera reads its transform and facing.
/// </summary>
public class PlayerRunGame1 : MonoBehaviour {
	public bool positiveZ;
}
