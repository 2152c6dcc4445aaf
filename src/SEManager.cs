/*
 * Loads a fixed set of sound-effect clips from Resources once in Awake and plays them through this
 * object's AudioSource. SoundManager holds this component and passes it a clip, a volume on a
 * 0–100 style scale and a per-sound multiplier. OneShotSE turns those into the volume scale for
 * PlayOneShot. From Start on, the object keeps itself across scene loads.
 */
using UnityEngine;

public class SEManager : MonoBehaviour {
	AudioSource audioSource;		//オーディオソース

	/// <summary>
	/// NonSerialized keeps these public clips out of the Inspector and scene data, so their only
	/// values come from Awake.
	/// </summary>
	[System.NonSerialized]public AudioClip forcePlayerSE;			//プレイヤーを動かすSE
	[System.NonSerialized]public AudioClip deadPlayerSE;			//プレイヤーが死ぬときのSE
	[System.NonSerialized]public AudioClip goalPlayerSE;			//ゴールに入るSE
	[System.NonSerialized]public AudioClip stageStartSE;			//ステージが始まるSE
	[System.NonSerialized]public AudioClip coinSE;					//コインに触れた時のSE
	[System.NonSerialized]public AudioClip gameOverSE;				//ゲームオーバーのSE
	[System.NonSerialized]public AudioClip switchSE;				//矢印切り替え時のSE
	[System.NonSerialized]public AudioClip button1SE;				//タイトルの>のボタンのSE
	[System.NonSerialized]public AudioClip button2SE;				//タイトルの<のボタンのSE
	[System.NonSerialized]public AudioClip installationSE;			//矢印設置時のSE			
	[System.NonSerialized]public AudioClip modeClearSE;				//モードをクリアしたときのSE
	[System.NonSerialized]public AudioClip arrowBubbleSE;			//矢印がもろくなる時のSE
	[System.NonSerialized]public AudioClip vanishSE;				//矢印が消える時のSE
	[System.NonSerialized]public AudioClip appearSE;				//矢印が現れる時のSE
	[System.NonSerialized]public AudioClip crushSE;					//矢印が壊れる時のSE
	[System.NonSerialized]public AudioClip gunSetSE;				//ピアノ線砲のセット音
	[System.NonSerialized]public AudioClip gunShotSE;				//ピアノ線砲の発射音
	[System.NonSerialized]public AudioClip glassBreakSE;			//ガラス破壊音
	[System.NonSerialized]public AudioClip bigClappingHandsSE 	;	//タイトルクリア時の大きい拍手
	[System.NonSerialized]public AudioClip someClappingHandsSE 	;	//Stageセレクト時の小さい拍手
	[System.NonSerialized]public AudioClip trailingBoxSE;			//予告ブロックが消える時の音
	[System.NonSerialized]public AudioClip flag1;					//旗の音

	void Awake() {
		// If a path has no matching clip, the field is left null because the as-cast yields null.
		forcePlayerSE 	= Resources.Load("Sounds/SE/Force") as AudioClip;
		deadPlayerSE  	= Resources.Load("Sounds/SE/Death") as AudioClip;
		goalPlayerSE  	= Resources.Load("Sounds/SE/Goal") as AudioClip;
		stageStartSE  	= Resources.Load("Sounds/SE/StageStart") as AudioClip;
		coinSE  		= Resources.Load("Sounds/SE/Coin") as AudioClip;
		gameOverSE 		= Resources.Load("Sounds/SE/GameOver") as AudioClip;
		switchSE		= Resources.Load("Sounds/SE/Switch") as AudioClip;
		button1SE 		= Resources.Load("Sounds/SE/Button1") as AudioClip;
		button2SE		= Resources.Load("Sounds/SE/Button2") as AudioClip;
		installationSE 	= Resources.Load("Sounds/SE/Installation") as AudioClip;
		modeClearSE		= Resources.Load("Sounds/SE/Applause") as AudioClip;
		arrowBubbleSE 	= Resources.Load("Sounds/SE/ArrowBubble") as AudioClip;
		vanishSE 		= Resources.Load("Sounds/SE/Vanish") as AudioClip;
		appearSE 		= Resources.Load("Sounds/SE/Appear") as AudioClip;
		crushSE 		= Resources.Load("Sounds/SE/Bang") as AudioClip;
		gunSetSE 		= Resources.Load("Sounds/SE/GunSet") as AudioClip;
		gunShotSE 		= Resources.Load("Sounds/SE/GunShot") as AudioClip;
		glassBreakSE	= Resources.Load("Sounds/SE/GlassBreak") as AudioClip;
		bigClappingHandsSE 	= Resources.Load("Sounds/SE/ClappingHand1") as AudioClip;
		someClappingHandsSE = Resources.Load("Sounds/SE/ClappingHand2") as AudioClip;
		trailingBoxSE 	= Resources.Load("Sounds/SE/Trailing") as AudioClip;
		flag1 			= Resources.Load("Sounds/SE/Flag1") as AudioClip;
	}
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		// The AudioSource is fetched here, so OneShotSE works only after Start has run.
		audioSource = GetComponent<AudioSource>();
	}

	//一回のみ再生
	//引数1は鳴らしたいSE
	//引数2はボリューム
	//引数3は補正
	public void OneShotSE(AudioClip SE , float volume , float correction = 1f) {
		// Volume is divided by 100 and then multiplied by the correction. Volume 50 with
		// correction 0.5 gives a scale of 0.25, with correction 30 gives 15, and with the default
		// of 1 gives 0.5.
		volume /= 100f;
		audioSource.PlayOneShot(SE,volume * correction);
	}
}
