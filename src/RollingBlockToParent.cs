/*
 * Uses the same circular motion as RollingBlock but centres it on the parent's current position,
 * read every physics step, so the orbit follows a moving parent. Its own Start and FixedUpdate
 * replace the base ones, repeating the degree-to-radian conversion without storing a start
 * position.
 */
using UnityEngine;

public class RollingBlockToParent : RollingBlock {

	Vector2 parentPos;

	// Use this for initialization.
	/********************************************/
	void Start () {
		firstAngle = firstAngle * Mathf.PI / 180;
		increaseAngle = increaseAngle * Mathf.PI / 180; 
		angle = firstAngle;
	}
	
	/********************************************/
	void FixedUpdate () {
		// This is read before Rolling so the circle's centre matches where the parent is this
		// step.
		parentPos = transform.parent.transform.position;

		// 毎フレームごとに座標を移動させる.
		Rolling ();
	}

	// オーバーライドして移動をするメソッド
	/********************************************/
	protected override void Rolling () {
		// 次の位置の計算.
		float x = parentPos.x + Mathf.Cos (angle) * radius;
		float y = parentPos.y + Mathf.Sin (angle) * radius;
		
		// 次の位置座標に移動.
		transform.position = new Vector2 (x, y);
		
		// 指定された量、角度を足して移動（周回的な）させる.
		angle += increaseAngle;
		
		// 一周（2π）の範囲に収める.
		angle %= Mathf.PI * 2;
	}
}
