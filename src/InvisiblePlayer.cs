/*
 * Hides the player's renderer once per life. The flag stops repeats until GameManager reports the
 * player dead. After that, the first frame the player is alive again hides the current Player
 * object.
 */
using UnityEngine;

public class InvisiblePlayer : MonoBehaviour {
	bool invisiblePlayer;
	GameManager gmScript;

	void Start () {
		invisiblePlayer = false;
		gmScript = (GameObject.Find( "Indispensables/Managers/GameManager" )).GetComponent( "GameManager" ) as GameManager;
	}
	
	void Update () {
		InvisiblePlayerObject();
	}
	
	void InvisiblePlayerObject () {
		if (gmScript.alivePlayer && !invisiblePlayer) {
			GameObject PlayerObject = GameObject.FindGameObjectWithTag ("Player");
			PlayerObject.gameObject.renderer.enabled = false;
			invisiblePlayer = true;
		} else if(!gmScript.alivePlayer) {
			invisiblePlayer = false;
		}
	}
}
