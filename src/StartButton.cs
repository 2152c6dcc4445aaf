/*
 * Runs the start button on the title's first page. A coroutine toggles its renderer every half
 * second so it blinks. Update swaps to the highlighted sprite start_p[1] while its collider is
 * under the mouse, and on a left click sets TitleManager's titleState to 1 and plays a click.
 */
using UnityEngine;
using System.Collections;

public class StartButton : MonoBehaviour {

	private TitleManager tmScript;
	private SoundManager smScript;
	
	public Sprite[] start_p;
	
	void Start () {
		tmScript = GameObject.Find ("Indispensables/Managers/TitleManager").GetComponent <TitleManager> ();
		smScript = GameObject.Find ("SoundManager").GetComponent <SoundManager> ();
		// The coroutine is started by its name, so the method must keep the name Flashing.
		StartCoroutine ("Flashing");
	}
	void Update () {
		Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);			//マウスの位置を参照する
		Collider2D hitCol = Physics2D.OverlapPoint (mousePos);								//そこにあるコライダーを見て
		if (hitCol != null) {																//ちゃんとある判定
			if (hitCol.gameObject == gameObject) {											//もし自分ならば
				GetComponent <SpriteRenderer> ().sprite = start_p [1];						//スプライトを変更
				if (Input.GetMouseButtonDown (0)) {											//クリックされた
					tmScript.titleState = 1;												//ステート変更
					smScript.Button1SE ();													//クリック音
				}
			}
			else {																			//違うなら
				GetComponent <SpriteRenderer> ().sprite = start_p [0];						//元に戻す
			}
		}
		else {																				//ないなら
			GetComponent <SpriteRenderer> ().sprite = start_p [0];							//元に戻す
		}
	}

	IEnumerator Flashing () {
		// Loops for the life of the component, flipping visibility after each wait of 0.5 seconds.
		while (true) {
			yield return new WaitForSeconds (0.5f);
			renderer.enabled = !renderer.enabled;
		}
	}
}
