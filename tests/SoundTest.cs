/*
 * Loads Title at saved volume 50 and calls SoundManager directly. It checks the logged levels:
 * Switch 0.25, GunSet 15, Title music 0.4 after bgmVolume 80, then its stop as the last line.
 */
using UnityEngine;
using Xunit;

/// <summary>Each sound at the saved volume times its correction; music through BGMManager.</summary>
public class SoundTest : GameTest {
	[Fact]
	public void SoundsPlayAtTheSavedVolumeTimesTheirCorrection() {
		PlayerPrefs.SetInt("Volume", 50);
		Engine.LoadScene("Title");
		Engine.Run(2);
		SoundManager sound = Find<SoundManager>("SoundManager");

		sound.SwitchSE();
		sound.GunSetSE();
		sound.bgmVolume = 80;
		sound.TitleBGM();
		sound.StopBGM();

		Assert.Contains("sound Switch 0.25", Engine.log);
		Assert.Contains("sound GunSet 15", Engine.log);
		Assert.Contains("play Title 0.4 loop", Engine.log);
		Assert.Equal("stop Title", Engine.log[^1]);
		NoErrors();
	}
}
