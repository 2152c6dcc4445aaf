/*
 * Plays the title, the shop and a stage through scripted input and checks the coin and effect
 * values saved in PlayerPrefs against the texts, sprites and alphas on screen. The first test
 * collects the stage's coin and then reads the title's counters; the second buys and sells one
 * level with a single coin; the third saves five effect levels and reads the thief's resulting
 * movement values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The stage's coin, the title's totals, and the shop's effects on the thief.</summary>
public class CoinShopTest : GameTest {
	[Fact]
	public void TheStagesCoinIsSavedAndTheTitleShowsTheTotalTheModesCountAndItsMark() {
		Engine.LoadScene("Title");
		Text check = Find<Text>("Indispensables/Strings/State2/CoinCheck");
		Do("wait 1");
		Assert.Equal("0/1", check.text);
		Assert.Null(GameObject.Find("CoinComplete(Clone)"));

		PlayStage();
		Do("mouse 310 68", "click", "wait 100");
		Assert.Contains("sound Coin 0.375", Engine.log);
		Assert.Null(GameObject.Find("Coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("StageCoin1", 0));

		Do("hold Alpha9", "key Alpha8", "release Alpha9", "mouse 400 135", "click", "wait 1");
		Assert.Equal("1", Find<Text>("Indispensables/Strings/State2/CoinCounter").text);
		Assert.Equal(1, PlayerPrefs.GetInt("NumberOfCoins", 0));
		Assert.Equal("1/1", Find<Text>("Indispensables/Strings/State2/CoinCheck").text);
		Assert.NotNull(GameObject.Find("ModeButton/CoinComplete(Clone)"));
		NoErrors();
	}

	[Fact]
	public void BuyingRaisesAnEffectWhileTheCoinsLeftCoverItAndSellingLowersIt() {
		// With one coin, buying level 1 spends it all: the text reads 1 / 1, buy fades to 0.5 and
		// sell turns full.
		PlayerPrefs.SetInt("NumberOfCoins", 1);
		Engine.LoadScene("Shop");
		Do("wait 2");
		SpriteRenderer buy = Find<SpriteRenderer>("Effects/Effect0"), sell = Find<SpriteRenderer>("Effects/Effect0/EffectSell");
		Text coins = Find<Text>("UseAndCurrentCoin");
		Assert.Equal(1f, buy.color.a);
		Assert.Equal(0.5f, sell.color.a);

		Do("mouse 130 270", "wait 1");
		Assert.Equal("BuyArrowOn", buy.sprite.name);
		// Two clicks, each followed by a frame, give one level and one coin sound.
		Do("click", "wait 1", "click", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerEffectData0", 0));
		Assert.Equal("1 / 1", coins.text);
		Assert.Equal("Number1", Find<SpriteRenderer>("Effects/Effect0/UnitsDigit").sprite.name);
		Assert.Equal(0.5f, buy.color.a);
		Assert.Equal(1f, sell.color.a);
		Assert.Equal(1, Count("sound Coin 0.2"));

		Do("mouse 130 180", "click", "wait 1", "click", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerEffectData0", -1));
		Assert.Equal("0 / 1", coins.text);
		Assert.Equal(0.5f, sell.color.a);
		Assert.Equal(1f, buy.color.a);
		NoErrors();
	}

	[Fact]
	public void TheThiefsSpeedForcesAndDodgesFollowTheBoughtLevels() {
		int[] levels = { 3, 2, 2, 1, 4 };
		// Saves levels 3, 2, 2, 1 and 4 for effects 0 to 4 before PlayStage; the asserts below are
		// the values these levels yield.
		for (int i = 0; i < levels.Length; i++) PlayerPrefs.SetInt("PlayerEffectData" + i, levels[i]);
		GameObject thief = PlayStage();
		Engine.Run(40);
		PlayerMove move = thief.GetComponent<PlayerMove>();
		Assert.Equal(4.2f, thief.rigidbody2D.velocity.x, 3);
		Assert.Equal(315f, move.lightForce);
		Assert.Equal(515f, move.strongForce);
		Assert.Equal(4, move.avoidDead);
	}
}
