/*
 * Makes the object jump over and over. After a random wait of waitTime plus up to randomTime, it
 * launches upward at initialVelocity with gravityScale set to gravity. When it falls below its
 * start height, it is snapped back, stopped, has gravity removed, and begins a new wait. X is
 * pinned to the start value every step. With reversal set, the Z angle follows the direction of
 * travel.
 */
using UnityEngine;

public class VerticalMovement : MonoBehaviour {
	float firstRad;
	float firstPosY;
	float firstPosX;
	float time;
	public float initialVelocity;
	public float gravity;
	public float waitTime;
	public float randomTime;
	public bool reversal;
	
	void Start () {
		firstRad = transform.localEulerAngles.z;
		firstPosX = transform.position.x;
		firstPosY = transform.position.y;
		SetWaitTime();
		// The wait is zero only when waitTime and the random part are both zero, and then the
		// first jump starts at Start.
		if (time <= 0.0f) {
			Initialize();
		}
	}
	
	void FixedUpdate () {
		if (time <= 0.0f) {
			ReversalSprite(rigidbody2D.velocity.y);
			ResetPosY(transform.position.y);
		} else {
			time -= Time.fixedDeltaTime;
			if (time <= 0.0f) {
				Initialize();
			}
		}
		// This pins X to the start value even if collisions pushed the object sideways.
		transform.position = new Vector3 (firstPosX, transform.position.y);
	}

	void Initialize () {
		rigidbody2D.velocity = new Vector2(0, initialVelocity);
		rigidbody2D.gravityScale = gravity;
	}
	
	void ReversalSprite (float y) {
		if (reversal) {
			if (y >= 0) {
				transform.rotation = Quaternion.Euler(0, 0, firstRad);
			} else {
				// For example, a start angle of 30 gives 30 while rising and -30 while falling.
				transform.rotation = Quaternion.Euler(0, 0, -firstRad);	
			}
		}
	}
	
	void ResetPosY (float y) {
		// Landing is detected on the first step the object falls below the start height. It is
		// then snapped back exactly onto that height.
		if (firstPosY > y) {
			rigidbody2D.velocity = new Vector2 (0.0f, 0.0f);
			transform.position = new Vector2 (transform.position.x, firstPosY);
			SetWaitTime();
			rigidbody2D.gravityScale = 0.0f;
			// With no wait at all, the next jump starts at once.
			if (time <= 0.0f) {
				Initialize();
			}
		}
	}
	
	void SetWaitTime () {
		time = waitTime + Random.Range (0.0f, randomTime);
	}
}
