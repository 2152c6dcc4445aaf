/*
 * Keeps the chosen window size as a number from 1 to 4, applies the matching resolution in
 * windowed mode and shows the matching label sprite. Start loads the four label sprites, then
 * restores the size saved under ScreenResolution. ResolutionControl buttons change resolutionSize
 * and call Changeresolution.
 */
using UnityEngine;

public class ResolutionManager : MonoBehaviour {

	private const int RESOLUTION_NUM = 4;			//解像度の数

	/// <summary>
	/// Left out of serialization, so the value comes only from the save data at Start and from
	/// ResolutionControl.
	/// </summary>
	[System.NonSerialized]
	public int resolutionSize;						//今の解像度自分
	
	private SaveDataManager sdmScript;				//セーブマネージャー参照
	
	private Sprite[] resolutionStr = new Sprite[RESOLUTION_NUM];	//表示する解像度
	
	void Start () {
		sdmScript = GameObject.Find ("Indispensables/Managers/SaveDataManager").GetComponent <SaveDataManager> ();
		
		resolutionStr [0] = Resources.Load <Sprite> ("Sprites/Strings/800x450");		//ロード
		resolutionStr [1] = Resources.Load <Sprite> ("Sprites/Strings/960x540");
		resolutionStr [2] = Resources.Load <Sprite> ("Sprites/Strings/1280x720");
		resolutionStr [3] = Resources.Load <Sprite> ("Sprites/Strings/1440x810");
		
		LoadResolutionSprite ();
	}

	//引数次第で変える
	public void Changeresolution (int size) {
		// Size n uses label index n - 1; any value outside 1 to 4 only prints an error and leaves
		// the screen and sprite as they are.
		switch (size) {
			case 1 :
				Screen.SetResolution (800 , 450 , false);
				GetComponent <SpriteRenderer> ().sprite = resolutionStr [0];
				break;
			case 2 :
				Screen.SetResolution (960 , 540 , false);
				GetComponent <SpriteRenderer> ().sprite = resolutionStr [1];
				break;
			case 3 :
				Screen.SetResolution (1280 , 720 , false);
				GetComponent <SpriteRenderer> ().sprite = resolutionStr [2];
				break;
			case 4 :
				Screen.SetResolution (1440 , 810 , false);
				GetComponent <SpriteRenderer> ().sprite = resolutionStr [3];
				break;
			default :
				print ("resolutionError");
				break;
		}
	}
	
	//記憶している解像度を探す
	private void LoadResolutionSprite () {
		string loadKey = "ScreenResolution";
		// The returned value is applied at once, so the window size is set as soon as this scene
		// starts.
		resolutionSize = sdmScript.LoadSaveData (loadKey , 1);
		Changeresolution (resolutionSize);
	}
}
