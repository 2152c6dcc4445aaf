using UnityEngine;

/// <summary>
/// Added by RingSpikeS51 to each trail copy, which sets alphaReduction. Each physics step lowers the
/// sprite's alpha by that much, and the copy is destroyed once it is invisible.
/// </summary>
public class Disappearance : MonoBehaviour {
	public float alphaReduction;	//一回で下げるアルファ値

	SpriteRenderer sr;

	void Start () {
		sr = GetComponent<SpriteRenderer>();
	}

	void FixedUpdate () {
		sr.color -= new Color (0, 0, 0, alphaReduction);
		if (sr.color.a <= 0) {
			Destroy (gameObject);
		}
	}
}
