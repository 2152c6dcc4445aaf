/*
 * Turns keyboard and mouse input into arrow placement and removal. W, D, S and A choose a
 * direction index from 0 to 3, which indexes both prefab arrays. Left click places an arrow at the
 * cursor and right click removes one near it. All input is ignored while GameManager reports game
 * over or banCreateArrow is set, and placing an arrow also needs a live player.
 */
using UnityEngine;

public class MouseManager : MonoBehaviour {
	public int		arrowNum;			//配置する矢印の種類
	private int		oldArrowNum;		//古い配置矢印の種類
	GameManager gmScript;				//ゲーム管理スクリプト
	SoundManager smScript;				//サウンド管理スクリプト
	public bool		banCreateArrow;		//矢印の使用禁止
	/// <summary>
	/// Both arrays are indexed by arrowNum as set in LoadArrows: 0 up, 1 right, 2 down, 3 left.
	/// </summary>
	GameObject[]	arrowObj	 = new GameObject[4];		//矢印オブジェクト
	GameObject[]	strongArrowObj = new GameObject[4];		//強化矢印オブジェクト

	void Awake() {
		LoadArrows();		//矢印の読み込み
	}

	void Start () {
		arrowNum = 0;		//向きは上から
		oldArrowNum = arrowNum;
		gmScript = GameObject.Find("Indispensables/Managers/GameManager").GetComponent<GameManager>();
		smScript = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	void Update () {
		UseClickKeyCheck(gmScript.gameOver);		//クリック（矢印の配置）キーの入力チェック
	}

//矢印の読み込み
	void LoadArrows (){
		arrowObj[0] = Resources.Load("Prefabs/UpArrow") as GameObject;
		arrowObj[1] = Resources.Load("Prefabs/RightArrow") as GameObject;
		arrowObj[2] = Resources.Load("Prefabs/DownArrow") as GameObject;
		arrowObj[3] = Resources.Load("Prefabs/LeftArrow") as GameObject;
		strongArrowObj[0] = Resources.Load("Prefabs/StrongUpArrow") as GameObject;
		strongArrowObj[1] = Resources.Load("Prefabs/StrongRightArrow") as GameObject;
		strongArrowObj[2] = Resources.Load("Prefabs/StrongDownArrow") as GameObject;
		strongArrowObj[3] = Resources.Load("Prefabs/StrongLeftArrow") as GameObject;
	}

//クリック（矢印の配置）キーの入力チェック
	void UseClickKeyCheck(bool disable) {
		if(!disable){
			if(!banCreateArrow){
				ChangeArrowNum();		//矢印の種類の変更
				CheckLeftClick();		//左クリック入力チェック
				CheckRightClick();		//右クリック入力チェック
			}
		}
	}

//矢印の種類の変更
	void ChangeArrowNum() {
		// The checks run in order, so if several keys go down in the same frame the last one (A)
		// wins.
		if(Input.GetKeyDown(KeyCode.W)) {
			arrowNum = 0;
		}
		if(Input.GetKeyDown(KeyCode.D)) {
			arrowNum = 1;
		}
		if(Input.GetKeyDown(KeyCode.S)) {
			arrowNum = 2;
		}
		if(Input.GetKeyDown(KeyCode.A)) {
			arrowNum = 3;
		}

		// The switch sound plays only when the choice actually changed, not on every key press.
		if(oldArrowNum != arrowNum){
			smScript.SwitchSE();
			oldArrowNum = arrowNum;
		}
	}

//左クリック入力チェック
	void CheckLeftClick() {
		// Unlike right click, placing an arrow requires a live player.
		if(Input.GetMouseButtonDown(0) && gmScript.alivePlayer) {
			//左クリック
			Vector3	placePos;

			//マウスの位置の取得
			placePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// ScreenToWorldPoint keeps the camera's z, so zeroing it puts both the overlap test
			// and the new arrow on the 2D plane.
			placePos.z = 0;

			//矢印の配置予定の場所の情報をポイントして取得
			Collider2D collide = Physics2D.OverlapPoint(placePos);

			//配置予定の場所が、何もないかプレイヤーだったら
			if(collide == null ||
				collide.gameObject.tag == "Player" ||
				collide.gameObject.tag == "Flag" ||
				collide.gameObject.name == "Coin") {

				//shiftキーも一緒にクリックされたら
				if(Input.GetKey(KeyCode.LeftShift)){
					//矢印インスタンスのマウス位置への生成
					GameObject instanceObject = Instantiate(arrowObj[arrowNum],placePos,Quaternion.identity) as GameObject;
					// Renaming the instance to the prefab name drops Unity's "(Clone)" suffix.
					instanceObject.name = arrowObj[arrowNum].name;
				}else{
					// Without LeftShift the strong variant is placed, while a Shift-click gives
					// the normal arrow.
					InstanceStrongArrow(arrowNum,placePos);
				}

				smScript.InstallationSE();		//生成時のSE
			}

			//配置する場所が矢印だったら
			if(collide != null && collide.gameObject.tag == "Arrow") {
				//矢印インスタンスのマウス位置への生成
				GameObject instanceObject = Instantiate(arrowObj[arrowNum],placePos,Quaternion.identity) as GameObject;
				instanceObject.name = arrowObj[arrowNum].name;
				// Clicking an existing arrow swaps it for a normal arrow of the current direction,
				// even if the old one was strong.
				Destroy(collide.gameObject);	//既にあった矢印を削除
				smScript.InstallationSE();		//生成時のSE
			}
		}
	}
//右クリック入力チェック
	void CheckRightClick() {
		if(Input.GetMouseButtonDown(1)) {
			// Samples a 3×3 grid around the cursor, with points 0.15 world units apart, row by row
			// from the top-left. For a cursor at (2,1) the first probe is (1.85,1.15) and case 4
			// is the cursor itself. The break stops at the first arrow hit, so one click removes
			// at most one arrow.
			for(int count=0;count<9;count++){
				float XCorrection = 0f;
				float YCorrection = 0f;
				float correction = 0.15f;
				//右クリック
				//処理を9回行うための補正値(マウス位置とその周囲8方向)
				switch(count){
					case 0: XCorrection = -correction;
							YCorrection =  correction;
							break;
					case 1: YCorrection =  correction;
							break;
					case 2: XCorrection = correction;
							YCorrection = correction;
							break;
					case 3: XCorrection = -correction;
							break;
					case 4:	//自分の真上
							break;
					case 5: XCorrection = correction;
							break;
					case 6: XCorrection = -correction;
							YCorrection = -correction;
							break;
					case 7: YCorrection = -correction;
							break;
					case 8: XCorrection = correction;
							YCorrection = -correction;
							break;
				}

				Vector3		placePos;

				//マウスの位置の取得
				placePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				placePos.x += XCorrection;
				placePos.y += YCorrection;
				placePos.z = 0;

				Collider2D collide = Physics2D.OverlapPoint(placePos);

				//矢印だったら消す
				if(collide != null && collide.gameObject.tag == "Arrow") {
					Destroy(collide.gameObject);
					break;
				}
			}
		}
	}

//強化矢印の生成
	void InstanceStrongArrow(int arrowNum,Vector3 placePos) {
		GameObject instanceObject = Instantiate(strongArrowObj[arrowNum],placePos,Quaternion.identity) as GameObject;
		instanceObject.name = strongArrowObj[arrowNum].name;
	}
}
