/*
 * Hides this object's renderer while the mouse's world position is inside the sprite's bounding
 * box around its position, and shows it otherwise.
 */
using UnityEngine;

public class MousePosInvisible : MonoBehaviour {

	bool invisible;

	Vector2 mySize;

	void Start () {
		invisible = false;
		
		// The size is read once here, so the hit box keeps its starting dimensions.
		mySize = GetComponent<SpriteRenderer>().bounds.size;
	}

	void Update () {
		Vector2 worldPoint = Input.mousePosition;
		worldPoint = Camera.main.ScreenToWorldPoint(worldPoint);

		if (worldPoint.x >= transform.position.x - mySize.x / 2
		    && worldPoint.x <= transform.position.x + mySize.x / 2
		    && worldPoint.y >= transform.position.y - mySize.y / 2
		    && worldPoint.y <= transform.position.y + mySize.y / 2) {
			renderer.enabled = false;
			invisible = true;
		}

		if (!invisible) {
			renderer.enabled = true;
		}
		// Clearing the flag every frame makes the next frame test the mouse position again from
		// scratch.
		invisible = false;
	}
}
