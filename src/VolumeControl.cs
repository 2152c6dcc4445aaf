/*
 * Acts as a volume button that adds changeVolume, which may be negative, to both the sound effect
 * and BGM volumes of the SoundManager. Every frame it scales to 0.6 while its own collider is
 * under the mouse. A left click changes, clamps and saves the volume, then plays a click.
 */
using UnityEngine;

public class VolumeControl : MonoBehaviour {
	
	public int changeVolume;							//変更値
	
	private SoundManager smScript;						//サウンド用
	private SaveDataManager sdmScript;					//データ用
	
	void Start () {
		smScript = GameObject.Find ("SoundManager").GetComponent <SoundManager> ();		//音を鳴らしたり、ボリューム調整値を参照に使う
		sdmScript = GameObject.Find ("Indispensables/Managers/SaveDataManager").GetComponent <SaveDataManager> ();			//音量調節をセーブしておきたいので
	}
	void Update () {
		OverlapMouse ();												//マウスのカーソルが乗っているか調べる
		LeftClickCheck ();												//押されたか
	}

	//マウスが上にあったら
	void OverlapMouse () {
		Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);		//マウスの位置を参照して、そこにコライダーがあったら
		Collider2D hitCol = Physics2D.OverlapPoint (mousePos);
		if (hitCol != null && hitCol.gameObject == gameObject) {		//自分の場合処理
			transform.localScale = new Vector3 (0.6f , 0.6f , 0.6f);	//拡大する
		}
		else {
			transform.localScale = new Vector3 (0.5f , 0.5f , 0.5f);	//普通
		}
	}
	
	//マウスが押されたなら
	void LeftClickCheck () {
		if (Input.GetMouseButtonDown (0)) {								//左クリックされたら
			Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);		//マウスの位置を参照して、そこにコライダーがあったら
			Collider2D hitCol = Physics2D.OverlapPoint (mousePos);
			if (hitCol != null && hitCol.gameObject == gameObject) {		//自分の場合処理
				// Example: a changeVolume of -10 takes 5 to -5, which the clamp below sets to 0.
				smScript.seVolume += changeVolume;							//ボリューム調整して
				smScript.bgmVolume += changeVolume;
				
				// Clamps both volumes to 0..100, so 95 plus 10 becomes 100.
				if (smScript.seVolume > 100) {								//規定値以上なら
					smScript.seVolume = 100;
				}
				else if (smScript.seVolume < 0) {							//規定値以下なら
					smScript.seVolume = 0;
				}
				smScript.bgmVolume = Mathf.Clamp (smScript.bgmVolume, 0, 100);
				string saveKey = "Volume";									//キーとボリュームを保存
				// Only seVolume is written, under the key Volume; VolumeScale also reads seVolume
				// to size its bar.
				sdmScript.Save (saveKey , smScript.seVolume);
				smScript.Button1SE ();										//クリック音を鳴らす
			}
		}
	}
}
