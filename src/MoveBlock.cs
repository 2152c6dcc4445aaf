using UnityEngine;
using System.Collections;

public class MoveBlock : MonoBehaviour {
	public float spdX;
	public float spdY;
	public float changeTime;
	public float stopTime;
	public bool right;
	public bool up;
	
	void Start () {
		// The coroutine's first wait runs in the background, so SetVelocity gives the block its
		// starting motion right away.
		StartCoroutine (ChangeDirect (changeTime, stopTime));
		SetVelocity();
	}

	void SetVelocity () {
		if (right) {
			if (up) { 
				rigidbody2D.velocity = new Vector2 (spdX, spdY);
			} else {
				rigidbody2D.velocity = new Vector2 (spdX, -spdY);
			}
		} else {
			if (up) {
				rigidbody2D.velocity = new Vector2 (-spdX, spdY);
			} else {
				rigidbody2D.velocity = new Vector2 (-spdX, -spdY);
			}
		}
	}
	
	IEnumerator ChangeDirect (float cTime, float sTime) {
		while (true) {
			yield return new WaitForSeconds (cTime);
			// Both flags flip together, so right-up becomes left-down and the block retraces the
			// same diagonal.
			right = !right;
			up = !up;
			rigidbody2D.velocity = Vector2.zero;
			yield return new WaitForSeconds (sTime);
			SetVelocity();
		}
	}
}
