/*
 * Fades this sprite out while the player is alive, and snaps it back to full opacity whenever the
 * GameManager reports the player dead.
 */
using UnityEngine;

public class AlivingInvisible : MonoBehaviour {
	
	float alpha;

	GameManager gmScript;
	
	SpriteRenderer sr;
	
	void Start () {
		alpha = 1;
		// GameManagerスクリプトの取得.
		gmScript = GameObject.Find ("Indispensables/Managers/GameManager").GetComponent<GameManager> ();
		
		// カラー情報を取得.
		sr = GetComponent<SpriteRenderer>();
	}
	
	void FixedUpdate () {

		if (!gmScript.alivePlayer) {
			alpha = 1;
		} else {
			// Each physics step removes 0.04 alpha, so starting from 1 the sprite is fully
			// transparent after 25 steps, and the clamp keeps it at 0.
			alpha -= 0.04f;
			alpha = Mathf.Clamp(alpha, 0, 1);
		}
		// 色の設定.
		sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, alpha);
	}
}
