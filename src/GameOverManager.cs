/*
 * Polls GameManager's gameOver flag on each physics tick. The first time it is set, this plays the
 * game-over sound, shows the GameOver prefab, and two seconds later the Title prefab, each at the
 * position stored in its prefab.
 */
using UnityEngine;
using System.Collections;

public class GameOverManager : MonoBehaviour {

	bool		onceGameOver;		//ゲームオーバーを一回だけ呼ぶフラグ
	GameObject	gameOver;			//ゲームオーバーオブジェクト
	GameObject	title;				//タイトルオブジェクト
	GameManager	gmScript;			//ゲーム管理スクリプト
	SoundManager smScript;			//サウンド管理スクリプト

	void Start () {
		onceGameOver = false;
		gameOver = Resources.Load("Prefabs/GameOver") as GameObject;
		title = Resources.Load("Prefabs/Title") as GameObject;
		gmScript = GameObject.Find("Indispensables/Managers/GameManager").GetComponent<GameManager>();
		smScript = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	void FixedUpdate () {
		if(!onceGameOver){
			if(gmScript.gameOver){
				// The latch ensures the coroutine and the sound start only once per scene.
				onceGameOver = true;
				StartCoroutine("GameOver");
				smScript.GameOverSE();
			}
		}
	}

//ゲームオーバーの時呼ばれる
	IEnumerator GameOver() {
		Vector3 instancePos = gameOver.transform.position;
		Instantiate(gameOver,instancePos,Quaternion.identity);
		yield return new WaitForSeconds(2.0f);
		instancePos = title.transform.position;
		Instantiate(title,instancePos,Quaternion.identity);
	}
}
