/*
 * Makes a glass block that breaks when an object tagged Player collides with it. The collision
 * hides the block, plays a break sound, spawns the spreadGlass prefab and zeroes the player's
 * vertical speed. Each fixed step shows or hides the block from glassActive, and once no
 * Player-tagged object can be found the glass comes back. The SoundManager is looked up in
 * LateUpdate until it is found, and GameManager's stageClear keeps a broken block from being shown
 * again.
 */
using UnityEngine;

public class BreakBlock : MonoBehaviour {

	public GameObject spreadGlass;
	
	private bool checkSound;							//サウンドマネージャーに接続したか
	private bool glassActive;							//ガラスが有効か
	
	private SoundManager smScript;						//サウンダー
	private GameManager gmScript;						//ステージクリアしたから
	
	void Start () {
		checkSound = false;								//未接続で
		glassActive = true;								//ガラスは有効
		
		gmScript = GameObject.Find ("Indispensables/Managers/GameManager").GetComponent <GameManager> ();		//ゲームマネージャーからの情報がほしい
	}
	
	/// <summary>
	/// The display check runs before the player check, so a block restored by CheckPlayer becomes
	/// visible on the following fixed step.
	/// </summary>
	void FixedUpdate () {
		DecideDisplay ();								//ガラスが出るか見る
		CheckPlayer ();									//プレイヤーいるか
	}
	
	void OnCollisionEnter2D (Collision2D col) {
		CollisionPlayer (col);							//判定
	}
	
	void LateUpdate () {
		GetSoundManagerScript ();						//サウンドマネージャーお取り寄せ
	}
	
	//ガラスを表示するかどうかを調べる関数
	void DecideDisplay () {
		// When the stage is clear and the glass is still active, neither branch runs, so the
		// collider and sprite keep their last state.
		if (!glassActive) {										//以下の条件でガラスを消す
			GetComponent <BoxCollider2D> ().enabled = false;	
			GetComponent <SpriteRenderer> ().enabled = false;	
		}
		else if (!gmScript.stageClear) {							//以下の条件でガラスを見せる
			GetComponent <BoxCollider2D> ().enabled = true;
			GetComponent <SpriteRenderer> ().enabled = true;
		}
	}
	
	//死亡したらガラスを生成させるために、今のオブジェクトの存在確認
	void CheckPlayer () {
		if (!glassActive) {												//ガラスが触れられたなら
			GameObject playerObject = GameObject.FindGameObjectWithTag ("Player");	//プレイヤー探して
			if (playerObject == null) {									//見つからなかったら
				glassActive = true;										//ガラスを戻す
			}
		}
	}
	
	//当たった判定
	void CollisionPlayer (Collision2D col) {
		if (col.gameObject.tag == "Player") {					//触れたオブジェクトがプレイヤーなら
			glassActive = false;								//もう触れられない
			smScript.GlassBreak ();								//サウンドさせて
			Instantiate (spreadGlass , transform.position , Quaternion.identity);	//ガラス生成
			// Keeps the horizontal speed and sets the vertical speed to zero, so a velocity of (3,
			// -7) becomes (3, 0).
			col.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2 (col.gameObject.GetComponent<Rigidbody2D>().velocity.x , 0);	//縦方向の速度を消す
		}
	}
	
	//サウンドマネージャーの参照を持ってくる
	void GetSoundManagerScript () {
		// Runs every LateUpdate until a SoundManager has been found once, after which checkSound
		// skips the search.
		if (checkSound) {
			return;															//持ってるなら取ってくる必要はない
		}
		smScript = GameObject.Find ("SoundManager").GetComponent <SoundManager> ();		//サウンドマネージャーを探して、スクリプトを代入
		
		if (smScript != null) {												//見つかったら
			checkSound = true;												//もった判定に
		}
	}
}
