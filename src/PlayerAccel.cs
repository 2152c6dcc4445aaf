/*
 * Each fixed step while the player is alive and the stage is not cleared, finds the player's
 * PlayerMove. It writes addSpeed into PlayerMove only when PlayerMove's current value is zero or
 * below, so a positive value already there is kept.
 */
using UnityEngine;

public class PlayerAccel : MonoBehaviour {
	public float addSpeed;
	bool checkAccel;
	GameManager gmScript;
	PlayerMove pmScript;

	void Start () {
		checkAccel = false;
		gmScript = (GameObject.Find( "Indispensables/Managers/GameManager" )).GetComponent( "GameManager" ) as GameManager;	
	}

	void FixedUpdate () {
		PlayerAddSpeed(gmScript.alivePlayer, gmScript.stageClear);
		DeadPlayer( gmScript.alivePlayer );
	}
	
	void PlayerAddSpeed (bool alive, bool clear) {
		if (alive && !checkAccel && !clear) {
			pmScript = (GameObject.FindGameObjectWithTag("Player")).GetComponent( "PlayerMove" ) as PlayerMove;
			if (pmScript.addSpeed <= 0) {
				pmScript.addSpeed = addSpeed;
				checkAccel = true;
			}
		}
	}

	void DeadPlayer (bool alive) {
		// This clears checkAccel on every fixed step, whatever alive is. As a result, the lookup
		// in PlayerAddSpeed runs again on the next step.
		if (checkAccel) {
			checkAccel = false;
		}
	}
}
