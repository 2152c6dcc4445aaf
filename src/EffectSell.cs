/*
 * Runs the sell button that lowers one effect's level and refunds its cost. It works as a child of
 * an EffectBuy and copies that object's needCoins and effectNum at Start. It shares the
 * PlayerPrefs keys PlayerEffectData plus effectNum and NumberOfUse with EffectBuy, and reads them
 * again each fixed step so a purchase made by the parent enables this button. The button can be
 * pressed only while the saved level is above zero, and it plays a coin sound once the
 * SoundManager has been found in LateUpdate.
 */
using UnityEngine;

public class EffectSell : MonoBehaviour {

	private const int ARROW_SPRITE = 2;			//矢印スプライト数
	
	//スプライトロード時に使用するキー名
	private const string USE_KEY = "NumberOfUse";
	private const string EFFECT_KEY = "PlayerEffectData";
	
	public Sprite[] arrowColor = new Sprite[ARROW_SPRITE];
	
	private int needCoins;	//購入に必要なコインの量
	private int effectNum;	//スキルの番号
	
	private int useCoin;	//使っているコイン
	private int effectLevel;//スキルのレベル
	
	private bool pushable;	//プッシュ可能か
	
	//サウンドマネージャー関連
	private bool checkSound;//参照を持っているか
	private SoundManager smScript;
	
	private EffectBuy ebScript;					//親スクリプト参照し所持している値を使用する
	
	//表示に使うスプライトとその色
	private Color invColor;					//反転色
	private Color visibleColor;				//表示色
	
	private SpriteRenderer mySprite;		//矢印スプライトレンダラ
	
	//スキルコスト操作関連
	void Start () {
		
		checkSound = false;

		// The parent object must carry EffectBuy; EffectBuy's Start never writes needCoins or
		// effectNum, so the copy below does not depend on which Start runs first.
		ebScript = transform.parent.GetComponent <EffectBuy> ();							//親のスクリプトを参照する
		mySprite = GetComponent <SpriteRenderer> ();										//自分のスプライトレンダラを取ってくる
		invColor = new Color (1.0f , 1.0f , 1.0f , 0.5f);									//反転色で初期化
		visibleColor = new Color (1.0f , 1.0f , 1.0f , 1.0f);								//表示色で初期化

		needCoins = ebScript.needCoins;														//親スクリプトにもたせた値を参照して割り当てる
		effectNum = ebScript.effectNum;
		effectLevel = PlayerPrefs.GetInt (EFFECT_KEY + effectNum.ToString () , 0);			//スキルレベルを参照

		pushable = false;																	//初期はプッシュ不可	
	}
	void FixedUpdate () {
		CheckSell ();																		//スキルレベルに応じて色を変える
	}
	void LateUpdate () {
		GetSoundManagerScript ();															//サウンドマネージャーからスクリプトを取ってくる
	}
	
	//クリック時の処理
	void OnMouseDown () {
		if (pushable) {
			CheckSellCoin ();
		}
	}
	
	//カーソルが上に乗っているか
	void OnMouseOver () {
		MouseEnter ();
	}
	
	//カーソルが上から離れたか
	void OnMouseExit () {
		MouseExit ();
	}
	
	//レベルダウンしたときの処理
	void CheckSellCoin () {

		// Example: level 2 with 30 spent and a cost of 10 becomes level 1 with 20 spent, which
		// frees 10 coins for EffectBuy's check.
		effectLevel = PlayerPrefs.GetInt (EFFECT_KEY + effectNum.ToString () , 0);			//レベル値を参照する
		effectLevel --;																		//レベル値を減算する
		PlayerPrefs.SetInt (EFFECT_KEY + effectNum.ToString () , effectLevel);				//保存する

		useCoin = PlayerPrefs.GetInt (USE_KEY , 0);											//現在使用しているコイン値を参照する
		useCoin -= needCoins;																//減算する
		PlayerPrefs.SetInt (USE_KEY , useCoin);												//コイン値を保存する
		
		// Stays false until the next fixed step reads the level again.
		pushable = false;																	//一旦プッシュ不可
		
		SellSE ();																			//効果音を再生する
	}
	
	//効果音を鳴らす
	void SellSE () {
		if (checkSound) {							//参照を持っていたら
			smScript.CoinSE2();						//コイン処理をする
		}
	}
	
	//レベル値が0より大きいか
	void CheckSell () {
		
		effectLevel = PlayerPrefs.GetInt (EFFECT_KEY + effectNum.ToString () , 0);
		
		// Keeps the level from going below zero through this button, since a click only sells when
		// pushable.
		if (effectLevel > 0) {															//レベルが0より大きいか
			pushable = true;															//OKなので
			mySprite.color = visibleColor;												//表示色で表示
		}
		else {																			//レベルが0なら
			pushable = false;															//NGなので
			mySprite.color = invColor;													//反転色で表示
		}
	}

	
	//サウンドスクリプトを取ってくる
	void GetSoundManagerScript () {
		if (checkSound) {
			return;																			//持ってるなら取ってくる必要はない
		}
		smScript = GameObject.Find ("SoundManager").GetComponent <SoundManager> ();			//サウンドマネージャーを探して、スクリプトを代入
		
		if (smScript != null) {																//見つかったら
			checkSound = true;																//もった判定に
		}
	}
	
	//マウスカーソルが上にのったら
	private void MouseEnter () {
		if (pushable) {
			mySprite.sprite = arrowColor[1];												//自分のスプライトを表示色に
		}
		else {
			mySprite.sprite = arrowColor[0];												//ないなら反転色に
		}
	}
	
	//マウスカーソルが外に出たら
	private void MouseExit () {
		if (pushable) {
			mySprite.sprite = arrowColor[0];												//ボタンが反応するときのみ
		}
	}
}
