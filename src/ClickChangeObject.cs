using UnityEngine;

/// <summary>
/// Toggles an object between solid and ghosted on every left click: ghosted means 0.2 alpha with
/// the polygon collider off, and solid means full alpha with the collider on. firstHalfVisible
/// picks the starting mode, which Start applies once.
/// </summary>
public class ClickChangeObject : MonoBehaviour {

	public bool firstHalfVisible;

	bool halfVisible;

	SpriteRenderer mySpr;
	Color myColor;
	PolygonCollider2D myPoly;

	void Start () {
		halfVisible = firstHalfVisible;

		mySpr = GetComponent<SpriteRenderer>();
		// The original RGB is kept so that only alpha changes between modes.
		myColor = mySpr.color;
		myPoly = GetComponent<PolygonCollider2D>();

		ChangeVisibleMode();
	}

	void Update () {
		ClickChangeHalfVisible();
	}

	void ChangeVisibleMode () {
		if (halfVisible) {
			mySpr.color = new Color(myColor.r, myColor.g, myColor.b, 0.2f);
			myPoly.enabled = false;
		}
		else {
			mySpr.color = new Color(myColor.r, myColor.g, myColor.b, 1);
			myPoly.enabled = true;
		}
	}

	void ClickChangeHalfVisible () {
		if(Input.GetMouseButtonDown(0)) {
			halfVisible = !halfVisible;
			ChangeVisibleMode();
		}
	}
}
