/*
 * While the player is alive and the stage is not cleared, floats this indicator above the player.
 * At random intervals of 0.1 to 0.5 seconds it sets the player's gravity scale to a random integer
 * from 0 to 9 and shows the matching sprite on the GravityValue child. Otherwise both renderers
 * are hidden.
 */
using UnityEngine;

public class GravityValueS49 : MonoBehaviour {

	public Sprite[] valueSprites;

	float changeTime;

	GameObject childValue;
	GameObject player;

	GameManager gmScript;

	void Start () {

		changeTime = 0;

		childValue = transform.Find ("GravityValue").gameObject;

		gmScript = GameObject.Find ("Indispensables/Managers/GameManager").GetComponent<GameManager> ();
	}

	void FixedUpdate () {
		FixedUpdateFunc ();
	}

	void FixedUpdateFunc () {

		if (!gmScript.alivePlayer || gmScript.stageClear) {
			renderer.enabled = false;
			childValue.renderer.enabled = false;
			return;
		}

		// playerの取得
		GetPlayer ();

		renderer.enabled = true;
		childValue.renderer.enabled = true;
		Vector2 humanPos = player.transform.position;
		// Offsets the indicator upward by the player's full sprite height and left by half of this
		// sprite's width.
		humanPos.y += player.GetComponent<SpriteRenderer>().bounds.size.y;
		humanPos.x -= GetComponent<SpriteRenderer>().bounds.size.x / 2;
		transform.position = humanPos;

		CheckGravityChangeTime ();
	}

	// playerの取得
	void GetPlayer () {
		if (player == null) {
			player = GameObject.FindGameObjectWithTag ("Player");
		}
	}

	// 重力が変化する時間だった場合
	void CheckGravityChangeTime () {
		// The first call fires at once because changeTime starts at 0.
		if (changeTime <= 0) {
			ChangeGravity ();
			changeTime = Random.Range (0.1f, 0.5f);
		} else {
			changeTime -= Time.fixedDeltaTime;
		}
	}

	// 重力を変化させる
	void ChangeGravity () {
		// The integer Random.Range excludes its maximum, so valueNum is 0 to 9 and valueSprites
		// needs at least 10 entries.
		int valueNum = Random.Range (0, 10);
		player.rigidbody2D.gravityScale = valueNum;
		childValue.GetComponent<SpriteRenderer>().sprite = valueSprites[valueNum];
	}
}
