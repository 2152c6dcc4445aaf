using UnityEngine;

public class PlayerState : MonoBehaviour
{
	private GameObject damage1;                 //エフェクト用 変数の宣言
	private GameObject deletePlayerObject;		//エフェクト用 変数の宣言
	private SoundManager smScript;              //SoundManagerスクリプトの呼び出し用 変数の宣言
	private GameManager gmScript;				//GameManagerスクリプトの呼び出し用 変数の宣言
	private PlayerCollision pcScript;			//PlayerCollisionスクリプトの呼び出し用 変数の宣言

	/*プレイヤーの状態を制御するスクリプト*/
	private void Start()
	{
		damage1 = Resources.Load("Prefabs/Damage-1") as GameObject;                                 //エフェクトを読み込む
		deletePlayerObject = Resources.Load("Prefabs/SpreadCircle") as GameObject;					//エフェクトを読み込む
		smScript = GameObject.Find("SoundManager").GetComponent<SoundManager>();					//SoundManagerスクリプトを呼び出して参照する	
		gmScript = GameObject.Find("Indispensables/Managers/GameManager").GetComponent<GameManager>();
		pcScript = GetComponent<PlayerCollision>();
	}

	private void FixedUpdate()
	{
		if (!gmScript.alivePlayer)
		{
			// Destroy takes effect at frame end, so this turns itself off below: a frame with several
			// fixed steps still drops one life per death.
			gmScript.DecrimentLife();

			//=== シーン直後に矢印が消えてしまうため対策
			// プレイヤーが 2 体以上同時に消えても、より正確に処理ができるように
			if (gmScript.GetLife() > 0)
			{
				gmScript.DeleteArrow();
			}
			//===

			smScript.DeadPlayerSE();											//SEを再生する

			// The damage effect is placed at the world origin, not at the hero.
			Instantiate(damage1, Vector2.zero, Quaternion.identity);			//damage-1のエフェクトのインスタンスを渡す

			//プレイヤーを消去する時に、リソースを持たせたエフェクトを渡す
			Instantiate(deletePlayerObject, transform.position, Quaternion.identity);
			Destroy(this.gameObject);											//プレイヤーを削除する
			enabled = false;
		}
	}

	private void OnCollisionEnter2D(Collision2D col)
	{
		// Death is checked before the goal, so touching both in one collision can cost a life and
		// still clear.
		pcScript.DeathTagObject(col, ref gmScript.alivePlayer);

		//ゴールに触れたか
		if(pcScript.StageClear(col, deletePlayerObject))
		{
			gmScript.NextStage();
		}
	}
}//PlayerStateクラスの終わり
