/*
 * Fades the sprite in from transparent by adding timeAmount to alpha each physics step. The box
 * collider is enabled only once alpha reaches 1, and after that the fade stops.
 */
using UnityEngine;

public class OpacificationObject : MonoBehaviour {

	public float timeAmount;

	float time;
	bool timeMax;

	Color myColor;

	void Start () {

		// Subtracting 1 from alpha brings any starting alpha up to 1 down to 0.
		GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 1);
		GetComponent<BoxCollider2D>().enabled = false;
		time = 0;
		timeMax = false;

		myColor = GetComponent<SpriteRenderer>().color;
	}

	void FixedUpdate () {
		Opacification();
	}

	void Opacification () {
		if (!timeMax) {
			time += timeAmount;
			time = Mathf.Clamp(time, 0, 1);
			if (time >= 1) {
				timeMax = true;
				GetComponent<BoxCollider2D>().enabled = true;
			}
			myColor.a = time;
			GetComponent<SpriteRenderer>().color = myColor;
		}
	}
}
