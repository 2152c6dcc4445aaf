/*
 * On Start, finds the MouseManager and sets its banCreateArrow flag to block arrow creation.
 */
using UnityEngine;

public class DontInsArrow : MonoBehaviour {
	MouseManager mmScript;

	void Start () {
		//mmScriptを拾得
		mmScript = (GameObject.Find ("Indispensables/Managers/MouseManager")).GetComponent ("MouseManager") as MouseManager;
		//マウス操作禁止
		mmScript.banCreateArrow = true;
	}
}
