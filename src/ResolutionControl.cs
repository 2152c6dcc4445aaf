/*
 * Acts as a plus or minus button, chosen by sizeIncrement, for the ResolutionManager on its
 * parent. Every frame it scales itself to 1.1 while the cursor is over its own collider. A left
 * click steps the manager's resolutionSize by one, keeps it within 1 to RESOLUTION_NUM, saves it
 * under ScreenResolution and applies it through Changeresolution.
 */
using UnityEngine;

public class ResolutionControl : MonoBehaviour {

	private const int RESOLUTION_NUM = 4;			//縮小倍率の数

	public bool sizeIncrement;						//大きくするか
	
	private ResolutionManager rmScript;
	private SaveDataManager sdmScript;
	
	void Start () {
		rmScript = transform.parent.GetComponent <ResolutionManager> ();
		sdmScript = GameObject.Find ("Indispensables/Managers/SaveDataManager").GetComponent <SaveDataManager> ();
	}
	
	void Update () {

		OverlapMouse ();
		LeftClickCheck ();
	}
	
	void OverlapMouse () {		
		Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);		//マウスの位置を参照して、そこにコライダーがあったら

		Collider2D hitCol = Physics2D.OverlapPoint (mousePos);
		if (hitCol != null && hitCol.gameObject == gameObject) {						//自分の場合処理
			transform.localScale = new Vector3 (1.1f , 1.1f , 1.1f);					//拡大する
		}
		else {
			transform.localScale = new Vector3 (1.0f , 1.0f , 1.0f);					//普通
		}
	}
	
	void LeftClickCheck () {
		if (Input.GetMouseButtonDown (0)) {								//左クリックされたら
			Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);		//マウスの位置を参照して、そこにコライダーがあったら
			Collider2D hitCol = Physics2D.OverlapPoint (mousePos);
			if (hitCol != null && hitCol.gameObject == gameObject) {		//自分の場合処理
				if (sizeIncrement) {										//もし大きくする場合なら
					rmScript.resolutionSize ++;								//一つ大きく
				}
				else {														//縮小する場合なら
					rmScript.resolutionSize --;								//一つ小さく
				}
				
				// The clamp keeps the value to one of Changeresolution's cases: 4 plus one gives
				// 5, which is set back to 4, and 1 minus one gives 0, which is set back to 1.
				if (rmScript.resolutionSize > RESOLUTION_NUM) {				//規定値以上なら
					rmScript.resolutionSize = RESOLUTION_NUM;
				}
				else if (rmScript.resolutionSize < 1) {						//規定値以下なら
					rmScript.resolutionSize = 1;
				}
				// This is the same key ResolutionManager loads at Start, so the choice is restored
				// the next time the scene opens.
				string saveKey = "ScreenResolution";						//キーとサイズを保存
				sdmScript.Save (saveKey , rmScript.resolutionSize);
				rmScript.Changeresolution (rmScript.resolutionSize);		//調整
			}
		}
	}
}
