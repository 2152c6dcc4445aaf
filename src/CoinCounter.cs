/*
 * Adds up the coins saved for every stage, stores the total in PlayerPrefs under NumberOfCoins for
 * the shop scripts to read, and shows it in a UI Text placed beside the Interiors/Coin object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinCounter : MonoBehaviour {

	//セーブ用のキー
	private const string saveKey = "NumberOfCoins";
	
	private int coinCount;					//手に入れているコインの量を保持する
	private int existStageNum;				//存在するステージ数
	
	//取得に使うオブジェクト
	private GameObject coinObject;			//コインオブジェクト
	
	//データマネージャー参照用
	private SaveDataManager sdmScript;
	
	private Text myText;					//Textをコントロールする
	
	void Start () {
		coinCount = 0;						//初期化
		existStageNum = 99;					//初期化（０〜９８ステージ）
		
		coinObject = GameObject.Find ("Interiors/Coin");																						//操作するオブジェクトを特定する
		
		sdmScript = GameObject.Find ("Indispensables/Managers/SaveDataManager").GetComponent <SaveDataManager> ();								//データマネージャーから情報をもらう
		
		myText = GetComponent <Text> ();																										//表示しプライトのテキストコンポーネントを保管しておく
		
		CountCoin ();																															//コインカウント
		SaveCoins ();																															//セーブする
		myText.text = coinCount.ToString ();																									//テキストに合算したコイン枚数を格納
		
		// Converts the coin's world position to screen pixels, then shifts right by a thirtieth of
		// the screen width with integer division, so a screen 960 pixels wide gives 32.
		Vector3 pos = Camera.main.WorldToScreenPoint (coinObject.transform.position);															//追従するオブジェクトの位置と表示するオブジェクトの位置を合わせる
		pos.x += Screen.width / 30;
		transform.position = pos;
	}
	
	void FixedUpdate () {
	}
	
	//それぞれのステージでゲットしたコインを合算する
	void CountCoin () {
		// existStageNum is 99, so the keys StageCoin0 to StageCoin98 are read through
		// LoadSaveData.
		for (int i = 0; i < existStageNum; i ++) {
			coinCount += sdmScript.LoadSaveData ("StageCoin" + i.ToString () , 0);
		}
	}
	
	//コインを保存しておく
	void SaveCoins () {
		// Written straight to PlayerPrefs rather than through SaveDataManager; EffectBuy and
		// UseAndCurrentCoin read this key as the number of coins owned.
		PlayerPrefs.SetInt (saveKey , coinCount);
	}
}
