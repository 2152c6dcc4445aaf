/*
 * Adds up the coins saved for a run of stages and shows the total as "collected/max" in the
 * attached Text, placed just right of where the scene's Coin object appears on screen.
 */
using UnityEngine;

using UnityEngine.UI;

public class CoinCheck : MonoBehaviour
{
	private int gainCoin;                       //コインの処理に使う 変数の宣言
	public int maxCoin;							//最大コイン数 変数の宣言
	public int checkStartStage;					//コインをチェックする最初のステージ
	public int checkStageNum;					// チェックしたいステージの数
	private GameObject coinReplica;				//コインのオブジェクトをコピーするときに使う
	private SaveDataManager sdmScript;			//SaveDataManagerスクリプトの呼び出し
	private Text myText;						//テキストを更新する

	/*コインの数をカウントするスクリプト*/
	private void Start()
	{
		gainCoin = 0;											//コイン獲得数を初期化
		coinReplica = GameObject.Find("Interiors/Coin");		//アイテム調整用のコインのゲームオブジェクトの参照を取得
		sdmScript = GameObject.Find("Indispensables/Managers/SaveDataManager").GetComponent<SaveDataManager>();	//セーブマネージャーのスクリプトの呼び出し
		myText = GetComponent<Text>();							//コンポーネントの参照を取得

		// ゲーム側で座標が変わったらやりにくいので、このプレハブにアタッチされているので、
		// 直接書いて置くことにした

		Vector3 pos = Camera.main.WorldToScreenPoint(coinReplica.transform.position); // worldToScreenPointでワールド座標を画面座標に変換
		// Screen.width / 15 is integer division, so on a 1920-pixel-wide screen the text moves 128
		// pixels to the right.
		pos.x += Screen.width / 15; // テキストのポジションを変更
		transform.position = pos;  // テキストの座標

		for (int i = checkStartStage; i <= checkStageNum + checkStartStage; ++i)
		{
			/*コインの数を算出してTextに表示させる処理*/
			string loadKey = "StageCoin" + i.ToString();
			// Each key is "StageCoin" followed by the stage number, so stage 3 reads "StageCoin3".
			gainCoin = gainCoin + sdmScript.LoadSaveData(loadKey, 0);
		}
		myText.text = gainCoin.ToString() + "/" + maxCoin.ToString();	//テキストに文章を送る
	}
}//CoinCheckクラスの終わり
