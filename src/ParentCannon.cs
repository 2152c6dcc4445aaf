/*
 * A SimpleCannon variant that aims each shot away from the parent's centre, along the line through
 * this cannon. Speed is scaled per axis by objectVelocity, and each shot is destroyed after 10
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class ParentCannon : SimpleCannon {
	
	void Start () {
		StartCoroutine("Fire");
	}
	
	protected virtual void AdjustmentObject (ref GameObject obj) {
		obj.transform.localScale = new Vector2 (objectScale, objectScale);
		Vector2 vector;
		//キャノンの親オブジェクトを拾得
		Vector2 parentPos = transform.parent.transform.position;
		
		//角度計算
		float rad = Mathf.Atan2(transform.position.y - parentPos.y, transform.position.x - parentPos.x);
		// For example, a cannon directly above its parent gives rad = π/2, which yields the
		// velocity (0, objectVelocity.y).
		vector.x = Mathf.Cos(rad) * objectVelocity.x;
		vector.y = Mathf.Sin(rad) * objectVelocity.y;
		obj.rigidbody2D.velocity = vector;
		Destroy (obj.gameObject, 10.0f);
	}

	protected virtual IEnumerator Fire () {
		while (true) {
			yield return new WaitForSeconds (fireTime);
			GameObject obj = Instantiate (fireObject, transform.position, Quaternion.identity) as GameObject;
			AdjustmentObject(ref obj);
		}
	}
}
