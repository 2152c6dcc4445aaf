using UnityEngine;

/// <summary>
/// BGM player on the PlayBGM prefab, the sibling of SEManager under the SoundManager. Clips are
/// loaded in Awake; the volume is the parent SoundManager's bgmVolume (0 to 100) times the
/// correction, e.g. 50 with 0.5 plays at 0.25.
/// </summary>
public class BGMManager : MonoBehaviour {
	AudioSource audioSource;		//オーディオソース

	[System.NonSerialized]public AudioClip titleBGM;		//タイトルのBGM
	[System.NonSerialized]public AudioClip gamingBGM;		//ゲーム中のBGM

	void Awake() {
		titleBGM	= Resources.Load("Sounds/BGM/Title") as AudioClip;
		gamingBGM	= Resources.Load("Sounds/BGM/Gaming") as AudioClip;
		audioSource = GetComponent<AudioSource>();
	}

	//ループ再生
	//引数1は鳴らしたいBGM
	//引数2は補正
	public void PlayBGM(AudioClip BGM , float correction) {
		SoundManager smScript = transform.parent.GetComponent<SoundManager>();
		audioSource.clip = BGM;
		audioSource.loop = true;
		audioSource.volume = smScript.bgmVolume / 100f * correction;
		audioSource.Play();
	}

	//再生中のBGM中止
	public void StopBGM() {
		audioSource.Stop();
	}
}
