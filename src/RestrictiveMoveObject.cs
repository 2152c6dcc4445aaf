/*
 * Moves the object in a straight line from its start position toward destinationPos while the
 * player is alive and the stage is not cleared. On death it snaps back to the start.
 */
using UnityEngine;

public class RestrictiveMoveObject : MonoBehaviour {
	public float incTime;
	public Vector2 destinationPos;
	float time;
	GameManager gmScript;
	Vector2 firstPos;
	
	void Start () {
		gmScript = (GameObject.Find( "Indispensables/Managers/GameManager" )).GetComponent( "GameManager" ) as GameManager;
		firstPos = transform.position;
	}
	
	void FixedUpdate () {
		UpdatePos();
	}
	
	void UpdatePos () {
		if (gmScript.alivePlayer && !gmScript.stageClear) {
			time += incTime;
			// Clamping stops the object at the destination. For example, incTime 0.01 reaches it
			// after 100 fixed steps.
			time = Mathf.Clamp(time, 0.0f, 1.0f);
			Vector2 pos;
			pos.x = firstPos.x + (destinationPos.x - firstPos.x) * time;
			pos.y = firstPos.y + (destinationPos.y - firstPos.y) * time;
			transform.position = pos;
		} else if (!gmScript.alivePlayer) {
			transform.position = firstPos;
			time = 0.0f;
		}
	}
}
