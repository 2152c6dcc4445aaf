/*
 * Every second, while the player is alive and the stage is not cleared, flips the sign of the
 * player's gravityScale and toggles floatMode. This object's material alpha is 1 in float mode and
 * 0.2 otherwise.
 */
using UnityEngine;
using System.Collections;

public class PlayerFloat : MonoBehaviour {
	float stopTime;
	bool floatMode;
	GameObject player;
	GameManager gmScript;
	
	void Start () {
		stopTime = 1.0f;
		floatMode = false;
		gmScript = (GameObject.Find( "Indispensables/Managers/GameManager" )).GetComponent( "GameManager" ) as GameManager;	
		StartCoroutine("ReversePlayerGravity");
	}
	
	void FixedUpdate () {
		if (floatMode) {
			// Only the alpha changes. The RGB values are read back from the current material
			// colour.
			renderer.material.color = new Color (renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 1.0f);
		} else {
			renderer.material.color = new Color (renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 0.2f);
		}
	}

	void ReverseGravity (bool alive, bool clear) {
		if (alive && !clear) {
			if (player == null) {
				player = GameObject.FindGameObjectWithTag("Player");
			}
			// The sign flips each time, for example 1 to -1 and back. The player object is looked
			// up only while the cached one is null.
			player.rigidbody2D.gravityScale *= -1.0f;
			floatMode = !floatMode;
		}
	}

	IEnumerator ReversePlayerGravity () {
		while (true) {
			// The flip runs before the wait, so the first reversal happens on the coroutine's
			// first pass.
			ReverseGravity(gmScript.alivePlayer, gmScript.stageClear);
			yield return new WaitForSeconds (stopTime);
		}
	}
}
