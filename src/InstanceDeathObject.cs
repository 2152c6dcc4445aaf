/*
 * While the player is alive and the stage is not cleared, spawns instanceObject at the player's
 * position every instanceTime seconds and parents it here. When the player dies, all those
 * children are destroyed.
 */
using UnityEngine;

public class InstanceDeathObject : MonoBehaviour {
	public float instanceTime;
	public GameObject instanceObject;
	float time;
	GameObject playerObject;
	GameManager gmScript;

	void Start () {
		gmScript = (GameObject.Find( "Indispensables/Managers/GameManager" )).GetComponent( "GameManager" ) as GameManager;	
		time = 0.0f;
	}
	
	void FixedUpdate () {
		AllFunc();
	}
	
	void AllFunc () {
		if (gmScript.alivePlayer  && !gmScript.stageClear) {
			LoadPlayer ();
			if (time >= instanceTime) {
				// The modulo keeps the overshoot. For example, with instanceTime 1.0 and time
				// 1.02, the next count starts at 0.02.
				time %= instanceTime;
				GameObject insObject = Instantiate (instanceObject, playerObject.transform.position, Quaternion.identity) as GameObject;
				insObject.transform.parent = transform;
			}
			time += Time.fixedDeltaTime;
		} else if (!gmScript.alivePlayer) {
			AllDeleteChild();
		}
	}
	
	void LoadPlayer () {
		if (playerObject == null) {
			playerObject = GameObject.FindGameObjectWithTag("Player");
		}
	}

	void AllDeleteChild () {
		if (transform.childCount != 0) {
			foreach (Transform child in transform) {
				Destroy(child.gameObject);
			}
		}
	}
}
