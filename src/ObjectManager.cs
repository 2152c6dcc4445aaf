/*
 * Re-enables every object tagged Item whenever the player is not alive. A latch makes this happen
 * once per death instead of every physics tick, and the latch clears when the player is alive
 * again.
 */
using UnityEngine;

public class ObjectManager : MonoBehaviour {

	private bool		objectActiveFlag;		//オブジェクト起動フラグ
	GameObject[]		revivalObject;			//復活するオブジェクト
	GameManager			gmScript;				//ゲーム管理スクリプト

	void Start () {
		InitializeSet();
	}

	void FixedUpdate () {
		//プレイヤーが死亡状態でオブジェクト起動フラグがオフだったら
		if(!gmScript.alivePlayer && !objectActiveFlag) {
			objectActiveFlag = true;	//オブジェクト起動フラグをオンに
			//復活するオブジェクトすべてをオンに
			foreach(GameObject obj in revivalObject) {
				obj.SetActive(true);
			}
		}else if(gmScript.alivePlayer && objectActiveFlag) {
			objectActiveFlag = false;	//オブジェクト起動フラグをオフに
		}
	}

//初期化処理
	void InitializeSet() {
		objectActiveFlag = false;	//オブジェクト起動フラグをオフに
		gmScript = GameObject.Find("Indispensables/Managers/GameManager").GetComponent<GameManager>();
		// Only objects active at this moment are found, so this list is fixed at Start.
		revivalObject = GameObject.FindGameObjectsWithTag("Item");	//復活するオブジェクトを探す
	}
}
