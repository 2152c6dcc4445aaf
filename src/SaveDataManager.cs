/*
 * Wraps PlayerPrefs integer save, load and delete, and at Start applies the saved window
 * resolution.
 */
using UnityEngine;

public class SaveDataManager : MonoBehaviour {

	void Start () {
		LoadResolution();
	}
//セーブ
	//セーブ用のストリング
	//セーブする値
	public void Save(string saveKey,int saveInt) {
		PlayerPrefs.SetInt(saveKey,saveInt);
	}

//ロード
	//ロード用のストリング
	//セーブが無い時の初期値
	public int LoadSaveData(string loadKey,int noSaveInt) {
		return PlayerPrefs.GetInt(loadKey,noSaveInt);
	}

//セーブデータを削除
	public void DeleteSaveKey(string deleteKey) {
		PlayerPrefs.DeleteKey(deleteKey);
	}

	void LoadResolution() {
		string nameResolution = "ScreenResolution";
		int screenResolution = LoadSaveData(nameResolution,1);

		// Stored values 1 to 4 pick windowed 16:9 sizes from 800×450 up to 1440×810. With no save
		// the default 1 gives 800×450, and any other value leaves the resolution unchanged.
		switch(screenResolution){
			case 1:
				Screen.SetResolution(800,450,false);
				break;
			case 2:
				Screen.SetResolution(960,540,false);
				break;
			case 3:
				Screen.SetResolution(1280,720,false);
				break;
			case 4:
				Screen.SetResolution(1440,810,false);
				break;
		}
	}
}
