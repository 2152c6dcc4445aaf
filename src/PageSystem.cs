/*
 * Shows the sprite for the current title page every frame, using titleState - 1 as the index into
 * currentTitleState, and leaves the sprite unchanged while the state is 99.
 */
using UnityEngine;

public class PageSystem : MonoBehaviour {
	
	private TitleManager tmScript;			//ステートによって変えるので、チェック用
	public Sprite[] currentTitleState;		//現在のステート相応のスプライト
	
	void Start () {
		tmScript = GameObject.Find ("Indispensables/Managers/TitleManager").GetComponent <TitleManager> ();		//スタートページ以外ページ送り矢印が出てくるので
	}
	
	void Update () {
		if (tmScript.titleState != 99) {
			GetComponent <SpriteRenderer> ().sprite = currentTitleState [tmScript.titleState - 1];		//スプライトを見合った形に
		}
	}
}
