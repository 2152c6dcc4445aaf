/*
 * Each fixed step while the player is alive and the stage is not cleared, writes -reductionSpeed
 * into the player's PlayerMove.addSpeed when that value is zero or below.
 */
using UnityEngine;

public class PlayerSlow : MonoBehaviour {
	public float reductionSpeed;
	bool checkSlow;
	GameManager gmScript;
	PlayerMove pmScript;

	void Start () {
		checkSlow = false;
		gmScript = (GameObject.Find( "Indispensables/Managers/GameManager" )).GetComponent( "GameManager" ) as GameManager;	
	}
	
	void FixedUpdate () {
		PlayerReductionSpeed(gmScript.alivePlayer, gmScript.stageClear);
		DeadPlayer( gmScript.alivePlayer );
	}
	
	void PlayerReductionSpeed (bool alive, bool clear) {
		if (alive && !checkSlow && !clear) {
			pmScript = (GameObject.FindGameObjectWithTag("Player")).GetComponent( "PlayerMove" ) as PlayerMove;
			if (pmScript.addSpeed <= 0) {
				// For example, reductionSpeed 2 gives addSpeed -2. That value is still zero or
				// below, so later steps write the same value again.
				pmScript.addSpeed = -reductionSpeed;
				checkSlow = true;
			}
		}
	}

	void DeadPlayer (bool alive) {
		// This clears checkSlow every fixed step whatever alive is, so the player lookup above
		// repeats.
		if (checkSlow) {
			checkSlow = false;
		}
	}
}
