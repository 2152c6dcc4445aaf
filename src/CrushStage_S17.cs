/*
 * Once the player enters this trigger, a coroutine spawns up to 30 copies of crushObject in a row,
 * one every crushTime seconds. Each copy is placed one sprite width to the right of the last and
 * parented to this object. If the player dies after spawning has started, the coroutine stops,
 * every spawned child is destroyed and the spawn point returns to occurenceFirstPos, so the
 * sequence can run again. The SoundManager is searched for in LateUpdate until it is found.
 */
using UnityEngine;
using System.Collections;

public class CrushStage_S17 : MonoBehaviour {

	const int MAX_CRUSH_NUM = 30;

	// クラッシュするスピード.
	public float crushTime;

	// 生成するオブジェクトの格納.
	public GameObject crushObject;

	float crushObjectSpriteSizeX;

	bool invoking;

	// 確認用
	bool checkSound;

	GameManager gmScript;
	SoundManager smScript;

	// 生成する座標
	Vector2 occurencePos;
	// 生成する座標の格納
	public Vector2 occurenceFirstPos;
	// 生成するオブジェクトのスケールサイズ
	public Vector2 objScale;

	void Start () {
		invoking = false;

		checkSound = false;

		occurencePos = occurenceFirstPos;

		gmScript = GameObject.Find ("Indispensables/Managers/GameManager").GetComponent<GameManager> ();
	}

	void FixedUpdate () {
		ResetConfig ();
	}

	void LateUpdate () {
		GetSoundManagerScript ();
	}

	void OnTriggerEnter2D(Collider2D col) {
		StartCrush (col);
	}

	// クラッシュオブジェクトの生成
	void InsCrush () {

		GameObject crush = Instantiate (crushObject, occurencePos, Quaternion.identity) as GameObject;

		// 名前の変更（「(Clone)」を消去）.
		crush.name = "TempCrushObject";
		// 親オブジェクトの設定.
		crush.transform.parent = transform;
		// Scaleのサイズの変更.
		crush.transform.localScale = new Vector2 (objScale.x, objScale.y);
		// 生成するためのX座標の再計算.
		crushObjectSpriteSizeX = crush.GetComponent<SpriteRenderer> ().bounds.size.x;

		// Width is measured after scaling, so the next spawn abuts this one; for example, a
		// 0.5-unit-wide clone at x=2 moves the next spawn to x=2.5.
		occurencePos.x += crushObjectSpriteSizeX;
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

	// playerが生存していなく生成中だった場合、初期化.
	void ResetConfig () {
		// invoking stays true after all 30 spawns, so a death after the row is finished also
		// clears it.
		if(!gmScript.alivePlayer && invoking) {
			invoking = false;
			// Stopping by name matches the string overload used to start Crush.
			StopCoroutine ("Crush");
			foreach(Transform children in transform){
				Destroy(children.gameObject);
			}
			occurencePos = occurenceFirstPos;
		}
	}

	// 条件を満たしたらオブジェクトを落とす
	void StartCrush (Collider2D col) {
		if (col.gameObject.tag == "Player") {
			if (!invoking) {
				// The invoking flag keeps repeated trigger entries from starting a second spawning
				// run.
				StartCoroutine ("Crush");
				invoking = true;
			}
		}
	}

	// クラッシュ
	IEnumerator Crush () {
		int crushNum = 0;
		// crushNum counts spawns, so the loop ends after exactly 30 unless ResetConfig stops it
		// first.
		while (crushNum < MAX_CRUSH_NUM) {
			InsCrush ();
			smScript.CrushSE();
			yield return new WaitForSeconds (crushTime);
			crushNum++;
		}
	}
}
