/*
 * Fills a grid of 4 rows by 7 columns from the screen's top-left corner with obstacles,
 * alternating between the first two prefabs. Every cell uses the first prefab's scaled size.
 */
using UnityEngine;

public class InsHindranceS52 : MonoBehaviour {

	// 障害物の格納
	public GameObject[] hindranceObject = new GameObject[2];

	int insNum;

	// 参照元
	float memoryFirstPosX;

	// 現在の座標
	Vector2 currentPos;

	// 障害物のサイズの格納
	Vector2 hSize;

	void Start() {

		insNum = 0;

		// サイズの取得.
		hSize = Vector3.Scale (hindranceObject [0].GetComponent<SpriteRenderer> ().sprite.bounds.size, hindranceObject [0].transform.localScale);
		// 現在座標の左上.
		currentPos.x = 0;
		// The screen point (0, Screen.height) is the top-left corner; after conversion, moving in
		// by half a cell puts the first obstacle's centre inside the corner.
		currentPos.y = Screen.height;
		currentPos = Camera.main.ScreenToWorldPoint (currentPos);
		currentPos.x += hSize.x / 2;
		currentPos.y -= hSize.y / 2;

		// 参照元.
		memoryFirstPosX = currentPos.x;

		// 障害物を生成。
		for (int i = 0; i < 4; i++) {
			for (int k = 0; k < 7; k++) {
				Instantiate (hindranceObject [insNum], currentPos, Quaternion.identity);
				currentPos.x += hSize.x;
				
				// Because each row has 7 cells, an odd number, every new row starts with the other
				// prefab, giving a checkerboard.
				if (insNum == 0) {
					insNum = 1;
				} else {
					insNum = 0;
				}
			}
			currentPos.x = memoryFirstPosX;
			currentPos.y -= hSize.y;
		}
	}
}
