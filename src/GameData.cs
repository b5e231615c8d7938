/*
 * Holds the colour themes and the character list, reached through a static instance that lives
 * from Awake until OnDestroy. On Start it picks a random theme, tints the camera background and
 * six shared materials with it, and loads the current character's texture into both character
 * materials.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
	[System.Serializable]
	public class GameColorInfo{
		public Color bgColor = new Color(1,1,1);
		public Color barColor = new Color(1,1,1);
		public Color spikesColor = new Color(1,1,1);
		public Color mountainFront = new Color(1,1,1);
		public Color mountainMiddle = new Color(1,1,1);
		public Color mounatinBack = new Color(1,1,1);
		public Color obstacle = new Color(1,1,1);
	}
	[System.Serializable]
	public class GameCharacter{
		public string name = "Char1";
		public int moneyToPurchase = 50;
	}

	public static GameData instance;
	public GameColorInfo[] colorData;
	[Header("References")]
	public Material barMtl;
	public Material spikesMtl;
	public Material mountFrontMtl;
	public Material mountMiddleMtl;
	public Material mountBackMtl;
	public Material obstacleMtl; 
	public int gameColorIndex = 0;
	//--Character Info
	[Header("Character")]
	public GameCharacter[] characterData;
	public Material ninjaMtl;
	public Material ninjaMtlHit;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		SetGameTheme();
		SetCharacter();
	}

	public void SetGameTheme(){
		// Integer Random.Range excludes its upper bound, so the index runs from 0 to Length − 1.
		// An empty colorData would throw on the next line.
		gameColorIndex = Random.Range(0,colorData.Length);
		Camera.main.backgroundColor = colorData[gameColorIndex].bgColor;
		// The materials are tinted only when all six are assigned; otherwise only the camera
		// background changes.
		if(barMtl && spikesMtl &&  mountFrontMtl && mountMiddleMtl && mountBackMtl && obstacleMtl){
			barMtl.color =  colorData[gameColorIndex].barColor;
			spikesMtl.color =  colorData[gameColorIndex].spikesColor;
			mountFrontMtl.color =  colorData[gameColorIndex].mountainFront;
			mountMiddleMtl.color =  colorData[gameColorIndex].mountainMiddle;
			mountBackMtl.color =  colorData[gameColorIndex].mounatinBack;
			obstacleMtl.color =  colorData[gameColorIndex].obstacle;
		}
	}

	public void SetCharacter(){
		// Resource names start at 1, so currentPlayerIndex 0 loads "herotex/character-_1". The as
		// cast gives null if the asset is missing or is not a texture.
		ninjaMtl.mainTexture = Resources.Load("herotex/character-_"+(Game.currentPlayerIndex + 1)) as Texture;	
		ninjaMtlHit.mainTexture = Resources.Load("herotex/character-_"+(Game.currentPlayerIndex + 1)) as Texture;	
	}
	
	void OnDestroy () {
		instance = null;
	}
}
