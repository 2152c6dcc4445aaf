/*
 * Spins an arrow by rolSpeed degrees per physics step. When the player collides with it, the arrow
 * hides and disables its collider, calls the player's ArrowSpecialUnion, and pushes the player
 * with force along the arrow's current angle. It reappears once the GameManager reports the player
 * dead.
 */
using UnityEngine;

public class RolArrow : MonoBehaviour {

	public float force;
	public float initialAngle;
	public float rolSpeed;

	float angle;

	GameManager gmScript;

	// Use this for initialization.
	/********************************************/
	void Start () {
		angle = initialAngle;

		// 矢印の角度変更.
		transform.rotation = Quaternion.Euler (0, 0, angle);

		gmScript = GameObject.Find ("Indispensables/Managers/GameManager").GetComponent<GameManager> ();
	}

	/********************************************/
	void FixedUpdate () {
		// 回転.
		Rolling();

		// 復活処理.
		RevivalArrow();
	}

	// When this object collide with other object.
	/********************************************/
	void OnCollisionEnter2D(Collision2D col){
		// 矢印に当たった.
		AddForcePlayer (col);
	}

	/********************************************/
	// 自分自身の回転メソッド
	void Rolling() {
		// 角度の更新.
		angle += rolSpeed;
		
		// Wraps the angle once it passes 360; for example, 365 becomes 5.
		if (angle >= 360) {
			angle %= 360;
		}
		
		// 角度を反映させる.
		transform.rotation = Quaternion.Euler (0, 0, angle);
	}

	// 角度に合わせて力を加えるメソッド
	void AddForcePlayer (Collision2D col) {
		// タグがPlayerの場合力を加える.
		if (col.gameObject.tag == "Player") {
			GetComponent<SpriteRenderer>().enabled = false;
			GetComponent<BoxCollider2D>().enabled = false;

			col.gameObject.GetComponent<PlayerCollision>().ArrowSpecialUnion(col);
			
			// 度数法から弧度法への変換.
			float rad = angle * Mathf.PI / 180;
			
			// X軸Y軸の力.
			float forceX = Mathf.Cos (rad) * force;
			// For an angle of 90 and force 500, forceX is about 0 and forceY is 500, a straight
			// upward push.
			float forceY = Mathf.Sin (rad) * force;
			
			// The two calls together apply the single force vector (forceX, forceY).
			col.gameObject.rigidbody2D.AddForce(Vector2.up * forceY);
			col.gameObject.rigidbody2D.AddForce(Vector2.right * forceX);
		}
	}

	// 矢印を復活させる.
	void RevivalArrow () {
		// Checking the renderer means the arrow is restored only if it was actually hidden.
		if (!gmScript.alivePlayer && !GetComponent<SpriteRenderer>().enabled) {
			GetComponent<SpriteRenderer>().enabled = true;
			GetComponent<BoxCollider2D>().enabled = true;
		}
	}
}
