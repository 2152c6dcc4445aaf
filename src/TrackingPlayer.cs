/*
 * While the player is alive and the stage is not cleared, drives the rigidbody along one axis
 * toward the player at a fixed speed. It stops inside a 0.3-unit dead zone, and it also stops when
 * the player is dead or the stage is cleared.
 */
using UnityEngine;

public class TrackingPlayer : MonoBehaviour {
	const float DECISION_CORRECTION = 0.3f;
	public float velocity;
	public bool trackingVercical;
	GameObject playerObject;
	GameManager gmScript;
	
	void Start () {
		gmScript = (GameObject.Find( "Indispensables/Managers/GameManager" )).GetComponent( "GameManager" ) as GameManager;	
	}
	
	void FixedUpdate () {
		if (gmScript.alivePlayer && !gmScript.stageClear) {
			if (playerObject == null) {
				// The player object is looked up only while the cached one is null.
				playerObject = GameObject.FindGameObjectWithTag("Player");
			}
			if (trackingVercical) {
				TrackingVercical();
			} else {
				TrackingHorizontal();
			}
		} else {
			rigidbody2D.velocity = Vector2.zero;
		}
	}

	void TrackingVercical () {
		// For example, at y 1.0 the object stays still for a player at 1.2 and moves up for a
		// player at 1.5. The dead zone prevents jitter around the target.
		if (transform.position.y + DECISION_CORRECTION < playerObject.transform.position.y) {
			rigidbody2D.velocity = new Vector2 (0.0f, velocity);
		} else if (transform.position.y - DECISION_CORRECTION > playerObject.transform.position.y) {
			rigidbody2D.velocity = new Vector2 (0.0f, -velocity);
		} else {
			rigidbody2D.velocity = Vector2.zero;
		}
	}

	void TrackingHorizontal () {
		// The horizontal mode uses the same 0.3-unit dead zone on X.
		if (transform.position.x + DECISION_CORRECTION < playerObject.transform.position.x) {
			rigidbody2D.velocity = new Vector2 (velocity, 0.0f);
		} else if (transform.position.x - DECISION_CORRECTION > playerObject.transform.position.x) {
			rigidbody2D.velocity = new Vector2 (-velocity, 0.0f);
		} else {
			rigidbody2D.velocity = Vector2.zero;
		}
	}
} 
