/*
 * Pins this shooter's Y to the mouse and, while the left button is held and the stage is live,
 * fires arrows leftward at a fixed rate with a sound. Update first follows the mouse, then tries
 * to fire, then counts the cooldown down.
 */
using UnityEngine;

public class ArrowShotS42 : MonoBehaviour {

	const float MAP_RANGE = 4;
	const float INSTANCE_COOL_TIME = 0.05f;

	public GameObject upArrow;

	float arrowSpeed;
	float instanceCoolTime;

	GameManager gmScript;
	SoundManager smScript;

	void Start() {

		arrowSpeed = 12;

		instanceCoolTime = 0;

		gmScript = GameObject.Find("Indispensables/Managers/GameManager").GetComponent<GameManager>();
		smScript = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	void Update() {

		UnionMousePositionY();

		RunLeftClickFunc();

		if (instanceCoolTime > 0) {
			instanceCoolTime -= Time.deltaTime;
		}
	}

	void UnionMousePositionY() {

		Vector2 worldPoint = Input.mousePosition;
		worldPoint = Camera.main.ScreenToWorldPoint(worldPoint);
		// Keeps the shooter within 4 world units above or below the origin.
		worldPoint.y = Mathf.Clamp(worldPoint.y, -MAP_RANGE, MAP_RANGE);

		transform.position = new Vector2(transform.position.x, worldPoint.y);
	}

	void RunLeftClickFunc() {

		if (gmScript.alivePlayer && !gmScript.stageClear && Input.GetMouseButton(0) && instanceCoolTime <= 0) {

			// Adding instead of assigning carries any overshoot: a cooldown of -0.01 becomes 0.04.
			instanceCoolTime += INSTANCE_COOL_TIME;

			GameObject tempObject;
			tempObject = Instantiate (upArrow, new Vector3 (transform.position.x + 1.5f, transform.position.y, 0), Quaternion.identity) as GameObject;

			// Each arrow is removed 3 seconds after it is spawned.
			Destroy (tempObject.gameObject, 3);

			// With arrowSpeed 12, the arrow moves 12 units per second to the left.
			tempObject.rigidbody2D.velocity = -Vector2.right * arrowSpeed;
			// Resets the name so clones carry the prefab name without the (Clone) suffix.
			tempObject.name = upArrow.name;

			smScript.InstallationSE();
		}
	}
}
