/*
 * Acts as the central sound entry point, which other managers find by name. Awake makes sure
 * PlayBGM and PlaySE child objects exist and caches their BGMManager and SEManager. Start keeps
 * the object across scenes and reads the saved volume. Each SE method forwards one clip, seVolume
 * and a fixed multiplier to SEManager.OneShotSE, while the BGM methods stop or start music through
 * BGMManager.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

	/// <summary>
	/// Both volumes start from the same saved value, on a 0–100 style scale that SEManager divides
	/// by 100.
	/// </summary>
	public	 int	seVolume;			//SEのボリューム
	public	 int	bgmVolume;			//BGMのボリューム

	GameObject	playBGMObject;			//BGM再生オブジェクト
	GameObject	playSEObject;			//SE再生オブジェクト
	SEManager	seScript;				//SE管理スクリプト
	BGMManager	bgmScript;				//BGM管理スクリプト
	SaveDataManager sdmScript;			//セーブデータ管理のスクリプト


//生成時、再生オブジェクトがなければ生成する
	void Awake() {
		CheckPlaySoundObject();
	}

//初期化処理
	void Start () {
		DontDestroyOnLoad(gameObject);
		//セーブデータ管理のやつを探す
		sdmScript = GameObject.Find("Indispensables/Managers/SaveDataManager").GetComponent<SaveDataManager>();
		string saveKeyString = "Volume";
		// When nothing was saved, the "Volume" key defaults to 50, which gives sound effects a
		// base scale of 0.5 before each multiplier.
		seVolume = bgmVolume = sdmScript.LoadSaveData(saveKeyString,50);		//セーブしたデータを受け取る値
	}

/*-----------------------ここから下はSEの再生と音創りをひとまとめにしたやつたち-----------------------------------*/
//生成時、再生オブジェクトがなければ生成する
	void CheckPlaySoundObject() {
		playBGMObject = Resources.Load("Prefabs/PlayBGM") as GameObject;
		playSEObject = Resources.Load("Prefabs/PlaySE") as GameObject;
		Transform playBGMTransform = transform.FindChild(playBGMObject.name);

		// Only the PlayBGM child is checked. Both children are created together, so its presence
		// stands for both.
		if(playBGMTransform == null){
			GameObject instanceObject;

			instanceObject = Instantiate(playBGMObject,transform.position,Quaternion.identity) as GameObject;
			// Parenting each child under this object keeps it across scenes with its parent and
			// lets FindChild locate it.
			instanceObject.transform.parent = transform;
			// Naming each instance after its prefab lets the FindChild calls below match, since
			// Instantiate would otherwise add "(Clone)".
			instanceObject.name = playBGMObject.name;

			instanceObject = Instantiate(playSEObject,transform.position,Quaternion.identity) as GameObject;
			instanceObject.transform.parent = transform;
			instanceObject.name = playSEObject.name;
		}

		// This runs whether or not the children were just created, so both cached scripts are set
		// once Awake finishes.
		seScript = transform.FindChild(playSEObject.name).GetComponent<SEManager>();
		bgmScript = transform.FindChild(playBGMObject.name).GetComponent<BGMManager>();
	}

/*-----------------------ここからSE再生-----------------------------------*/
//プレイヤーを動かすSE
	public void ForcePlayerSE() {
		seScript.OneShotSE(seScript.forcePlayerSE,seVolume,0.5f);
	}

//プレイヤーが死ぬときのSE
	public void DeadPlayerSE() {
		seScript.OneShotSE(seScript.deadPlayerSE,seVolume,0.75f);
	}

//ゴールに入るSE
	public void GoalPlayerSE() {
		seScript.OneShotSE(seScript.goalPlayerSE,seVolume,1f);
	}

//ステージが始まるSE
	public void StageStartSE() {
		seScript.OneShotSE(seScript.stageStartSE,seVolume,0.75f);
	}

