/*
 * Every insTime seconds, spawns insNum copies of block near this object, parents them here, and
 * sends them sideways at blockSpeedX. Each copy is scaled to insScale, untagged, and destroyed
 * after 30 seconds.
 */
using UnityEngine;
using System.Collections;

public class InsBlock : MonoBehaviour {
	const float DESTROY_TIME = 30.0f;
	const float NULL_SPEED = 0.0f;
	public GameObject block;
	public int insNum; 
	public float maxRandom;
	public float minRandom;
	public float blockSpeedX;
	public float insTime;
	public Vector2 insScale;

	void Start () {
		StartCoroutine("InsBlocks");
	}
	
	void FixedUpdate () {
	}

	void InsObject () {
		for (int i=0; i<insNum; ++i) {
			// X and Y offsets are drawn separately from the same minRandom–maxRandom range, so
			// spawns fill a square around this object.
			float farX = transform.position.x + Random.Range(minRandom, maxRandom);
			float farY = transform.position.y + Random.Range(minRandom, maxRandom);
			GameObject objBlock = Instantiate(block, new Vector3(farX, farY, 0.0f), Quaternion.identity) as GameObject;
			Destroy(objBlock.gameObject, DESTROY_TIME);
			// Parenting keeps the world position, but insScale, set next, is then relative to this
			// object's scale.
			objBlock.transform.parent = transform;
			objBlock.rigidbody2D.velocity = new Vector2(blockSpeedX, NULL_SPEED);
			objBlock.transform.localScale = insScale;
			objBlock.tag = "Untagged";
		}
	}

	IEnumerator InsBlocks() {
		while (true) {
			yield return new WaitForSeconds(insTime);
			InsObject();
		}
	}
}
