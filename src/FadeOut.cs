/*
 * Fades an object in: Start lowers the material's alpha by 1, then each fixed step adds 0.05, so
 * starting from alpha 1 it takes 20 steps to become opaque again.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour {
	private float instanceSpeed;			//段階移行速度
	
	void Start () {
		instanceSpeed = 0.05f;							//初期化
		GetComponent<Renderer>().material.color -= new Color (0 , 0 , 0 , 1);	//色を段階分下げる（見えない状態にする）
	}
	
	void FixedUpdate () {
		GetComponent<Renderer>().material.color += new Color (0 , 0 , 0 , instanceSpeed);		//だんだん見えてくる
	}
}
