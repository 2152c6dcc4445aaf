using UnityEngine;

/// <summary>
/// The stage's coin, on the trigger object named Coin. When the thief touches it, it plays CoinSE,
/// hides, and saves "StageCoin" + the current stage number as 1, which CoinCounter, CoinCheck and
/// CheckModeCoinComplete add up on the title.
/// </summary>
public class GetCoin : MonoBehaviour {

	private GameManager gmScript;			//ステージ番号用
	private SoundManager smScript;			//サウンド用
	private SaveDataManager sdmScript;		//セーブ用

	void Start () {
		gmScript = GameObject.Find ("Indispensables/Managers/GameManager").GetComponent<GameManager> ();
		smScript = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		sdmScript = GameObject.Find ("Indispensables/Managers/SaveDataManager").GetComponent<SaveDataManager> ();
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag == "Player") {
			smScript.CoinSE ();
			gameObject.SetActive (false);
			sdmScript.Save ("StageCoin" + gmScript.GetStageNum ().ToString (), 1);
		}
	}
}
