/*
 * On the stage select screen, sums the coins saved for a range of stages in Start, and if the
 * total equals maxCoin it places the complete-mark prefab as a child of this object.
 */
using UnityEngine;

//ステージセレクトシーンでモードごとのコインを手に入れていたら
//表示させるコンプリートマーク
public class CheckModeCoinComplete : MonoBehaviour {

	private int gainCoin;					//ゲットしている量
	public int maxCoin;						//そのモードでの最大量・代入する
	public int checkStartStage;				//チェック開始するステージ・代入する
	public int checkStageNum;				//チェックするステージの数量・代入する
	
	//コンプリートマークの予備知識
	private GameObject completeProof;		//それのプレハブ
	
	//データマネージャー
	private SaveDataManager sdmScript;
	
	void Start () {
		gainCoin = 0;		//初期化
		
		completeProof = Resources.Load ("TitlePrefabs/CoinComplete") as GameObject;		//プレハブを取ってくる
		
		sdmScript = GameObject.Find ("Indispensables/Managers/SaveDataManager").GetComponent <SaveDataManager> ();		//データマネージャー取ってくる
		
		// The bound is inclusive, so stages checkStartStage through checkStartStage +
		// checkStageNum are read; with 10 and 5 that is StageCoin10 to StageCoin15.
		for (int i = checkStartStage; i <= checkStageNum + checkStartStage; i ++) {
			string key = "StageCoin" + i.ToString ();			//今のステージ番号
			gainCoin += sdmScript.LoadSaveData (key , 0);		//そのステージで手に入れている値を加算する
		}
		
		if (maxCoin == gainCoin) {								//もし最大量と手に入れた量が同じなら
			GameObject instance = Instantiate (completeProof , transform.position , Quaternion.identity) as GameObject;		//生成する
			instance.transform.parent = transform;			//最初に置かれているオブジェクトを親にしておく
		}
	}
}
