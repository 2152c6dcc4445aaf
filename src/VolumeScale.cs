/*
 * Sizes this object each fixed step by the SoundManager's seVolume divided by 100, so a volume of
 * 50 gives scale 0.5 and 100 gives full size.
 */
using UnityEngine;

public class VolumeScale : MonoBehaviour {

	private SoundManager smScript;
	
	void Start () {
		smScript = GameObject.Find ("SoundManager").GetComponent <SoundManager> ();						//サウンド音量を参照する
	}
	void FixedUpdate () {
		float scale = smScript.seVolume;																//音量調節の値を持ってきて
		scale /= 100;																					//表示倍率がわりになるように割る
		transform.localScale = new Vector3 (scale , scale , scale);										//拡大縮小する
	}
}
