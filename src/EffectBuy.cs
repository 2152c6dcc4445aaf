/*
 * Runs a shop button that raises the level of one player effect by spending coins, and shows that
 * level as two digit sprites on its children. Owned coins come from NumberOfCoins once at Start.
 * The spent total NumberOfUse and the level key PlayerEffectData plus effectNum are read again
 * from PlayerPrefs, because EffectSell and other buttons change them. Each fixed step decides
 * whether the button can be pressed and dims it if not. A click while pressable saves the new
 * level and spent total and plays a coin sound once the SoundManager has been found.
 */
using UnityEngine;

public class EffectBuy : MonoBehaviour {

	private const int ANIMATOR_DIVISION = 10;	//表示アニメーション数
	private const int NUMBER_SPRITE = 10;		//数値スプライト数
	private const int ARROW_SPRITE = 2;			//矢印スプライト数
	
	//スプライトロード時に使用するキー名
	private const string LOAD_COIN_KEY = "NumberOfCoins";
	private const string USE_KEY = "NumberOfUse";
	private const string EFFECT_KEY = "PlayerEffectData";
	
	/// <summary>
	/// Indexed by a single digit from 0 to 9 for both the units and tens renderers.
	/// </summary>
	public Sprite[] numberSprite = new Sprite[NUMBER_SPRITE];	//10の位と1の位
	public Sprite[] arrowColor = new Sprite[ARROW_SPRITE];		//アイキャッチ
	
	public int needCoins;	//購入に必要なコインの量
	public int effectNum;	//スキルの番号
	
	private int currentCoin;//現在保有に使っているコイン
	private int useCoin;	//使っているコイン
	private int effectLevel;//スキルのレベル
	
	private bool pushable;	//プッシュ可能か
	
	//サウンドマネージャー関連
	private bool checkSound;//参照を持っているか
	private SoundManager smScript;
	
	//表示に使うスプライトとその色
	private SpriteRenderer unitsDigit;		//1の位置
	private SpriteRenderer tens;			//10の位置
	private Color invColor;					//反転色
	private Color visibleColor;				//表示色
	
	private SpriteRenderer mySprite;		//矢印スプライト
	
	//スキルコスト操作関係
	void Start () {
		
		checkSound = false;
		
		unitsDigit = transform.FindChild ("UnitsDigit").GetComponent <SpriteRenderer> ();	//1の位のスプライトレンダラを取ってくる
		tens = transform.FindChild ("Tens").GetComponent <SpriteRenderer> ();				//10の位のスプライトレンダラを取ってくる
		mySprite = GetComponent <SpriteRenderer> ();										//自分のスプライトレンダラを取ってくる
		// Read only here, so the owned total stays fixed while the scene is open.
		currentCoin = PlayerPrefs.GetInt (LOAD_COIN_KEY , 0);								//所持しているコインを取ってくる
		useCoin = PlayerPrefs.GetInt (USE_KEY , 0);											//使用中のコインを取ってくる
		invColor = new Color (1.0f , 1.0f , 1.0f , 0.5f);									//反転色で初期化
		visibleColor = new Color (1.0f , 1.0f , 1.0f , 1.0f);								//表示色で初期化
		
		pushable = false;																	//初期はプッシュ不可
	}
	void FixedUpdate () {
		CheckUseCoin ();																	//使用中のコインに問題がないかチェックして色を変える
		
		NumberAnimatorManager ();															//スキルレベルに応じて数値を変える
	}
	void LateUpdate () {
		GetSoundManagerScript ();															//サウンドマネージャーからスクリプトを取ってくる
	}
	
	//クリック時の処理
	void OnMouseDown () {
		// pushable is refreshed by CheckUseCoin every fixed step, so a click only buys when the
		// coins left cover needCoins.
		if (pushable) {
			
			CheckBuyCoin ();

		}
	}
	
	//カーソルが上に乗っているか
	void OnMouseOver () {
		// OnMouseOver fires every frame the cursor is over the collider, so the arrow sprite
		// follows pushable while hovering.
		MouseEnter ();
	}
	
	//カーソルが上から離れたか
	void OnMouseExit () {
		MouseExit ();
	}
	
	//レベルアップしたときの処理
	void CheckBuyCoin () {

		// The level and spent coins are both read again just before writing, so changes made by
		// other buttons are kept.
		effectLevel = PlayerPrefs.GetInt (EFFECT_KEY + effectNum.ToString () , 0);			//レベル値を参照する
		effectLevel ++;																		//レベル値を加算する
		PlayerPrefs.SetInt (EFFECT_KEY + effectNum.ToString () , effectLevel);				//レベル値を保存

		useCoin = PlayerPrefs.GetInt (USE_KEY , 0);											//現在使用しているコイン値を参照する
		useCoin += needCoins;																//加算する
		PlayerPrefs.SetInt (USE_KEY , useCoin);												//コイン値を保存する
		
		// Blocks a second purchase until the next fixed step works out pushable again from the new
		// spent total.
		pushable = false;																	//一旦プッシュ不可
		
		BuySE ();																			//効果音を再生
	}
	
	//効果音を鳴らす
	void BuySE () {
		if (checkSound) {							//参照を持っていたら
			smScript.CoinSE2();						//コイン処理をする
		}
	}
	
	//保有コインに今のスキルを上げるだけの残高があるか
	void CheckUseCoin () {
		
		useCoin = PlayerPrefs.GetInt (USE_KEY , 0);
		
		// Example: 30 owned, 20 spent and a cost of 10 gives 10 >= 10, so the button is enabled; a
		// cost of 15 would dim it to half alpha.
		if ((currentCoin - useCoin) >= needCoins) {						//残高があるか
			pushable = true;											//OKなので
			mySprite.color = visibleColor;								//表示色で表示
		}
		else {															//ないなら
			pushable = false;											//NGなので
			mySprite.color = invColor;									//反転色で表示
		}
	}
	
	//描画する数を取ってくる
	void NumberAnimatorManager () {
		int effectData = PlayerPrefs.GetInt (EFFECT_KEY + effectNum.ToString () , 0);		//記録しているレベルをロードする
		// Level 23 gives units 3 and tens 2; levels 0 to 9 show a 0 in the tens place.
		int unitsDigitNumber = effectData % ANIMATOR_DIVISION;								//記録値を１０で割った余りを出す(1の位)
		int tensDigitNumber = effectData / ANIMATOR_DIVISION;									//１０で割る(10の位)
		
		unitsDigit.sprite = numberSprite[unitsDigitNumber];									//それぞれの位に見合ったスプライトを指定する
		tens.sprite = numberSprite[tensDigitNumber];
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
		// When the button is not pushable, MouseEnter has already set arrowColor[0], so only the
		// pushable case needs resetting.
		if (pushable) {
			mySprite.sprite = arrowColor[0];												//ボタンが反応するときのみ
		}
	}
}
