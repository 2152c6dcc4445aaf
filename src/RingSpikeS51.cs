/*
 * Drives this object around a rectangular loop with fixed velocities: right for 0.6 s, down for
 * 0.25 s, left for 0.6 s, then up for 0.25 s. Every physics step it leaves behind a copy of itself
 * that fades through a Disappearance component with alpha reduction 0.07.
 */
using UnityEngine;

public class RingSpikeS51 : MonoBehaviour {

	int direction;

	float time;

/********************************************/

	void Start () {

		direction = 0;
	}

	void FixedUpdate () {

		Move ();

		GameObject trail = Instantiate (gameObject, transform.position, transform.rotation) as GameObject;
		// Removing this script from the copy keeps the copy from running this movement or spawning
		// copies of its own.
		Destroy (trail.GetComponent<RingSpikeS51>());
		Disappearance disappearance = trail.AddComponent<Disappearance>();
		disappearance.alphaReduction = 0.07f;
	}

/********************************************/

	// 移動
	void Move () {
		switch (direction) {
		case 0:
			// At 16.5 units per second for about 0.6 s, each horizontal leg covers roughly 9.9
			// units, and each vertical leg covers about 14 × 0.25 = 3.5 units.
			rigidbody2D.velocity = new Vector2 (16.5f, 0);
			time += Time.fixedDeltaTime;
			if (time >= 0.6f) {
				direction++;
				time = 0;
			}
			break;
		case 1:
			rigidbody2D.velocity = new Vector2 (0, -14);
			time += Time.fixedDeltaTime;
			if (time >= 0.25f) {
				direction++;
				time = 0;
			}
			break;
		case 2:
			rigidbody2D.velocity = new Vector2 (-16.5f, 0);
			time += Time.fixedDeltaTime;
			if (time >= 0.6f) {
				direction++;
				time = 0;
			}
			break;
		case 3:
			rigidbody2D.velocity = new Vector2 (0, 14);
			time += Time.fixedDeltaTime;
			if (time >= 0.25f) {
				direction = 0;
				time = 0;
			}
			break;
		}
	}
}
