/*
 * Keeps the stage number and remaining lives in static fields so they survive scene loads, plus
 * per-scene flags that other managers poll. Awake makes sure a SoundManager exists and sets a
 * one-second countdown. Start clears the flags, places the instruction line and starts the
 * countdown that raises stageStart. NextStage raises stageClear and, two seconds later, advances
 * the static stage number and loads the matching "Stage" scene.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	private const float DISPLACE_INSEFFECTLINE = -12f;      //操作説明線生成位置

	private static  int		currentStageNum;				//現在のステージ番号
	/// <summary>
	/// This is set once per run and Start does not reset it, so lives carry from stage to stage
	/// until SubstitutionLife assigns a new count.
	/// </summary>
	private static  int		remainingLife = 5;				//残機数

	public		float	countdownStartSecond;				//ステージ開始までの秒数
	public bool		alivePlayer;	//プレイヤーの生死
	public bool		gameOver;		//ゲームオーバー
	public bool		stageStart;		//ステージが始まったかどうか
	public bool		stageClear;		//ステージをクリアしたかどうか
	GameObject soundObject;									//サウンドオブジェクト
	GameObject insEffectLine;								//操作説明線

	void Awake() {
		CheckSoundManager();		//サウンドマネージャーの生成
		countdownStartSecond = 1;	//Stageスタートまでの時間
	}

//シーンをまたがないものの初期化処理
	void Start () {
		alivePlayer = false;		//プレイヤーは死亡状態か
		gameOver	= false;		//ゲームオーバーフラグ
		stageStart	= false;		//ステージのスタートフラグ
		stageClear	= false;		//ステージをクリアしたか
		InsEffectLineObject();		//操作説明線の生成
		StartCoroutine("GameStart",countdownStartSecond);	//ゲームスタートのコルーチン
	}

	void FixedUpdate() {
		// At zero lives or fewer this raises gameOver on every tick, and GameOverManager polls
		// that flag.
		if(remainingLife <= 0){	//HPがなくなったらゲームオーバー
			gameOver = true;
		}
		// Pressing 8 while 9 is already held returns to the Title scene.
		if(Input.GetKeyDown(KeyCode.Alpha8) && Input.GetKey(KeyCode.Alpha9)){
			Application.LoadLevel("Title");
		}
	}

//操作説明線の生成
	void InsEffectLineObject(){
		//操作説明線のオブジェクトを読み込む
		insEffectLine = Resources.Load("Prefabs/InsEffectLine") as GameObject;

		//操作説明線をプレイヤーの近く(初期位置から見て)で生成
		GameObject instanceObject = Instantiate(insEffectLine, Vector2.zero, Quaternion.identity) as GameObject;

		//生成した操作説明線の親オブジェクトを設定
		instanceObject.transform.parent = GameObject.FindGameObjectWithTag("MainCamera").gameObject.transform;

		//操作説明線を画面から出ているように移動
		instanceObject.transform.Translate(DISPLACE_INSEFFECTLINE,0f,0f);
	}

//ステージ番号を進める
	public void IncrementStageNum() {
		currentStageNum ++;
	}

//ステージ番号を指定
	public void SubstitutionStageNum(int newStageNum) {
		currentStageNum = newStageNum;
	}

//現在のステージ番号を取得
	public int GetStageNum() {
		return currentStageNum;
	}

//残機を１つ減らす
	public void DecrimentLife() {
		remainingLife --;
	}

//残機の指定
	public void SubstitutionLife(int newLife) {
		remainingLife = newLife;
	}

//残機の取得
	public int GetLife() {
		return remainingLife;
	}

//配置した矢印をすべて削除
	public void DeleteArrow() {
		GameObject[] arrows = GameObject.FindGameObjectsWithTag("Arrow");

		foreach(GameObject arrow in arrows){
			Destroy(arrow.gameObject);
		}
	}

//ステージ番号でシーンのロード
	public void LoadScene(int sceneNum) {
		// For example, sceneNum 3 loads the scene named "Stage3".
		string levelName = "Stage" + sceneNum.ToString();
		Application.LoadLevel(levelName);
	}

//次のステージへ行く
	public void NextStage() {
		stageClear = true;
		StartCoroutine("AdvanceStage");
	}

//生成時、サウンドマネージャーがなければ生成する
	void CheckSoundManager() {
		soundObject = GameObject.Find("SoundManager");

		// A new SoundManager is created only when none is found by name, so later scenes reuse the
		// one that persists.
		if(soundObject == null){
			soundObject = Resources.Load("Prefabs/SoundManager") as GameObject;
			GameObject instance = Instantiate(soundObject,transform.position,Quaternion.identity) as GameObject;
			// Naming the instance after the prefab drops Unity's "(Clone)" suffix, so the
			// GameObject.Find("SoundManager") lookups elsewhere still match.
			instance.name = soundObject.name;
		}
	}

//次のステージへ進める
	IEnumerator AdvanceStage() {
		// With currentStageNum 2, after two seconds it becomes 3 and "Stage3" loads.
		yield return new WaitForSeconds(2.0f);
		IncrementStageNum();
		LoadScene(GetStageNum());
	}

//ゲーム開始のカウントダウン
	IEnumerator GameStart(float time) {
		yield return new WaitForSeconds(time);
		stageStart = true;
	}
}
