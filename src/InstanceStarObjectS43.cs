/*
 * Each frame has an 8% chance (an integer from 0 to 99 at or above 92) of spawning a random prefab
 * from instanceObject. The prefab appears at a random x between -10 and 6 at this object's height,
 * moves down-right at (2, -6), and is destroyed after 5 seconds.
 */
using UnityEngine;

public class InstanceStarObjectS43 : MonoBehaviour {

	const int INSTANCE_NUM = 92;

	const float randomX = 6;

	public GameObject[] instanceObject;

	void Update () {

		if (Random.Range (0, 100) >= INSTANCE_NUM) {

			int rNum = Random.Range (0, instanceObject.Length);
			
			Vector3 currentPos;
			currentPos.x = Random.Range (-10, randomX);
			currentPos.y = transform.position.y;
			currentPos.z = 0;
			
			GameObject tempObject;
			tempObject = Instantiate (instanceObject [rNum], currentPos, Quaternion.identity) as GameObject;
			tempObject.rigidbody2D.velocity = new Vector2 (2, -6);
			Destroy (tempObject.gameObject, 5);
		}
	}
}
