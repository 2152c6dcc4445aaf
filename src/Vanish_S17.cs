/*
 * Makes a block vanish the first time the player enters its trigger: the renderer turns off, the
 * tag changes to Flag, and a vanish sound plays if the SoundManager has been found. When the
 * player is dead and the block is hidden, FixedUpdate restores the renderer, the Block tag and the
 * invoking flag.
 */
using UnityEngine;

public class Vanish_S17 : MonoBehaviour {

	bool invoking;

	// 確認用
	bool checkSound;

	GameManager gmScript;
	SoundManager smScript;

	void Start () {
		checkSound = false;

		invoking = false;

		gmScript = GameObject.Find ("Indispensables/Managers/GameManager").GetComponent<GameManager> ();
	}

	void FixedUpdate () {
		RendererUndo(gmScript.alivePlayer, renderer.enabled);
	}

	void LateUpdate () {
		GetSoundManagerScript ();
	}

	void OnTriggerEnter2D(Collider2D col) {
		RendererDisable(col);
	}

	// playerが生存していなく、レンダラーが無効化だった場合、初期化.
	void RendererUndo (bool alive, bool rendererEnabled) {
		if(!alive && !rendererEnabled) {
			renderer.enabled = true;

			// 次回の作動の準備.
			invoking = false;

			tag = "Block";
		}
	}

	// SoundManagerスクリプトの取得.
	void GetSoundManagerScript () {
		if (!checkSound) {
			GameObject soundManagerObject = GameObject.Find( "SoundManager" );
			smScript = soundManagerObject == null ? null : soundManagerObject.GetComponent<SoundManager>();
			if(smScript != null) {
				checkSound = true;
			}
		}
	}

	// 条件を満たしたら見えなくする
	void RendererDisable (Collider2D col) {
		if (col.gameObject.tag == "Player") {
			// invoking ignores repeat entries until the reset after a death.
			if (!invoking) {
				renderer.enabled = false;
				invoking = true;

				tag = "Flag";

				if(checkSound) {
					smScript.VanishSE();
				}
			}
		}
	}
}
