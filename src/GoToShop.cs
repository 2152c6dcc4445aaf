/*
 * Acts as a button that loads the Shop scene and plays a click sound when clicked, and sets its
 * scale to 1 while the cursor is over it and to 0.8 after the cursor leaves.
 */
using UnityEngine;

public class GoToShop : MonoBehaviour {

	private Vector2 offSize = new Vector2 (0.8f , 0.8f);			//拡大縮小倍率
	private Vector2 onSize = Vector2.one;
	
	void OnMouseDown () {
		Application.LoadLevel ("Shop");			//エフェクトショップシーンへ
		GameObject.Find ("SoundManager").GetComponent <SoundManager> ().Button1SE ();	//クリック音をさせる
	}
	void OnMouseEnter () {
        transform.localScale = onSize;							//カーソルが入ったら拡大
	}
	void OnMouseExit () {
        transform.localScale = offSize;							//カーソルが出たら縮小
	}
}
