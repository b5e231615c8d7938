/*
 * Plays the character's idle, jump, death and dash clips and cycles a dash texture once per
 * Update. Awake publishes the instance, and Start sets clip speeds and starts idle.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class PenguinAnimation : MonoBehaviour {

	public static PenguinAnimation instance;
	public Animation pAnimation;
	public Transform dashTransform;
	public Texture[] dashTextures;
	public Material dashMaterial;
	public float jumpSpeed = 1;
	public float idleSpeed = 0.5f;
	public float fallSpeed = 1;
	public string idleClipName="Idle";
	public string jumpClipName="Jump";
	public string deathClipName="fall_anim";
	public string dashClipName = "dash";
	private int dashIndex = -1;

	void Awake() {
		instance = this;
	}

	void Start () {
		pAnimation = gameObject.GetComponent<Animation> ();
		pAnimation[idleClipName].speed = idleSpeed;
		pAnimation[jumpClipName].speed = jumpSpeed;
		if(pAnimation.GetClip(deathClipName))
			pAnimation[deathClipName].speed = fallSpeed;
		PlayIdleAnimation ();
	}
	
	void Update () {
		ComputeDashAnimation ();
	}

	internal void PlayIdleAnimation(){
		pAnimation.CrossFade (idleClipName);
	}
	internal void PlayJumpAnimation(){
		pAnimation.Play (jumpClipName);
	}
	internal void PlayDeathAnimation(){
		if(pAnimation.GetClip(deathClipName))
		pAnimation.Play (deathClipName);

	}
	internal void PlayDashAnimation(){
		if(pAnimation.GetClip(dashClipName))
		pAnimation.Play (dashClipName);
		dashTransform.gameObject.SetActive (true);
		dashIndex = 0;
	}
	/// <summary>
	/// Each texture shows for four Update calls. With three textures, dashIndex 0-3 shows texture 0
	/// and 8-11 shows texture 2; then 12/4 is 3, past the last index, so it wraps to 0. Nothing in
	/// this class sets it back to -1, so the loop keeps running once started.
	/// </summary>
	void ComputeDashAnimation() {
		if (dashIndex >= 0) {
			dashMaterial.mainTexture = dashTextures [dashIndex / 4];
			dashIndex++;
			if (dashIndex / 4 > dashTextures.Length - 1) {
				dashIndex = 0;
			}
		}

	}
}
