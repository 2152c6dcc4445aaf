/*
 * Runs a flag frame that steps through four beam layouts: each player touch raises the level,
 * which shows a fixed subset of Beams and moves this frame and sometimes the goal. Every fixed
 * step first returns to level 1 if the game manager reports the player dead, then advances a timer
 * and shifts all beams' red channel with it. Start caches the goal, game manager and sound
 * manager, which later steps use without null checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlagFlame_S36 : MonoBehaviour {

	//にじのはしたち
	public GameObject[] Beams;

	private GameObject goalObject;
	private int beamLevel; //虹状態
	/// <summary>
	/// Moves between about 0 and 1 by incTime per fixed step. It starts at 1 while falling, so each
	/// half-cycle takes roughly 20 steps.
	/// </summary>
	private float t; //Color値を変動させるのに必要
	private float incTime;
	private bool increaseTime;

	private GameManager gmScript;
	private SoundManager smScript;

	private void Start () {
		ResetBeam ();
		beamLevel = 1;
		t = 1.0f;
		incTime = 0.05f;
		increaseTime = false;

		goalObject = GameObject.Find ("Indispensables/StartGoal/Goal");
		gmScript = GameObject.Find ("Indispensables/Managers/GameManager").GetComponent<GameManager> ();
		smScript = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();

		ChangeBeam (beamLevel);
	}

	private void FixedUpdate () {
		DeadPlayer ();
		Transition ();
		ChangeBeamColor (); // 色変更
	}

	private void OnTriggerEnter2D (Collider2D col) {
		CollisionPlayer (col);
	}

	/// <summary>
	/// Clears all beams and then turns on the level's set. This indexes up to 11, so Beams needs at
	/// least 12 entries. A level with no case, such as 5, leaves every beam off.
	/// </summary>
	private void ChangeBeam (int level) {
		ResetBeam ();
		switch (level) {
		case 1:
			Beams [1].SetActive (true);
			Beams [3].SetActive (true);
			Beams [4].SetActive (true);
			Beams [5].SetActive (true);
			Beams [6].SetActive (true);
			Beams [8].SetActive (true);
			Beams [9].SetActive (true);
			Beams [11].SetActive (true);
			break;
		case 2:
			Beams [1].SetActive (true);
			Beams [2].SetActive (true);
			Beams [7].SetActive (true);
			Beams [11].SetActive (true);
			break;
		case 3:
			Beams [1].SetActive (true);
			Beams [3].SetActive (true);
			Beams [5].SetActive (true);
			Beams [6].SetActive (true);
			Beams [7].SetActive (true);
			Beams [9].SetActive (true);
			Beams [10].SetActive (true);
			Beams [11].SetActive (true);
			break;
		case 4:
			Beams [0].SetActive (true);
			Beams [1].SetActive (true);
			Beams [3].SetActive (true);
			Beams [4].SetActive (true);
			Beams [8].SetActive (true);
			Beams [10].SetActive (true);
			Beams [11].SetActive (true);
			break;
		}

		MoveFlagFrame(level);
	}

	/// <summary>
	/// Levels 1 and 4 also place the goal. Levels 2 and 3 leave it where the last placement put it.
	/// </summary>
	private void MoveFlagFrame (int level) {
		switch (level) {
		case 1:
			transform.position = new Vector2 (6.9f, -3.27f);
			goalObject.transform.position = new Vector2 (15f, 0f);
			break;
		case 2:
			transform.position = new Vector2 (-5.94f, -3.24f);
			break;
		case 3:
			transform.position = new Vector2 (-5.94f, 3.7f);
			break;
		case 4:
			transform.position = new Vector2 (30f, 30f);
			goalObject.transform.position = new Vector2 (0f, 3.7f);
			break;
		}
	}

	private void ResetBeam () {
		for (int count = 0; count < Beams.Length; count++) {
			Beams [count].SetActive (false);
		}
	}

	//プレイヤーが死んだらやる
	private void DeadPlayer () {
		// The level check stops the reset from running again every step while the player stays
		// dead. Level 1 also puts the goal back at (15, 0).
		if (! gmScript.alivePlayer && beamLevel != 1) {
			beamLevel = 1;
			ChangeBeam (beamLevel);
		}
	}

	/// <summary>
	/// The red channel changes by a fixed 0.014 per step whatever t is, so over one 20-step
	/// half-cycle it moves about 0.28.
	/// </summary>
	private void ChangeBeamColor () {
		foreach (GameObject beam in Beams) {
			if (increaseTime) {
				beam.GetComponent<SpriteRenderer> ().color += new Color (0.014f, 0, 0, 0);
			} else {
				beam.GetComponent<SpriteRenderer> ().color -= new Color (0.014f, 0, 0, 0);
			}
		}
	}

	//時間計算
	private void Transition () {
		if (increaseTime) {
			t += incTime;
		} else {
			t -= incTime;
		}

		CheckTime ();
	}

	//反転
	private void CheckTime () {
		// Flips direction only at the bounds, giving a triangle wave between roughly 0 and 1.
		if (increaseTime && t >= 1.0f) {
			increaseTime = !increaseTime;
		} else if (! increaseTime && t <= 0) {
			increaseTime = !increaseTime;
		}
	}

	//プレイヤーと当たったら
	private void CollisionPlayer (Collider2D col) {
		if (col.gameObject.tag == "Player") {
			// Each touch adds one level with no upper limit.
			beamLevel++;
			ChangeBeam (beamLevel);
			smScript.Flag1 ();
		}
	}

}
