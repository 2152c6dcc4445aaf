/*
 * Keeps a block invisible until the player collides with it, then shows it at full alpha and plays
 * a sound if the SoundManager has been found. The block hides again whenever the player is dead.
 * Colour lives in saveColor and is written to the renderer every physics step, so changes made by
 * Appear or ReVanish take effect on the next FixedUpdate.
 */
using UnityEngine;

public class Appear_S17 : MonoBehaviour {

	const int INVISIBLE = 0;
	const float VISIBLE = 1f;

	// Appear関数が呼び出されたかの確認用
	bool appear;
	// 確認用
	bool checkSound;

	GameManager gmScript;
	SoundManager smScript;

	// 色の格納
	Color saveColor;

	void Start () {
		checkSound = false;
		appear = false;

		gmScript = GameObject.Find ("Indispensables/Managers/GameManager").GetComponent<GameManager> ();

		// 色の取得.
		saveColor = GetComponent<SpriteRenderer> ().color;
		// Only alpha is overwritten, so the sprite keeps its own RGB while starting hidden.
		saveColor.a = INVISIBLE;

		// 初期化（色の設定）.
		SetColor ();
	}

	void FixedUpdate () {
		SetColor();
		ReVanish (gmScript.alivePlayer);
	}

	void LateUpdate () {
		GetSoundManagerScript ();
	}

	void OnCollisionEnter2D(Collision2D col) {
		Appear (col);
	}

	// 色を設定
	void SetColor () {
		GetComponent<SpriteRenderer> ().color = saveColor;
	}

	// playerが生存していない時に元に戻す.
	void ReVanish (bool alive) {
		if(!alive) {
			saveColor.a = INVISIBLE;
			appear = false;
		}
	}

	// SoundManagerスクリプトの取得.
	void GetSoundManagerScript () {
		// The search runs each LateUpdate until a SoundManager is found, then stops.
		if (!checkSound) {
			GameObject soundManagerObject = GameObject.Find( "SoundManager" );
			smScript = soundManagerObject == null ? null : soundManagerObject.GetComponent<SoundManager>();
			if(smScript != null) {
				checkSound = true;
			}
		}
	}

	// 条件を満たしたらブロックを出現させる.
	void Appear (Collision2D col) {
		// The appear flag makes the sound play once per life, however many collisions follow.
		if (col.gameObject.tag == "Player" && !appear) {
			saveColor.a = VISIBLE;
			appear = true;
			if(checkSound) {
				smScript.AppearSE();
			}
		}
	}
}
