/*
 * Keeps this object on the player found by the "Player" tag, showing up to two child objects only
 * while a player exists. W and S move the player up or down by a fixed step within set bounds,
 * playing a sound each time. The sound manager is looked up in LateUpdate until it is found.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController_S19 : MonoBehaviour {

	private const int CHILD_OBJECT = 2;
	//ワープする移動量
	private const float WARP_POS_Y = 3f;
	//移動できる上限
	private const float MAX_WARP_POS_Y = 2f;
	//移動できる下限
	private const float MIN_WARP_POS_Y = -1f;

	private bool checkSound;

	private GameObject player;
	private SoundManager smScript;
	private GameObject[] childObj = new GameObject[CHILD_OBJECT];

	private void Start () {
		SetChild();
    }

	private void Update () { 
		if (player != null) {
			if (Input.GetKeyDown (KeyCode.W)) {
				// Only the starting height is checked. For example, W at y = 1.5 moves the player
				// to 4.5.
				if (player.transform.position.y < MAX_WARP_POS_Y) {
					player.transform.position = new Vector2 (player.transform.position.x, player.transform.position.y + WARP_POS_Y);
					smScript.ForcePlayerSE ();
				}
			} else if (Input.GetKeyDown (KeyCode.S)) {
				if (player.transform.position.y > MIN_WARP_POS_Y) {
					player.transform.position = new Vector2 (player.transform.position.x, player.transform.position.y - WARP_POS_Y);
					smScript.ForcePlayerSE ();
				}
			}
		}

	}

	private void FixedUpdate () {
		if (player == null) {
			// Searches by tag only while no player is held, so a player that is destroyed is found
			// again later.
			player = GameObject.FindGameObjectWithTag ("Player");
		}

		if (player == null) {
			ChildNonActive ();
		} else {
			ChildActive ();
			transform.position = player.transform.position;
		}
	}

	private void LateUpdate () {
		GetSoundManagerScript ();
	}

	//子オブジェクトを配列に格納
	private void SetChild () {
		// Only the first two children get slots and are hidden. Any further child is left as it
		// is.
		foreach (Transform child in transform) {
			for (int count = 0; count < CHILD_OBJECT; count++) {
				if (childObj [count] == null) {
					childObj [count] = child.gameObject;
					childObj [count].SetActive (false);
					break;
				}
			}
		}
	}

	private void ChildNonActive () {
		for (int count = 0; count < CHILD_OBJECT; count++) {
			if (childObj [count] != null) {
				childObj [count].SetActive (false);
			}
		}
	}

	private void ChildActive () {
		for (int count = 0; count < CHILD_OBJECT; count++) {
			if (childObj [count] != null) {
				childObj [count].SetActive (true);
			}
		}
	}

	//サウンドマネージャーのスクリプトを取得
	private void GetSoundManagerScript () {
		// Retries every frame until the lookup succeeds, then stops searching.
		if (! checkSound) {
			GameObject soundManagerObject = GameObject.Find ("SoundManager");
			smScript = soundManagerObject == null ? null : soundManagerObject.GetComponent<SoundManager> ();
			if (smScript != null) {
				checkSound = true;
			}
		}
	}

}
