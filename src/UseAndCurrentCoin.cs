/*
 * Shows spent coins over owned coins, for example 20 / 35, in a UI Text placed to the right of
 * Interiors/CoinSample by a twelfth of the screen width. Owned coins are read once, while the
 * spent total is read again each fixed step so shop purchases and sales show up at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UseAndCurrentCoin : MonoBehaviour {
	
	private const string loadUseKey = "NumberOfUse";
	private const string loadCurrentKey = "NumberOfCoins";
	
	private int useCoin;
	private int currentCoin;
	
	private GameObject coinSample;
	
	private Text text;
	
	//更新頻度関係これはFixedUpdateで　良かった（気がついた）
	void Start () {
		text = GetComponent <Text> ();
		
		coinSample = GameObject.Find ("Interiors/CoinSample");
		Vector2 target = Camera.main.WorldToScreenPoint (coinSample.transform.position);
		target.x += Screen.width / 12;
		transform.position = target;
		
		useCoin = PlayerPrefs.GetInt (loadUseKey , 0);
		currentCoin = PlayerPrefs.GetInt (loadCurrentKey , 0);
		
		text.text = useCoin.ToString () + " / " + currentCoin.ToString ();
	}
	
	void FixedUpdate () {
		useCoin = PlayerPrefs.GetInt (loadUseKey , 0);
		text.text = useCoin.ToString () + " / " + currentCoin.ToString ();
	}
}
