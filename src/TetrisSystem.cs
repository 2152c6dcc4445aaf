/*
 * Drops groups of instanceObjectNum fallObject copies from a random X between minX and maxX at
 * height insPosY. It drops firstInstance groups at Start and then one group every baseFallTime
 * seconds. Each piece gets fallObjectVelocity and is destroyed after deleteTime. Within a group,
 * each next piece is placed one piece-width right or one piece-height up at random, so the group
 * forms a connected staircase-like shape.
 */
using UnityEngine;

public class TetrisSystem : MonoBehaviour {
	public int firstInstance;
	public int instanceObjectNum;
	public float baseFallTime;
	public float minX;
	public float maxX;
	public float insPosY;
	public float deleteTime;
	public GameObject fallObject;
	public Vector2 fallObjectVelocity;
	float fallTime;
	Vector2 fallObjectSize;

	void Start () {
		fallTime = 0.0f;
		// Piece size comes from the prefab's sprite bounds and scale (a prefab's renderer has no
		// bounds) and is used as the step between pieces.
		fallObjectSize = Vector3.Scale (fallObject.GetComponent<SpriteRenderer> ().sprite.bounds.size, fallObject.transform.localScale);
		for (int i=0; i<firstInstance; ++i) {
			InstanceFallObjects();
		}
	}
	
	void FixedUpdate () {
		if (fallTime >= baseFallTime) {
			// Subtracting rather than zeroing keeps the overshoot, so the timing does not drift.
			fallTime -= baseFallTime;
			InstanceFallObjects();
		}
		fallTime += Time.fixedDeltaTime;
	}

	void InstanceFallObjects () {
		float resultX = Random.Range(minX, maxX);
		Vector2 insPos = new Vector2 (resultX, insPosY);
		Vector2 insVec = new Vector2 (fallObjectVelocity.x, fallObjectVelocity.y);
		for (int i=0; i<instanceObjectNum; ++i) {
			GameObject fallObj = Instantiate (fallObject, insPos, Quaternion.identity) as GameObject;
			fallObj.rigidbody2D.velocity = insVec;
			Destroy (fallObj.gameObject, deleteTime);
			// The integer Random.Range excludes its upper bound, so rand is 0 or 1. For example,
			// with size (1,1), a start at (3,5) and rolls 0, 1, 0, four pieces land at (3,5),
			// (4,5), (4,6) and (5,6).
			int rand = Random.Range (0, 2);
			if (rand == 0) {
				insPos.x += fallObjectSize.x;
			} else {
				insPos.y += fallObjectSize.y;
			}
		}
	}
}
