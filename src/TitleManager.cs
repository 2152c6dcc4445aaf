/*
 * Runs the title screen as a state machine on titleState, which StartButton, PageChange and
 * ModeButton write directly. Each fixed step compares it with oldTitleState; on a change it hides
 * every page object and shows the one for the new state, while state 99 spawns a fade-out once
 * instead. Start sets up the references and starts the title BGM a frame later. In Update, holding
 * the 0 key for five seconds erases all PlayerPrefs data and reloads the Title scene.
 */
using UnityEngine;
using System.Collections;

public class TitleManager : MonoBehaviour {

	private const int TITLE_STATE_NUM = 3;								//素表示ステートの数
	
	public int titleState;												//今表示しているステート
	private int oldTitleState;											//一つ前のステート
	private float delPostponement;
	
	private bool onceInsFadeOut;
	
	private GameObject fadeOut;											//フェードアウト
	private GameObject indis;											//永続オブジェクト
	private GameObject page;											//カレントページ
	
	private SoundManager smScript;										//サウンド用

	/// <summary>
	/// Holds the State1 to State3 children of Indispensables, indexed by titleState 0 to 2.
	/// </summary>
	private GameObject[] titleStates = new GameObject[TITLE_STATE_NUM];	//ステート処理

	// Use this for initialization
	void Start () {
		Initialize ();													//初期化
		
		InitialSetting ();												//セッティング
	}

	void Update () {
		// The field is passed by ref so the countdown carries over from one frame to the next.
		DelAllData (ref delPostponement);
	}
	
	void FixedUpdate () {
		if (titleState != oldTitleState) {								//新しいステートがおとずれたら
			oldTitleState = titleState;									//更新
			StateManager (titleState);									//ステートを処理
		}
	}
	
	void Initialize () {
		titleState = 0;													//初期化
		// Starting at -1 makes the first fixed step see a change and show state 0.
		oldTitleState = -1;
		delPostponement = 5.0f;
		onceInsFadeOut = false;
		
		fadeOut = Resources.Load ("Prefabs/FadeOut") as GameObject;		//ロード
		indis = GameObject.Find ("Indispensables");						//永続オブジェクト
		page = GameObject.Find ("CurrentPage");
		
		titleStates[0] = indis.transform.Find ("Strings/State1").gameObject;			//スタート
		titleStates[1] = indis.transform.Find ("Strings/State2").gameObject;			//ページ変更とセーブで消す
		titleStates[2] = indis.transform.Find ("Strings/State3").gameObject;			//ページ変更とボタンとセーブで消す
		
		smScript = GameObject.Find ("SoundManager").GetComponent <SoundManager> ();		//bgm鳴らすために情報お取り寄せ
	}
	
	void InitialSetting () {
		StartCoroutine ("TimeLagTitleGBM");									//bgm鳴らす
	}
	
	void DelAllData (ref float time) {
		if (Input.GetKey (KeyCode.Alpha0)) {								//ゼロキーを押している間
			// Example: at 60 frames per second, about 300 frames of holding are needed to use up
			// 5.0.
			time -= Time.deltaTime;											//カウント
			if (time <= 0.0f) {												//カウントが0になったら
				// Wipes every PlayerPrefs key, including the coin total, the effect levels and
				// NumberOfUse, then removes the SoundManager object before Title is loaded again.
				PlayerPrefs.DeleteAll ();									//すべてのセーブデータを削る
				GameObject soundManagerObject = GameObject.Find ("SoundManager");
				Destroy (soundManagerObject.gameObject);
				Application.LoadLevel ("Title");
			}
		}
		else if (Input.GetKeyUp (KeyCode.Alpha0)) {							//押し終わったら
			// Letting go of the key before the count ends puts the full five seconds back.
			time = 5.0f;													//時間も初期化
		}
	}
	
	//タイトルにおける画面の処理
	void StateManager (int state) {
		// Everything is switched off first so only the new state's own objects end up active; in
		// state 99 all of them stay hidden.
		NonActiveAll ();
		switch (state) {
		case 0 :														//スタートページ
			titleStates [0].SetActive (true);							
	        break;
		case 1 :														//タイトルページ	
			titleStates [1].SetActive (true);
			page.SetActive (true);				
			break;
		case 2 : 														//設定ページ
			titleStates [2].SetActive (true);
			page.SetActive (true);
    		break;
		case 99 :														//ステージセレクト
			// onceInsFadeOut makes sure the fade-out prefab is spawned only once, even if state 99
			// is entered again.
			if (!onceInsFadeOut) {										//特定ボタンを押さないと来れないので
				onceInsFadeOut = true;									//インスタンス生成を一回だけにさせるために作成した
				Instantiate (fadeOut , transform.position , Quaternion.identity);	//フェードアウトさせる
			}
			break;
		}
	}

	//処理を全部切る
	void NonActiveAll () {
		titleStates [0].SetActive (false);
		titleStates [1].SetActive (false);
		titleStates [2].SetActive (false);
		page.SetActive (false);
	}
	
	//タイトルBGMをまつ
	IEnumerator TimeLagTitleGBM () {
		// Resumes on the next frame, so TitleBGM is called after the Start methods of objects
		// loaded with the scene have run.
		yield return null;
		smScript.TitleBGM ();					//鳴らす
	}
}
