/*
 * Each frame, moves the object to the mouse's world position, with Z set to 0.
 */
using UnityEngine;

public class TrackingMouse : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
		Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		mousePos.z = 0.0f;
		transform.position = mousePos;
	}
}
