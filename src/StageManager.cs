/*
 * When the Title scene loads, this resets GameManager's static stage number to 0, so the next
 * advance goes to "Stage1".
 */
using UnityEngine;

public class StageManager : MonoBehaviour {

	private GameManager gmScript;	//ゲーム管理

//ゲーム生成時の初期化処理
	void Awake () {
		gmScript = GameObject.Find("Indispensables/Managers/GameManager").GetComponent<GameManager>();
		CheckTitle();
	}

//タイトルシーンならば、GameMaterにステージ番号を０にする
	void CheckTitle() {
		if (Application.loadedLevelName == "Title") {
			gmScript.SubstitutionStageNum(0);
		}
	}
}
