/*
 * Waits three frames after starting, then stops the music and plays a clear sound chosen by the
 * number of lives left.
 */
using UnityEngine;
using System.Collections;

public class SimpleClear : MonoBehaviour
{
	private SoundManager smScript;	// SoundManagerスクリプトの呼び出し
	private GameManager gmScript;	// GameManagerスクリプトの呼び出し

	private void Start()
	{
		smScript = GameObject.Find("SoundManager").GetComponent<SoundManager>();	//SoundManagerスクリプトを呼び出して参照する
		gmScript = GameObject.Find("Indispensables/Managers/GameManager").GetComponent<GameManager>();	//GameManagerスクリプトを呼び出して参照する
		// The coroutine is started by name, so this string must match the method name.
		StartCoroutine("ApplauseSound");
	}

	//数フレーム待ってから残機に応じた拍手を再生する
	private IEnumerator ApplauseSound()
	{
		yield return null;  //1フレーム待つ
		yield return null;  //1フレーム待つ
		yield return null;  //1フレーム待つ

		smScript.StopBGM();
		// 45 or more lives play Clapping1, 35 to 44 play Clapping2, and 10 to 34 play ModeClearSE;
		// below 10, the music just stops.
		if (gmScript.GetLife() >= 45)       //残機が45以上の時の効果音再生
		{
			smScript.Clapping1();
		}
		else if (gmScript.GetLife() >= 35)  //残機が35以上の時の効果音再生
		{
			smScript.Clapping2();
		}
		else if (gmScript.GetLife() >= 10)  //残機が10以上の時の効果音再生
		{
			smScript.ModeClearSE();
		}
	}
}//クラスの終わり
