/*
 * The static instance exposes an explosion particle system from Awake until OnDestroy.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour {
	public static GamePrefabs instance;
	public ParticleSystem explosionParticle;

	void Awake ()
	{
		instance = this;
	}
	
	void OnDestroy () {
		instance = null;
	}
}
