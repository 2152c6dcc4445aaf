using UnityEngine;

/// <summary>
/// The thief's starter, on Indispensables/StartGoal/Start. When GameManager's countdown has set
/// stageStart, no thief is alive or left, lives remain and the stage is not cleared, it creates the
/// Player prefab here. After a death it clears stageStart and starts GameManager's own GameStart
/// countdown again, so the next thief comes countdownStartSecond seconds later.
/// </summary>
public class InstancePlayer : MonoBehaviour {

	private GameObject playerObject;		//プレイヤーのプレハブ
	private bool waitRevival;				//死亡後の再カウントダウン待ち
	private GameManager gmScript;			//ゲーム管理スクリプト
	private SoundManager smScript;			//サウンド管理スクリプト

	void Start () {
		playerObject = Resources.Load ("Prefabs/Player") as GameObject;
		waitRevival = false;
		gmScript = GameObject.Find ("Indispensables/Managers/GameManager").GetComponent<GameManager> ();
		smScript = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
	}

	void FixedUpdate () {
		//プレイヤーが死んだらカウントダウンをやり直す
		if (waitRevival && !gmScript.alivePlayer) {
			waitRevival = false;
			gmScript.stageStart = false;
			gmScript.StartCoroutine ("GameStart", gmScript.countdownStartSecond);
		}
		if (gmScript.stageStart && !gmScript.alivePlayer && !gmScript.stageClear && gmScript.GetLife () > 0
			&& GameObject.FindGameObjectWithTag ("Player") == null) {
			InsPlayer ();
		}
	}

	//プレイヤーの生成
	void InsPlayer () {
		GameObject instance = Instantiate (playerObject, transform.position, Quaternion.identity) as GameObject;
		instance.name = playerObject.name;
		gmScript.alivePlayer = true;
		waitRevival = true;
		smScript.StageStartSE ();
	}
}
