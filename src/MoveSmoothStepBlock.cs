/*
 * Eases the object back and forth by amountOfMovement using SmoothStep. time rises by
 * incrementTime each fixed step. Once time passes 1, a new leg starts from the current position
 * with the movement reversed.
 */
using UnityEngine;

public class MoveSmoothStepBlock : MonoBehaviour {
	float time;
	public float incrementTime;
	Vector2 startPos;
	Vector2 currentPos;
	public Vector2 amountOfMovement;
	
	void Start () {
		time = 0.0f;
		startPos = transform.position;
	}
	
	void FixedUpdate () {
		time += incrementTime;
		if (time > 1.0f) {
			time = 0.0f;
			// Each leg starts from where the last one ended, not from a fixed origin.
			startPos = transform.position;
			amountOfMovement *= -1.0f;
		}
		currentPos.x = Mathf.SmoothStep(startPos.x, (startPos.x + amountOfMovement.x), time);
		currentPos.y = Mathf.SmoothStep(startPos.y, (startPos.y + amountOfMovement.y), time);
		transform.position = currentPos;
	}
}
