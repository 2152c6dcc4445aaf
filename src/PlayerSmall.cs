/*
 * Shrinks the player to smallSize on X and Y, with Z set to 0, once per life. The flag clears when
 * the player dies, so the next life is shrunk again.
 */
using UnityEngine;

public class PlayerSmall : MonoBehaviour {
	public float smallSize;
	bool smallPlayer;
	GameManager gmScript;
	
	void Start () {
		smallPlayer = false;
		gmScript = (GameObject.Find( "Indispensables/Managers/GameManager" )).GetComponent( "GameManager" ) as GameManager;	
	}
	
	void FixedUpdate () {
		SmallPlayer(gmScript.alivePlayer);
		ResetSmall(gmScript.alivePlayer);
	}
	
	void SmallPlayer (bool alive) {
		if (alive && !smallPlayer) {
			smallPlayer = true;
			GameObject player = GameObject.FindGameObjectWithTag ("Player");
			player.transform.localScale = new Vector3 (smallSize, smallSize, 0.0f);
		}
	}
	
	void ResetSmall (bool alive) {
		if (!alive && smallPlayer) {
			smallPlayer = false;
		}
	}
}
