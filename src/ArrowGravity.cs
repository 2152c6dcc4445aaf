/*
 * Every waitTime seconds, while the player is alive, replaces each object tagged "Arrow" that
 * carries one of the eight listed arrow names with a fresh copy of the matching direction prefab,
 * which has physics enabled. It plays a glass-break sound when any tagged object is found. While
 * the player is not alive, every fixed step destroys all objects tagged "Item". Start also adds a
 * LerpCameraColor component aimed at a grey colour. The SoundManager reference is looked up each
 * LateUpdate until one is found.
 */
using UnityEngine;
using System.Collections;

public class ArrowGravity : MonoBehaviour {
	const int ARROWS = 4;
	public float waitTime;
	bool checkSound;
	GameManager gmScript;
	SoundManager smScript;
	/// <summary>
	/// Slots are indexed by direction, 0 up, 1 right, 2 down and 3 left, and the ReplaceArrow calls
	/// depend on this order.
	/// </summary>
	GameObject[] afterArrow = new GameObject[ARROWS];
	
	void Start () {
		// The component is added by its string name and then fetched by type to set its fade step
		// and target colour.
		gameObject.AddComponent( "LerpCameraColor" );
		GetComponent<LerpCameraColor>().incTime = 0.01f;
		GetComponent<LerpCameraColor>().afterColor = new Color( 0.6f, 0.6f, 0.6f );
		checkSound = false;
		afterArrow[0] = Resources.Load( "Prefabs/Moves/UpArrow" ) as GameObject;
		afterArrow[1] = Resources.Load( "Prefabs/Moves/RightArrow" ) as GameObject;
		afterArrow[2] = Resources.Load( "Prefabs/Moves/DownArrow" ) as GameObject;
		afterArrow[3] = Resources.Load( "Prefabs/Moves/LeftArrow" ) as GameObject;
		gmScript = (GameObject.Find( "Indispensables/Managers/GameManager" )).GetComponent( "GameManager" ) as GameManager;
		// The loop waits before its first swap, so nothing changes during the first waitTime
		// seconds.
		StartCoroutine("TransitionArrow");
	}
	
	void FixedUpdate () {
		DeleteArrow();
	}

	void LateUpdate () {
		GetSoundManagerScript();
	}

	void TransitionBasicArrow() {
		if (gmScript.alivePlayer) {
			GameObject[] Arrows = GameObject.FindGameObjectsWithTag ("Arrow");
			// The sound plays once per pass, not once per arrow. It plays whenever any object has
			// the tag, even if no name below matches.
			if (Arrows.Length != 0) {
				smScript.GlassBreak();
			}
			foreach (GameObject Arrow in Arrows) {
				if (Arrow.name == "UpArrow" || Arrow.name == "StrongUpArrow") {
					ReplaceArrow(Arrow, 0);
				} else if (Arrow.name == "RightArrow" || Arrow.name == "StrongRightArrow") {
					ReplaceArrow(Arrow, 1);
				} else if (Arrow.name == "DownArrow" || Arrow.name == "StrongDownArrow") {
					ReplaceArrow(Arrow, 2);
				} else if (Arrow.name == "LeftArrow" || Arrow.name == "StrongLeftArrow") {
					ReplaceArrow(Arrow, 3);
				}
			}
		}
	}

	void ReplaceArrow (GameObject arrow, int direction) {
		// The copy appears at the old arrow's position with no rotation. Turning isKinematic off
		// hands it over to gravity and collisions.
		GameObject afterArrowClone = Instantiate (afterArrow[direction], arrow.transform.position, Quaternion.identity) as GameObject;
		afterArrowClone.rigidbody2D.isKinematic = false;
		// Renaming removes the "(Clone)" suffix Unity adds, so the names still match the checks in
		// TransitionBasicArrow.
		afterArrowClone.name = afterArrow[direction].name;
		Destroy (arrow.gameObject);
	}

	void DeleteArrow () {
		if (!gmScript.alivePlayer) {
			GameObject[] arrows = GameObject.FindGameObjectsWithTag ("Item");
			foreach (GameObject arrow in arrows) {
				Destroy (arrow.gameObject);
			}
		}
	}

	void GetSoundManagerScript () {
		if (!checkSound) {
			GameObject soundManagerObject = GameObject.Find( "SoundManager" );
			// Once a SoundManager is found, checkSound latches and the Find call stops running.
			smScript = soundManagerObject == null ? null : soundManagerObject.GetComponent( "SoundManager" ) as SoundManager;
			if (smScript != null) {
				checkSound = true;
			}
		}
	}
	
	IEnumerator TransitionArrow () {
		while (true) {
			yield return new WaitForSeconds (waitTime);
			TransitionBasicArrow();
		}
	}
}
