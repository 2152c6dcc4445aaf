/*
 * Shows GameManager's life count in the attached Text on each physics step, placed just right of
 * where the life icon appears on screen.
 */
using UnityEngine;

using UnityEngine.UI;		//カウントタイムを更新するときに使っている

public class RemainingPlayerLife : MonoBehaviour
{
	private GameObject lifeObject;		//怪盗プレイヤーのオブジェクトを参照する格納庫	UI
	private GameManager gmScript;		//ゲームマネージャーの呼び出し
	private Text myText;				//UIテキストを利用するときに使う

	/*怪盗プレイヤーの残機を更新するスクリプト*/
	private void Start()
	{
		lifeObject = GameObject.Find("Indispensables/UI/PlayerLifeIcon");                   //主人公オブジェクトを取得
		gmScript = GameObject.Find("Indispensables/Managers/GameManager").GetComponent<GameManager>();		//GameManagerのスクリプトの呼び出し
		myText = GetComponent<Text>();										//TextUIのコンポーネント取得

		// ゲーム側で座標が変わったらやりにくいので、このプレハブにアタッチされているので、
		// 直接書いて置くことにした
		Vector3 pos = Camera.main.WorldToScreenPoint(lifeObject.transform.position); // worldToScreenPointでワールド座標を画面座標に変換
		// This is integer division, so on a 1920-pixel-wide screen it adds 64 pixels.
		pos.x += Screen.width / 30;  // テキストのポジションを変更
		myText.transform.position = pos;  // テキストの座標
	}

	/// <summary>
	/// Lives 1 to 9 get a leading zero, so 5 shows as "05". Lives of 10 and above show as they are,
	/// and 0 or below shows nothing.
	/// </summary>
	private void FixedUpdate()
	{
		/*残機表示の管理*/
		if (gmScript.GetLife() < 10 && gmScript.GetLife() > 0)
		{//残機が0でも10以下だったら正しい値にする
			myText.text = "0" + gmScript.GetLife().ToString();
		}
		else if (gmScript.GetLife() > 0)
		{//残機が0以上だったらそのままの値
			myText.text = gmScript.GetLife().ToString();
		}
		else
		{//残機が0より小さかったら何も表示しない
			myText.text = string.Empty;
		}
	}
}//RemainingPlayerLifeクラスの終わり
