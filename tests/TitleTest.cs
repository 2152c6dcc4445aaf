/*
 * Drives the title scene with scripted input and checks its page state, sprites, saved
 * preferences, the engine's audio and window log, and scene loads. Each test loads Title, either
 * directly or through OpenPage, and feeds Do commands such as pointer moves, clicks, key holds and
 * frame waits. It then reads objects found by path. PlayerPrefs values set before loading stand in
 * for saved data.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The title's start button, pages, volume, window size, mode button, data erasing and shop button,
/// from the host's Title (800 x 450: world x, y at 400 + 45x, 225 + 45y).
/// </summary>
public class TitleTest : GameTest {
	/// <summary>
	/// Looks the manager up again on every read, so it still works after a reload. The tests expect
	/// 1 on page one, 2 on page two and 99 after the mode button.
	/// </summary>
	static int TitleState => Find<TitleManager>("Indispensables/Managers/TitleManager").titleState;

	/// <summary>
	/// Clicks the start button at world (0, -2) to reach page one. Only page 2 also clicks the next
	/// arrow at world (7, 0); any other value stops at page one.
	/// </summary>
	static void OpenPage(int page) {
		Engine.LoadScene("Title");
		Do("wait 1", "mouse 400 135", "click", "wait 1");
		if (page == 2) Do("mouse 715 225", "click", "wait 1");
	}

	[Fact]
	public void StartButtonBlinksShowsItsHoverSpriteAndClickOpensPageOne() {
		Engine.LoadScene("Title");
		SpriteRenderer button = Find<SpriteRenderer>("Indispensables/Strings/State1/StartButton");
		// Pins the blink timing: the button is shown on frame 25 and hidden on frame 26.
		Do("wait 25");
		Assert.True(button.enabled);
		Do("wait 1");
		Assert.False(button.enabled);
		Assert.Equal("Start", button.sprite.name);

		Do("mouse 400 135", "wait 1");
		Assert.Equal("StartHover", button.sprite.name);
		Do("click", "wait 1");

		Assert.Equal(1, TitleState);
		Assert.Null(GameObject.Find("State1"));
		Assert.NotNull(GameObject.Find("Indispensables/Strings/State2/ModeButton"));
		Assert.Contains("play Title 0.25 loop", Engine.log);
		Assert.Contains("sound Button1 0.375", Engine.log);
		NoErrors();
	}

	[Fact]
	public void PageArrowsStepBetweenPagesDimWhereTheyCannotGoAndGrowUnderThePointer() {
		OpenPage(1);
		SpriteRenderer back = Find<SpriteRenderer>("CurrentPage/PageBack"), next = Find<SpriteRenderer>("CurrentPage/PageNext");
		SpriteRenderer page = Find<SpriteRenderer>("CurrentPage");
		// Kept so the colour can be compared after returning to page one.
		Color first = Camera.main.backgroundColor;
		Assert.Equal(0.5f, back.color.a);
		Assert.Equal(1f, next.color.a);

		Do("mouse 715 225", "wait 1");
		Assert.Equal(0.625f, next.transform.localScale.x);
		Do("click", "wait 1");
		Assert.Equal(2, TitleState);
		Assert.Equal("Page2", page.sprite.name);
		Assert.Equal(0.9f, Camera.main.backgroundColor.r, 3);
		Assert.Equal(0.5f, next.color.a);
		Assert.Equal(1f, back.color.a);
		Assert.NotNull(GameObject.Find("Indispensables/Strings/State3/VolumeUp"));

		// The first click lands on the next arrow, which is dimmed on page two, so the state stays
		// 2. Moving off that arrow shrinks it back to 0.5.
		Do("click", "mouse 85 225", "wait 1");
		Assert.Equal(2, TitleState);
		Assert.Equal(0.5f, next.transform.localScale.x);
		Do("click", "wait 1");
		Assert.Equal(1, TitleState);
		Assert.Equal("Page1", page.sprite.name);
		Assert.Equal(first.r, Camera.main.backgroundColor.r);
		NoErrors();
	}

	[Fact]
	public void VolumeStaysWithinZeroToHundredAndIsSavedWithTheBarsScale() {
		OpenPage(2);
		SoundManager sound = Find<SoundManager>("SoundManager");
		Do("mouse 535 270");
		// Six steps up from any start above 40 would pass 100 unchecked, so this checks the clamp.
		for (int i = 0; i < 6; i++) Do("click");
		Do("wait 1");
		Assert.Equal(100, sound.seVolume);
		Assert.Equal(100, sound.bgmVolume);
		Assert.Equal(100, PlayerPrefs.GetInt("Volume", 0));
		Assert.Equal(1f, Find<Transform>("Indispensables/Strings/State3/VolumeScale").localScale.x, 3);

		// One step down from 100 gives 90, and the bar's x scale follows as volume / 100 = 0.9.
		Do("mouse 265 270", "click", "wait 1");
		Assert.Equal(90, PlayerPrefs.GetInt("Volume", 0));
		Assert.Equal(90, sound.bgmVolume);
		Assert.Equal(0.9f, Find<Transform>("Indispensables/Strings/State3/VolumeScale").localScale.x, 3);
		Assert.Contains("sound Button1 0.675", Engine.log);
	}

	[Fact]
	public void WindowSizeStaysWithinOneToFourIsSavedAndAppliedAtTheNextStart() {
		OpenPage(2);
		SpriteRenderer label = Find<SpriteRenderer>("Indispensables/Strings/State3/ResolutionManager");
		// Stepping down from size 1 keeps it at 1 and the width at 800.
		Do("mouse 265 157", "click", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("ScreenResolution", 0));
		Assert.Equal(800, Screen.width);

		Do("mouse 535 157", "click", "wait 1");
		Assert.Equal(2, PlayerPrefs.GetInt("ScreenResolution", 0));
		Assert.Equal("960x540", label.sprite.name);
		Assert.Equal("window 960x540", Engine.log[^1]);

		// After the reset, the saved size 2 is expected to be applied within the first frame of
		// the new title.
		Engine.Reset();
		Engine.LoadScene("Title");
		Do("wait 1");
		Assert.Equal(960, Screen.width);
		Assert.Equal(540, Screen.height);
	}

	[Fact]
	public void ModeButtonHandsItsStageAndLivesFadesOutAndLoadsTheStageTwoSecondsLater() {
		OpenPage(1);
		GameManager manager = Manager;
		// Lives are lowered first, so reading 5 afterwards shows that the mode button sets them.
		manager.SubstitutionLife(1);
		Do("mouse 400 270", "click", "wait 2");
		Assert.Equal(0, manager.GetStageNum());
		Assert.Equal(5, manager.GetLife());
		Assert.Equal(99, TitleState);
		Renderer fade = GameObject.Find("FadeOut(Clone)").renderer;
		Assert.InRange(fade.material.color.a, 0.01f, 0.2f);

		// Two plus 97 frames leaves the game still on Title with no stage music. The stage loads
		// on the 100th frame after the click.
		Do("wait 97");
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.DoesNotContain("play Gaming 0.25 loop", Engine.log);
		Do("wait 1");
		Assert.Equal("Stage1", Application.loadedLevelName);
		Assert.Equal(1, Manager.GetStageNum());
		Assert.Contains("play Gaming 0.25 loop", Engine.log);
		NoErrors();
	}

	[Fact]
	public void HoldingZeroFiveSecondsErasesSavedDataAndLettingGoEarlierRestartsTheCount() {
		PlayerPrefs.SetInt("Volume", 30);
		Engine.LoadScene("Title");
		Do("wait 2");
		GameObject sound = GameObject.Find("SoundManager");

		// The first hold of 200 frames is released early, so the count starts over. The second
		// hold needs 200 + 51 frames before the data is erased.
		Do("hold Alpha0", "wait 200", "release Alpha0", "wait 1", "hold Alpha0", "wait 200");
		Assert.Equal(30, PlayerPrefs.GetInt("Volume", 0));
		Do("wait 51", "release Alpha0");

		Assert.Equal(-1, PlayerPrefs.GetInt("Volume", -1));
		// The old SoundManager has been destroyed, a new one exists, and Title has been loaded
		// twice.
		Assert.True(sound == null);
		Assert.NotNull(GameObject.Find("SoundManager"));
		Assert.Equal(2, Count("scene Title"));
		NoErrors();
	}

	[Fact]
	public void ShopButtonOpensTheShopWithSpentAndOwnedCoinsAndTheEffectLevels() {
		PlayerPrefs.SetInt("StageCoin1", 1);
		// Effect level 12 is shown as a tens digit of 1 and a units digit of 2. The single stage
		// coin appears as 0 spent of 1 owned.
		PlayerPrefs.SetInt("PlayerEffectData3", 12);
		OpenPage(1);
		Do("mouse 400 112", "click", "wait 2");

		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.Contains("sound Button1 0.375", Engine.log);
		Assert.Equal("0 / 1", Find<Text>("UseAndCurrentCoin").text);
		Assert.Equal("Number2", Find<SpriteRenderer>("Effects/Effect3/UnitsDigit").sprite.name);
		Assert.Equal("Number1", Find<SpriteRenderer>("Effects/Effect3/Tens").sprite.name);
		NoErrors();
	}
}
