/*
 * Rotates this object about its Z axis by rolSpd degrees each physics step, clockwise when
 * rolRight is set and counter-clockwise otherwise.
 */
using UnityEngine;

public class RolBlock : MonoBehaviour {

	public float rolSpd;
	public bool rolRight;

	// Use this for initialization
	/********************************************/
	void Start () {
	
	}

	/********************************************/
	void FixedUpdate () {
	
		// 回転方向によって速度を変化させる.
		if (rolRight) {
			transform.Rotate (0, 0, -rolSpd);
		} else {
			transform.Rotate (0, 0, rolSpd);
		}
	}
}
