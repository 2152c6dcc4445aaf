/*
 * While the player is alive and the stage is not cleared, moves this object horizontally to the
 * player's x whenever the player gets more than 0.3 units past it in the chosen direction. It
 * never moves the other way. When the player dies it returns to its start position, and after a
 * stage clear it stays where it is.
 */
using UnityEngine;

public class Tracking_S17 : MonoBehaviour {

	// 訂正数字
	const float DECISION_CORRECTION = 0.3f;

	// 右向きトラッキングする？
	public bool trackingRight;

	// プレイヤーのオブジェクトを格納する
	GameObject playerObject;

	GameManager gmScript;

	// 最初の座標
	Vector3 firstPos;

	void Start () {
		gmScript = GameObject.Find ("Indispensables/Managers/GameManager").GetComponent<GameManager> ();

		firstPos = transform.position;
	}

	void FixedUpdate () {
		if (gmScript.alivePlayer && !gmScript.stageClear) {
			// プレイヤーオブジェクトの取得.
			// （プレイヤーオブジェクトが格納されていなかったらする）.
			if (playerObject == null) {
				playerObject = GameObject.FindGameObjectWithTag ("Player");
			}
			
			TrackingPlayer ();
		} else if(!gmScript.alivePlayer) {
			// 最初の座標に戻す.
			transform.position = firstPos;
		}
	}

	// プレイヤーを追従するメソッド.
	void TrackingPlayer () {
		if (trackingRight) {
			// For example, tracking right from x=2, a player at 2.4 pulls this object to 2.4, but
			// a player at 2.2 does not.
			if (transform.position.x + DECISION_CORRECTION
			    < playerObject.transform.position.x) {
				// Assigning a Vector2 sets z to 0.
				transform.position = new Vector2 (
					playerObject.transform.position.x, transform.position.y);
			}
		} else {
			if (transform.position.x - DECISION_CORRECTION
			    > playerObject.transform.position.x) {
				transform.position = new Vector2 (
					playerObject.transform.position.x, transform.position.y);
			}
		}
	}
}
