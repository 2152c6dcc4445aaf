/*
 * Plays Stage1, or PlayStage's stage, through engine steps and typed host commands for pointer,
 * clicks, keys and waits. It reads the log's sound lines, the tagged objects and the UI text to
 * check the countdown, walking, arrow placement, the spike, lives, game over, the goal and the
 * ending applause.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// On the host's stage: the thief appears at (-6, -2) and walks right on the floor at
/// y -3.5 towards the spike at x 0; pixel (310, 68) is just before the spike, (130, 360) high above.
/// </summary>
public class PlayTest : GameTest {
	/// <summary>
	/// Returns the names of all Arrow-tagged objects in the order the engine gives them, which the
	/// asserts compare exactly.
	/// </summary>
	static string[] Arrows() => GameObject.FindGameObjectsWithTag("Arrow").Select(a => a.name).ToArray();

	[Fact]
	public void ThiefAppearsAfterTheCountdownLandsWalksAndTurnsAtAWall() {
		Engine.LoadScene("Stage1");
		Manager.SubstitutionLife(5);
		// The thief is still absent after 51 steps and appears on the 52nd.
		Engine.Run(51);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Engine.Run(1);
		GameObject thief = GameObject.FindGameObjectWithTag("Player");
		Assert.Equal(-6f, thief.transform.position.x, 2);
		Assert.Equal(-2f, thief.transform.position.y, 1);
		Assert.Contains("sound StageStart 0.375", Engine.log);
		// With the spike and the goal switched off, he keeps walking until a wall turns him.
		GameObject.Find("Spike").SetActive(false);
		GameObject.Find("Indispensables/StartGoal/Goal").SetActive(false);
		SpriteRenderer sprite = thief.GetComponent<SpriteRenderer>();

		Engine.Run(15);
		Assert.Equal("FallRight", sprite.sprite.name);
		Engine.Run(35);
		Assert.Equal(-3.5f, thief.transform.position.y, 2);
		Assert.StartsWith("WALKRIGHT_SPRITE_", sprite.sprite.name);
		float x = thief.transform.position.x;
		// A gain of 0.8 in 10 steps is a walk of 4 units a second.
		Engine.Run(10);
		Assert.Equal(x + 0.8f, thief.transform.position.x, 2);

		Engine.Run(200);
		Assert.False(thief.GetComponent<PlayerMove>().turnRight);
		Assert.StartsWith("WALKLEFT_SPRITE_", sprite.sprite.name);
		Assert.InRange(thief.transform.position.x, 0, 7.4f);
		NoErrors();
	}

	[Fact]
	public void ArrowsAreChosenPlacedReplacedAndRemovedOnlyWhileTheThiefLives() {
		Engine.LoadScene("Stage1");
		Manager.SubstitutionLife(5);
		// A click before the thief appears places nothing.
		Do("mouse 130 360", "click", "wait 1");
		Assert.Empty(Arrows());

		Do("wait 51", "key D", "key D", "click");
		Assert.Equal(1, Count("sound Switch 0.25"));
		Do("mouse 200 360", "hold LeftShift", "click", "release LeftShift", "wait 1");
		Assert.Equal(new[] { "StrongRightArrow", "RightArrow" }, Arrows());
		Do("mouse 130 360", "key A", "click", "wait 1");
		Assert.Equal(new[] { "RightArrow", "LeftArrow" }, Arrows());
		// A right click three pixels away from an arrow still removes it.
		Do("mouse 133 363", "rclick", "wait 1");
		Assert.Equal(new[] { "RightArrow" }, Arrows());
		Assert.Equal(3, Count("sound Installation 0.25"));
		NoErrors();
	}

	[Fact]
	public void NoArrowIsPlacedAfterGameOverOrOnAStageWithDontInsArrow() {
		PlayStage();
		Manager.gameOver = true;
		Do("mouse 130 360", "click", "wait 1");
		Assert.Empty(Arrows());

		PlayStage(() => Scenes.Make("Ban").AddComponent<DontInsArrow>());
		Do("mouse 130 360", "key D", "click", "wait 1");
		Assert.Empty(Arrows());
		Assert.Equal(0, Count("sound Switch 0.25"));
	}

	[Fact]
	public void TouchingAnArrowUsesItUpAndPushesTheThiefHarderForAStrongOne() {
		float Peak(bool strong) {
			GameObject thief = PlayStage();
			Do("mouse 310 68", strong ? "wait 0" : "hold LeftShift", "click", "release LeftShift");
			// Clamp(y, peak, 10) never lowers peak and caps it at 10, so peak ends as the highest
			// y reached, counting from -5.
			float peak = -5;
			for (int i = 0; i < 150; i++) {
				Engine.Frame();
				peak = Mathf.Clamp(thief.transform.position.y, peak, 10);
			}
			Assert.Empty(Arrows());
			return peak;
		}

		// The strong push lifts him into 1 to 2; the plain one only into -2 to -1.2.
		Assert.InRange(Peak(strong: true), 1, 2);
		Assert.InRange(Peak(strong: false), -2, -1.2f);
		Assert.Equal(2, Count("sound Force 0.25"));
		NoErrors();
	}

	[Fact]
	public void TheSpikeCostsOneLifeClearsTheArrowsAndTheThiefComesBackASecondLater() {
		GameObject thief = PlayStage();
		Text life = Find<Text>("Indispensables/UI/RemainingPlayerLife");
		Do("mouse 130 360", "click", "wait 1");
		Assert.Equal("05", life.text);

		// Unity's == makes a destroyed thief equal null. He returns on the 51st step after his
		// death, about a second later.
		RunUntil(() => thief == null);
		Engine.Run(50);
		Assert.Equal(4, Manager.GetLife());
		Assert.Equal("04", life.text);
		Assert.Empty(Arrows());
		Assert.Equal(1, Count("sound Death 0.375"));
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Engine.Run(1);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
		Assert.Equal(2, Count("sound StageStart 0.375"));
		NoErrors();
	}

	[Fact]
	public void ABoughtDodgeIsSpentBeforeALife() {
		// The flag is set before loading so the manager can read it. The spike then spends that
		// dodge: lives stay at 5 and avoidDead drops to 0.
		PlayerPrefs.SetInt("PlayerEffectData4", 1);
		GameObject thief = PlayStage();
		Engine.Run(100);
		Assert.Equal(5, Manager.GetLife());
		Assert.Equal(0, thief.GetComponent<PlayerMove>().avoidDead);
		Assert.Contains("sound Appear 0.5", Engine.log);
	}

	[Fact]
	public void AtNoLivesTheGameIsOverThenTitleAndEightWithNineHeldReturnsToTheTitle() {
		PlayStage();
		// With one life left, the spike death ends the game.
		Manager.SubstitutionLife(1);
		Engine.Run(150);
		Assert.Equal(0, Manager.GetLife());
		Assert.True(Manager.gameOver);
		Assert.Equal("", Find<Text>("Indispensables/UI/RemainingPlayerLife").text);
		Assert.NotNull(GameObject.Find("GameOver(Clone)"));
		Assert.Equal(1, Count("sound GameOver 0.5"));
		Engine.Run(100);
		Assert.NotNull(GameObject.Find("Title(Clone)"));
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));

		// Pressing 8 while 9 is held goes back to the Title scene.
		Do("hold Alpha9", "key Alpha8", "release Alpha9");
		Assert.Equal("Title", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void AnArrowOverTheSpikeBringsTheThiefToTheGoalAndTheNextStageTwoSecondsLater() {
		PlayStage();
		Do("mouse 310 68", "click");
		RunUntil(() => Engine.log.Contains("sound Goal 0.5"));
		Assert.True(Manager.stageClear);
		Assert.Equal(5, Manager.GetLife());
		// The next stage loads on the 100th step after the goal sound, two seconds later, and the
		// stage number becomes 2.
		Engine.Run(99);
		Assert.Equal("Test", Application.loadedLevelName);
		Engine.Run(1);
		Assert.Equal("Stage2", Application.loadedLevelName);
		Assert.Equal(2, Manager.GetStageNum());

		Do("hold Alpha9", "key Alpha8", "release Alpha9");
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Equal(0, Manager.GetStageNum());
		NoErrors();
	}

	[Fact]
	public void SimpleClearStopsTheMusicAndApplaudsByLivesLeft() {
		Engine.RegisterScene("Ending", () => {
			Scenes.Stage();
			Scenes.Make("Clear").AddComponent<SimpleClear>();
		});
		// Each case resets the engine and reloads the ending. The last log line must be the
		// applause for that many lives, and at 9 nothing follows the music stop.
		foreach ((int lives, string applause) in new[] { (45, "sound ClappingHand1 1"), (35, "sound ClappingHand2 0.375"), (10, "sound Applause 0.5"), (9, "stop (none)") }) {
			Engine.Reset();
			Engine.LoadScene("Ending");
			Manager.SubstitutionLife(lives);
			Engine.Run(4);
			Assert.Contains("stop (none)", Engine.log);
			Assert.Equal(applause, Engine.log[^1]);
		}
	}
}
