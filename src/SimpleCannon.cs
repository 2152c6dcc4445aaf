/*
 * Every fireTime seconds, spawns fireObject at this position, scaled to objectScale and moving at
 * objectVelocity. Each shot is destroyed after 15 seconds. Fire and AdjustmentObject are virtual
 * so subclasses can change the aim.
 */
using UnityEngine;
using System.Collections;

public class SimpleCannon : MonoBehaviour {
	public float fireTime;
	public float objectScale;
	public Vector2 objectVelocity;
	public GameObject fireObject;

	void Start () {
		StartCoroutine("Fire");
	}
	
	protected virtual IEnumerator Fire () {
		while (true) {
			yield return new WaitForSeconds (fireTime);
			GameObject obj = Instantiate (fireObject, transform.position, Quaternion.identity) as GameObject;
			AdjustmentObject(ref obj);
		}
	}

	protected virtual void AdjustmentObject (ref GameObject obj) {
		// The same objectScale is used on both axes.
		obj.transform.localScale = new Vector2 (objectScale, objectScale);
		obj.rigidbody2D.velocity = new Vector2 (objectVelocity.x, objectVelocity.y);
		Destroy (obj.gameObject, 15.0f);
	}
}
