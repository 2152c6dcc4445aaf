/*
 * Every pushTime seconds, applies force in one fixed step. That force is pushForceVertical upward,
 * plus pushForceHorizontal alternating right then left, or only the upward part when pushVertical
 * is set.
 */
using UnityEngine;

public class PushObject : MonoBehaviour {
	public float pushForceHorizontal;
	public float pushForceVertical;
	public float pushTime;
	public bool pushVertical;
	float time;
	bool pushRight;

	void Start () {
		// The countdown starts full, so the first push comes after pushTime, not on the first
		// step.
		time = pushTime;
		pushRight = true;
	}
	
	void FixedUpdate () {
		time -= Time.fixedDeltaTime;
		if (time <= 0.0f) {
			if (!pushVertical) {
				if (pushRight) {
					rigidbody2D.AddForce(Vector2.right * pushForceHorizontal);
					rigidbody2D.AddForce(Vector2.up * pushForceVertical);
				} else {
					rigidbody2D.AddForce(Vector2.right * -pushForceHorizontal);
					rigidbody2D.AddForce(Vector2.up * pushForceVertical);
				}
				// Alternating gives right, left, right and so on, one direction per push.
				pushRight = !pushRight;
				time = pushTime;
			} else {
				rigidbody2D.AddForce(Vector2.up * pushForceVertical);
				time = pushTime;
			}
		}
	}
}
