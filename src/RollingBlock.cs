/*
 * Moves this object around a circle of the given radius centred on its starting position,
 * advancing increaseAngle degrees per physics step from firstAngle. Both angles are converted to
 * radians once in Start, and RollingBlockToParent overrides the movement to orbit a parent
 * instead.
 */
using UnityEngine;

public class RollingBlock : MonoBehaviour {

	protected float angle;

	public float firstAngle;
	public float increaseAngle;
	public float radius;

	Vector2 firstPos;

	// Use this for initialization.
	/********************************************/
	void Start () {
		// The inspector values are overwritten in radians; for example, 90 becomes about 1.571.
		firstAngle = firstAngle * Mathf.PI / 180;
		increaseAngle = increaseAngle * Mathf.PI / 180; 
		angle = firstAngle;

		firstPos = transform.position;
	}
	
	/********************************************/
	void FixedUpdate () {
		// 毎フレームごとに座標を移動させる.
		Rolling ();
	}

	// 移動をするメソッド
	protected virtual void Rolling () {
		// 次の位置の計算.
		float x = firstPos.x + Mathf.Cos (angle) * radius;
		// With radius 2, angle 0 puts the block 2 units right of firstPos, and π/2 puts it 2 units
		// above.
		float y = firstPos.y + Mathf.Sin (angle) * radius;

		// 次の位置座標に移動.
		transform.position = new Vector2 (x, y);

		// 指定された量、角度を足して移動（周回的な）させる.
		angle += increaseAngle;

		// 一周（2π）の範囲に収める.
		angle %= Mathf.PI * 2;
	}
}
