using UnityEngine;

/// <summary>
/// Added by ArrowGravity, which sets incTime and afterColor. Each physics step moves the main
/// camera's background from its colour at Start towards afterColor, t growing by incTime up to 1.
/// </summary>
public class LerpCameraColor : MonoBehaviour {
	public float incTime;			//tに足す数値
	public Color afterColor;		//変化後の色

	float t;						//変化の割合
	Color beforeColor;				//変化前の色
	Camera mainCamera;

	void Start () {
		t = 0;
		mainCamera = Camera.main;
		beforeColor = mainCamera.backgroundColor;
	}

	void FixedUpdate () {
		t = Mathf.Clamp (t + incTime, 0, 1);
		mainCamera.backgroundColor = Color.Lerp (beforeColor, afterColor, t);
	}
}