//コインに触れた時のSE
	public void CoinSE() {
		seScript.OneShotSE(seScript.coinSE,seVolume,0.75f);

	}

//コインに触れた時のSE(補正が低い)
	public void CoinSE2() {
		seScript.OneShotSE(seScript.coinSE,seVolume,0.4f);
	}

//ゲームオーバーのSE
	public void GameOverSE() {
		seScript.OneShotSE(seScript.gameOverSE,seVolume,1f);
	}

//矢印切り替え時のSE
	public void SwitchSE() {
		seScript.OneShotSE(seScript.switchSE,seVolume,0.5f);
	}

//タイトルの>のボタンのSE
	public void Button1SE() {
		seScript.OneShotSE(seScript.button1SE,seVolume,0.75f);
	}

//タイトルの<のボタンのSE
	public void Button2SE() {
		seScript.OneShotSE(seScript.button2SE,seVolume,0.75f);
	}

//矢印設置時のSE
	public void InstallationSE() {
		seScript.OneShotSE(seScript.installationSE,seVolume,0.5f);
	}

//モードをクリアしたときのSE
	public void ModeClearSE() {
		seScript.OneShotSE(seScript.modeClearSE,seVolume,1f);
	}

//矢印がもろくなる時のSE
	public void ArrowBubbleSE() {
		seScript.OneShotSE(seScript.arrowBubbleSE,seVolume,1f);
	}

//矢印が消える時のSE
	public void VanishSE() {
		seScript.OneShotSE(seScript.vanishSE,seVolume,1f);
	}

//矢印が現れる時のSE
	public void AppearSE() {
		seScript.OneShotSE(seScript.appearSE,seVolume,1f);
	}

//矢印が壊れる時のSE
	public void CrushSE() {
		seScript.OneShotSE(seScript.crushSE,seVolume,0.5f);
	}

//ピアノ線セット時SE
	public void GunSetSE() {
		// At the default volume of 50, multiplier 30 gives a one-shot scale of 15 (0.5 × 30).
		seScript.OneShotSE(seScript.gunSetSE,seVolume,30f);
	}

//ピアノ線発射時SE
	public void GunShotSE() {
		seScript.OneShotSE(seScript.gunShotSE,seVolume,20f);
	}

//ガラスが破壊される時のSE
	public void GlassBreak() {
		seScript.OneShotSE(seScript.glassBreakSE,seVolume,1f);
	}

//大きめの拍手
	public void Clapping1() {
		seScript.OneShotSE(seScript.bigClappingHandsSE,seVolume,2f);
	}

//小さめの拍手
	public void Clapping2() {
		seScript.OneShotSE(seScript.someClappingHandsSE,seVolume,0.75f);
	}

//予告ブロック消失SE
	public void Trailing() {
		seScript.OneShotSE(seScript.trailingBoxSE,seVolume,0.5f);
	}

//旗の音
	public void Flag1() {
		seScript.OneShotSE(seScript.flag1,seVolume,1f);
	}

/*-----------------------ここからBGM再生-----------------------------------*/
//再生中のBGM中止
	public void StopBGM() {
		// Stops the AudioSource on the BGM child directly.
		bgmScript.GetComponent<AudioSource>().Stop();
	}

//タイトルのBGM
	public void TitleBGM() {
		bgmScript.PlayBGM(bgmScript.titleBGM,0.5f);
	}

//ゲーム中のBGM
	public void GamingBGM() {
		// The gameplay track starts two seconds after the current one is stopped.
		StartCoroutine(TimeLagBGM(2f,bgmScript.gamingBGM,0.5f));
	}

//BGM再生　ストップしてから時間の再生開始
	IEnumerator TimeLagBGM(float stopTime,AudioClip clip,float correction) {
		// Stops first, then after stopTime seconds plays clip with the given multiplier. Each call
		// runs its own coroutine with its own delay.
		bgmScript.StopBGM();
		yield return new WaitForSeconds(stopTime);
		bgmScript.PlayBGM(clip,correction);
	}
}
