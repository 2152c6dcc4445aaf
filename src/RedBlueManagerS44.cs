/*
 * Switches which of two linked objects, red or blue, is solid. Each left click flips currentColor,
 * and ChangeColor gives the active object full alpha and an enabled box collider, and the other
 * 0.2 alpha and a disabled collider. Original RGB values are captured in Start so that only alpha
 * changes, and red is active at start.
 */
using UnityEngine;

public class RedBlueManagerS44 : MonoBehaviour {

	const float HALF_VISIBLE = 0.2f;

	// レッドオブジェクト、ブルーオブジェクトの格納
	// 親*背景のレッドオブジェクト、ブルーオブジェクトから繋げてください
	public GameObject redObj;
	public GameObject blueObj;
	// 現在の色の情報
	CurrentColor currentColor;
	// それぞれの色のSpriteRendererを格納
	// 親*背景の色
	SpriteRenderer redSpr;
	SpriteRenderer blueSpr;
	// それぞれの色を格納
	Color redColor;
	Color blueColor;
	// 当たり判定を格納
	BoxCollider2D redBox;
	BoxCollider2D blueBox;

	void Start() {

		currentColor = CurrentColor.RED;

		// Spriteの取得.
		redSpr = redObj.GetComponent<SpriteRenderer> ();
		blueSpr = blueObj.GetComponent<SpriteRenderer> ();
		// 元の色を取得.
		redColor = redSpr.color;
		blueColor = blueSpr.color;
		// 当たり判定の取得.
		redBox = redObj.GetComponent<BoxCollider2D> ();
		blueBox = blueObj.GetComponent<BoxCollider2D> ();

		// 初期化（カラーの変更）.
		ChangeColor ();
	}

	void Update () {
		ClickChangeCurrentColor();
	}

	// 色を変更するメソッド
	void ChangeColor() {
		// Any value other than RED is handled as the blue state here.
		if (currentColor == CurrentColor.RED) {
			// レッドオブジェクトのカラーの色変更.
			redSpr.color = new Color(redColor.r, redColor.g, redColor.b, 1f);
			// ブルーオブジェクトのカラーの色変更.
			blueSpr.color = new Color (blueColor.r, blueColor.g, blueColor.b, HALF_VISIBLE);
			
			// 当たり判定を有効化、無効化.
			redBox.enabled = true;
			blueBox.enabled = false;
		} else {
			// ブルーオブジェクトのカラーの色変更.
			blueSpr.color = new Color(blueColor.r, blueColor.g, blueColor.b, 1f);
			// レッドオブジェクトのカラーの色変更.
			redSpr.color = new Color(redColor.r, redColor.g, redColor.b, HALF_VISIBLE);
			
			// 当たり判定を有効化、無効化.
			blueBox.enabled = true;
			redBox.enabled = false;
		}
	}

	// クリックしたら現在の色を切り替える
	void ClickChangeCurrentColor() {
		if (Input.GetMouseButtonDown (0)) {
			// Values other than RED and BLUE leave currentColor unchanged, yet ChangeColor still
			// applies the blue state for them.
			if (currentColor == CurrentColor.RED) {
				currentColor = CurrentColor.BLUE;
			} else if (currentColor == CurrentColor.BLUE) {
				currentColor = CurrentColor.RED;
			}
			// 色の変更.
			ChangeColor ();
		}
	}
}
