/*
 * Slides the parent object from its start position toward start plus move, and back again. The
 * parameter t rises or falls by plusT each physics step within 0 to 1, and the parent sits at
 * parentFirstPos + move * t. A player entering the trigger starts the extension, and a player
 * death switches it back to retracting.
 */
using UnityEngine;

public class GrowSpike_S17 : MonoBehaviour {
	
	const float MAX_T = 1;
	
	// 移動量・位置を確定するための数値.
	float t;
	// tに足す数値.
	public float plusT;
	// 移動量の格納
	public Vector2 move;
	
	bool invoking;
	
	// 親のオブジェクト.
	GameObject parentObject;
	
	GameManager gmScript;
	
	// 親オブジェクトの最初の座標.
	Vector2 parentFirstPos;
	
	//---------------------------------------
	
	void Start() {
		
		t = 0;
		
		invoking = false;
		
		// 親オブジェクトの取得.
		parentObject = transform.parent.gameObject;
		
		gmScript = GameObject.Find ("Indispensables/Managers/GameManager").GetComponent<GameManager> ();
		
		parentFirstPos = parentObject.transform.position;
	}
	
	void FixedUpdate () {
		PlusT ();
		MinusT ();
		
		NonInvoking (gmScript.alivePlayer);
		
		// The parent is set from t every step, so at t=0.5 with move (0, 2) it sits 1 unit above
		// its start.
		parentObject.transform.position = new Vector2 (parentFirstPos.x + move.x * t, parentFirstPos.y + move.y * t);
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		Invoking (col);
	}
	
	//-----------------------------------------
	
	// tを足してく.
	void PlusT () {
		if (invoking) {
			// With plusT 0.3, t runs 0.3, 0.6, 0.9 and is then capped at 1 instead of 1.2, after
			// which this check stops further additions.
			if (t != MAX_T) {
				t += plusT;
				if (t > MAX_T) {
					t = MAX_T;
				}
			}
		}
	}
	
	// tを引いてく.
	void MinusT () {
		if (!invoking) {
			if (t != 0) {
				t -= plusT;
				if (t < 0) {
					t = 0;
				}
			}
		}
	}
	
	// playerが生存していなかったら次の作動準備をする.
	void NonInvoking (bool alive) {
		if (!alive) {
			invoking = false;
		}
	}
	
	// 作動させる
	void Invoking (Collider2D col) {
		if (col.gameObject.tag == "Player") {
			invoking = true;
		}
	}
}
