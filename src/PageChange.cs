/*
 * Acts as a forward or back arrow between title pages 1 and 2, chosen by pageDown, by changing
 * TitleManager's titleState. CheckShouldProcessing decides whether the move is allowed. Each fixed
 * step shows an allowed arrow at full alpha and a blocked one at half alpha, and hovering enlarges
 * only an allowed arrow. A click moves the state by one, plays a click and sets the camera
 * background to the colour stored for the new page.
 */
using UnityEngine;

public class PageChange : MonoBehaviour {
	
	private const int PAGE_MAX = 2;				//ページ最大数
	
	private TitleManager tmScript;				//ステートコントロール用
	private SoundManager smScript;				//サウンド用
	
	private Color offColor;
	private Color onColor;
	
	private Camera mainCamera;
	private Color[] cameraColor = new Color[PAGE_MAX];			//ステートごとに変化するカメラの背景色を格納しておく
	
	private Vector2 offScale = new Vector2 (0.5f , 0.5f);		//拡大縮小倍率
	private Vector2 onScale = new Vector2 (0.625f , 0.625f);
	
	public bool pageDown;										//フラグでPagedownとUpかをさだめる								
	
	void Start () {
		tmScript = GameObject.Find ("Indispensables/Managers/TitleManager").GetComponent <TitleManager> ();
		smScript = GameObject.Find ("SoundManager").GetComponent <SoundManager> ();
		
		offColor = new Color (0.0f , 0.0f , 0.0f , 1.0f);
		onColor = new Color (0.0f , 0.0f , 0.0f , 0.5f);
		
		mainCamera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent <Camera> ();
		
		// Index 0 keeps the camera's colour from Start for page 1; index 1 is used for page 2.
		cameraColor[0] = mainCamera.backgroundColor;			//デフォルトカラー
		cameraColor[1] = new Color (0.9f , 0.7f , 0.7f);		//桜色
	}
	void FixedUpdate () {
		ChangeVisible ();		//色変え
	}
	
	//マウスカーソルが上に乗ったか
	void OnMouseEnter () {
		if (CheckShouldProcessing ()) {					//許可されているなら
			transform.localScale = onScale;				//拡大
		}
	}
	
	//マウスカーソルが上から出たか
	void OnMouseExit () {
		transform.localScale = offScale;				//縮小
	}
	
	//マウスカーソルがクリックされたか
	void OnMouseDown () {
		if (CheckShouldProcessing ()) {					//許可されているなら
			PushFunc ();								//押されたなら
		}
	}
	
	//このスクリプトが処理をしていいかどうか
	private bool CheckShouldProcessing () {
		if (pageDown) {								//ページ戻りの場合
			// Going back is allowed only from states above 1, for example from 2 to 1.
			if (tmScript.titleState <= 1) {			//ステートが1ページか
				return false;
			}
			return true;
		}
		else {										//ページ進むの場合
			// Going forward is allowed only below PAGE_MAX, so 1 can go to 2 but 2 cannot go
			// further.
			if (tmScript.titleState >= PAGE_MAX) {	//やるページ以上なら
				return false;
			}
			return true;
		}
	}
	
	private void ChangeVisible () {
		if (CheckShouldProcessing ()) {							//処理するなら
			gameObject.GetComponent <SpriteRenderer> ().color = offColor;			//クリックできるので通常色に
		}
		else {												//処理しないなら
			gameObject.GetComponent <SpriteRenderer> ().color = onColor;			//クリックできないので変色
		}
	}
	
	//プレイされたなら
	void PushFunc () {
		if (pageDown) {				//ページ戻りの場合
			tmScript.titleState --;		//減算する
		}
		else {						//ページ進むの場合
			tmScript.titleState ++;		//加算する
		}
		smScript.Button1SE ();		//クリック音を鳴らす
		// The index comes down to titleState - 1, so page 1 uses cameraColor[0] and page 2 uses
		// cameraColor[1].
		mainCamera.backgroundColor = cameraColor[tmScript.titleState - PAGE_MAX + 1];		//カメラ色を変更する
	}
}
