/*
 * Keeps the velocity set at Start and teleports the object back to its start position every
 * resetTime seconds, so it repeats the same run.
 */
using UnityEngine;

public class RotationMoveBlock : MonoBehaviour {
	public float resetTime;
	public Vector2 speed;
	float rTime;
	Vector2 startPos;

	void Start () {
		startPos = transform.position;
		rTime = resetTime;
		rigidbody2D.velocity = speed;
	}
	
	void Update () {
		rTime -= Time.deltaTime;
		if (rTime <= 0.0f) {
			transform.position = startPos;
			rTime = resetTime;
		}
	}
}
