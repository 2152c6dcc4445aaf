/*
 * Acts as a mode button on the title screen, checking every frame with a point overlap at the
 * mouse whether its own collider is under the cursor. Hovering scales it to 1.2. A left click
 * hands a start stage and a life count to GameManager, switches TitleManager to state 99, starts
 * the chosen BGM, plays a click and calls NextStage. The manager references are found in Start,
 * before Update uses them.
 */
using UnityEngine;

public class ModeButton : MonoBehaviour {

	public int passLife;						//渡すライフ
	public int passStageNum;					//渡すステージ番号
	public int bgmNum;							//鳴らすBGMの番号
	
	private TitleManager tmScript;				//ステート変更用
	private GameManager gmScript;				//ゲーム情報受け渡し用
	private SoundManager smScript;				//サウンド用
	
	void Start () {
		Initialize ();													//初期化
	}
	void Update () {
		OverlapMouse ();												//マウスのカーソルが乗っているか調べる
		LeftClickCheck ();												//押されたか
	}
	
	void Initialize () {
		tmScript = GameObject.Find ("Indispensables/Managers/TitleManager").GetComponent <TitleManager> ();
		gmScript = GameObject.Find ("Indispensables/Managers/GameManager").GetComponent <GameManager> ();
		smScript = GameObject.Find ("SoundManager").GetComponent <SoundManager> ();
	}
	
	//マウスが上にあったら
	void OverlapMouse () {
		// If OverlapPoint returns another object's collider at this point, the button is treated
		// as not hovered.
		Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);		//マウスの位置を参照して、そこにコライダーがあったら
		Collider2D hitCol = Physics2D.OverlapPoint (mousePos);
		if (hitCol != null && hitCol.gameObject == gameObject) {		//自分の場合処理
			transform.localScale = new Vector3 (1.2f , 1.2f , 1.2f);	//拡大する
		}
		else {
			transform.localScale = new Vector3 (1.0f , 1.0f , 1.0f);	//普通
		}
	}
	
	//マウスが押されたなら
	void LeftClickCheck () {
		if (Input.GetMouseButtonDown (0)) {								//左クリックされたら
			Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);		//マウスの位置を参照して、そこにコライダーがあったら
			Collider2D hitCol = Physics2D.OverlapPoint (mousePos);
			if (hitCol != null && hitCol.gameObject == gameObject) {		//自分の場合処理
				PassedData ();												//データを渡す
			}
		}
	}
	
	//ゲームマネージャーにデータを渡してゲーム開始
	void PassedData () {
		// Passes one less than passStageNum, so 3 becomes 2, before NextStage is called at the
		// end.
		gmScript.SubstitutionStageNum (passStageNum - 1);				//開始ステージ
		gmScript.SubstitutionLife (passLife);							//ライフ
		// State 99 makes TitleManager spawn its fade-out prefab the first time that state is
		// handled.
		tmScript.titleState = 99;										//ステージセレクトへ
		MusicGamingBGM (bgmNum);										//BGMを鳴らす
		smScript.Button2SE ();											//クリック音
		gmScript.NextStage ();											//次のステージへ
	}
	
	//番号に応じたBGMを鳴らす
	void MusicGamingBGM (int num) {
		// Only 0 starts a track; any other bgmNum plays no BGM here.
		switch (num) {
		case 0 :
			smScript.GamingBGM ();
			break;
		}
	}
}
