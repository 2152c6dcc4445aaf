/*
 * Toggles this block between solid and ghosted every switchTime seconds, without end. Solid means
 * the box collider is on and alpha is raised by 0.5; ghosted means the collider is off and alpha
 * is lowered by 0.5. startCol picks the first state.
 */
using UnityEngine;
using System.Collections;

public class RegularInterval : MonoBehaviour {

	public float switchTime;

	bool switchCol;
	public bool startCol;

	void Start () {
		if (!startCol) {
			// Alpha changes by relative steps, so a sprite starting at alpha 1 alternates between
			// 1 and 0.5.
			GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.5f);
			GetComponent<BoxCollider2D>().enabled = false;
		}
		switchCol = startCol;

		StartCoroutine("SwitchCollider");
	}

	IEnumerator SwitchCollider () {
		while (true) {
			yield return new WaitForSeconds(switchTime);

			switchCol = !switchCol;

			if (switchCol) {
				GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.5f);
				GetComponent<BoxCollider2D>().enabled = true;
			}
			else {
				GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.5f);
				GetComponent<BoxCollider2D>().enabled = false;
			}
		}
	}
}
