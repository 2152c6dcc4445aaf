/*
 * Builds objects carrying the appear, vanish, fade and solidity scripts inside PlayStage's setup
 * callback, steps the engine a set number of frames, and checks alpha, collider, renderer, tag,
 * position or logged sound counts. Block makes a box-collided object of size w by h at (x, y),
 * Alpha reads the sprite's alpha, and Shown checks alpha and collider together. Tests of a return
 * wait for Manager.alivePlayer to go false, run a few frames and check again; each test ends with
 * NoErrors.
 */
using UnityEngine;
using Xunit;

/// <summary>Objects that appear, vanish, fade or switch solidity, and come back at the thief's death.</summary>
public class AppearVanishTest : GameTest {
	static GameObject Block(string name, float x, float y, float w = 1, float h = 1) => Scenes.Solid(Scenes.Make(name, null, x, y, w, h, null, name));

	static float Alpha(GameObject o) => o.GetComponent<SpriteRenderer>().color.a;

	static void Shown(GameObject o, float alpha, bool solid) {
		// Rounds both sides to 3 decimals, which absorbs float drift from per-frame steps.
		Assert.Equal(alpha, Alpha(o), 3);
		Assert.Equal(solid, o.GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void AppearS17ShowsWhenTheThiefLandsOnItAndHidesAtHisDeath() {
		GameObject block = null;
		// Set into the floor where the thief lands.
		PlayStage(() => (block = Block("Hidden", -6, -4.25f, 1, 0.5f)).AddComponent<Appear_S17>());

		Assert.Equal(0, Alpha(block));
		Engine.Run(40);
		Assert.Equal(1, Alpha(block));
		Assert.Equal(1, Count("sound Appear 0.5"));
		RunUntil(() => !Manager.alivePlayer);
		// The block is hidden two frames after the death; the next 90 frames let the new thief
		// land, so the block shows and sounds a second time.
		Engine.Run(2);
		Assert.Equal(0, Alpha(block));
		Engine.Run(90);
		Assert.Equal(1, Alpha(block));
		Assert.Equal(2, Count("sound Appear 0.5"));
		NoErrors();
	}

	[Fact]
	public void VanishS17HidesAsAFlagWhenTheThiefPassesAndComesBackAtHisDeath() {
		GameObject block = null;
		PlayStage(() => {
			block = Block("Vanish", -3, -3.5f);
			// Set before the script is added, so the check after the death can see this tag
			// restored.
			block.tag = "Block";
			block.GetComponent<BoxCollider2D>().isTrigger = true;
			block.AddComponent<Vanish_S17>();
		});

		Engine.Run(60);
		Assert.False(block.renderer.enabled);
		Assert.Equal("Flag", block.tag);
		Assert.Equal(1, Count("sound Vanish 0.5"));
		RunUntil(() => !Manager.alivePlayer);
		Engine.Frame();
		Assert.True(block.renderer.enabled);
		Assert.Equal("Block", block.tag);
		NoErrors();
	}

	[Fact]
	public void AlivingInvisibleFadesWhileTheThiefLivesAndShowsWhileHeIsDead() {
		GameObject ghost = null;
		PlayStage(() => (ghost = Scenes.Make("Ghost", null, 2, 2, 1, 1, null, "Ghost")).AddComponent<AlivingInvisible>());

		// The alpha falls 0.04 a frame: 22 frames take 0.92 to 0.04, and one more reaches 0.
		Assert.Equal(0.92f, Alpha(ghost), 3);
		Engine.Run(22);
		Assert.Equal(0.04f, Alpha(ghost), 3);
		Engine.Run(1);
		Assert.Equal(0, Alpha(ghost), 3);
		RunUntil(() => !Manager.alivePlayer);
		Engine.Frame();
		Assert.Equal(1, Alpha(ghost));
		NoErrors();
	}

	[Fact]
	public void InvisiblePlayerHidesEachThiefThatAppears() {
		GameObject thief = PlayStage(() => Scenes.Make("Invisible").AddComponent<InvisiblePlayer>());

		Assert.False(thief.renderer.enabled);
		RunUntil(() => !Manager.alivePlayer);
		// Allows up to 100 frames for the respawn; the new Player-tagged object must differ from
		// the first and be hidden too.
		for (int i = 0; i < 100 && !Manager.alivePlayer; i++) Engine.Frame();
		GameObject next = GameObject.FindGameObjectWithTag("Player");
		Assert.NotSame(thief, next);
		Assert.False(next.renderer.enabled);
		NoErrors();
	}

	[Fact]
	public void OpacificationObjectFadesInAndTurnsSolidWhenOpaque() {
		GameObject wall = null;
		PlayStage(() => (wall = Block("Wall", 2, 2)).AddComponent<OpacificationObject>().timeAmount = 0.01f);

		Shown(wall, 0.53f, false);
		// The alpha climbs 0.01 a frame, equal to timeAmount here: 46 frames take 0.53 to 0.99,
		// and the collider turns on only at 1.
		Engine.Run(46);
		Shown(wall, 0.99f, false);
		Engine.Run(2);
		Shown(wall, 1, true);
		NoErrors();
	}

	[Fact]
	public void RegularIntervalSwitchesBetweenSolidAndFaintEverySwitchTime() {
		GameObject wall = null;
		PlayStage(() => (wall = Block("Wall", 2, 2)).AddComponent<RegularInterval>().switchTime = 1);

		Shown(wall, 1, true);
		// switchTime is in seconds and a frame is 0.02 s, so a second is 50 frames; the checks at
		// 47 and 48 frames bracket the switch.
		Engine.Run(47);
		Shown(wall, 1, true);
		Engine.Run(1);
		Shown(wall, 0.5f, false);
		NoErrors();
	}

	[Fact]
	public void ClickChangeObjectSwitchesFromFaintToSolidOnAClick() {
		GameObject wall = null;
		PlayStage(() => {
			wall = Scenes.Make("Wall", null, 2, 2, 1, 1, null, "Wall");
			// The object is made with Make rather than Block, so this gives Shown a Collider2D to
			// read.
			wall.AddComponent<PolygonCollider2D>();
			wall.AddComponent<ClickChangeObject>().firstHalfVisible = true;
		});

		Shown(wall, 0.2f, false);
		Do("click");
		Shown(wall, 1, true);
		NoErrors();
	}

	[Fact]
	public void RedBlueManagerS44SwapsWhichOfTwoObjectsIsSolidOnAClick() {
		GameObject red = null, blue = null;
		PlayStage(() => {
			RedBlueManagerS44 manager = Scenes.Make("RedBlue").AddComponent<RedBlueManagerS44>();
			manager.redObj = red = Block("Red", 2, 2);
			manager.blueObj = blue = Block("Blue", 4, 2);
		});

		Shown(red, 1, true);
		Shown(blue, 0.2f, false);
		Do("click");
		Shown(red, 0.2f, false);
		Shown(blue, 1, true);
		NoErrors();
	}

	[Fact]
	public void BreakBlockBreaksUnderTheThiefAndReturnsAfterHisDeath() {
		GameObject glass = null;
		PlayStage(() => {
			glass = Block("Glass", -6, -3, 1, 0.5f);
			glass.AddComponent<BreakBlock>().spreadGlass = Scenes.Make("Shards", null, 0, 8, 1, 1, null, "Shards");
		});

		Engine.Run(15);
		Assert.False(glass.renderer.enabled);
		Assert.False(glass.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(1, Count("sound GlassBreak 0.5"));
		Assert.Equal(new Vector3(-6, -3, 0), GameObject.Find("Shards(Clone)").transform.position);
		RunUntil(() => !Manager.alivePlayer);
		Engine.Run(3);
		Assert.True(glass.renderer.enabled);
		Assert.True(glass.GetComponent<BoxCollider2D>().enabled);
		NoErrors();
	}

	[Fact]
	public void GrowSpikeS17RaisesItsParentWhenTheThiefPassesAndLowersItAtHisDeath() {
		Transform spikes = null;
		PlayStage(() => {
			spikes = Scenes.Make("Spikes", null, -3, -5).transform;
			GameObject sensor = Block("Sensor", -3, -3.5f);
			// The parent setter keeps world position, so the sensor stays at (-3, -3.5) and moves
			// with the spikes afterwards.
			sensor.transform.parent = spikes;
			sensor.GetComponent<BoxCollider2D>().isTrigger = true;
			GrowSpike_S17 grow = sensor.AddComponent<GrowSpike_S17>();
			grow.plusT = 0.25f;
			grow.move = new Vector2(0, 1);
		});

		// Waits up to 200 frames for the first rise, which is 0.25 like plusT; ten frames later
		// the full move of 1 is done.
		for (int i = 0; i < 200 && spikes.position.y == -5; i++) Engine.Frame();
		Assert.Equal(-4.75f, spikes.position.y, 3);
		Engine.Run(10);
		Assert.Equal(-4, spikes.position.y, 3);
		RunUntil(() => !Manager.alivePlayer);
		Engine.Run(3);
		Assert.Equal(-4.5f, spikes.position.y, 3);
		Engine.Run(2);
		Assert.Equal(-5, spikes.position.y, 3);
		NoErrors();
	}

	[Fact]
	public void ObjectManagerBringsBackItemsTheThiefHidAfterHisDeath() {
		GameObject item = null;
		PlayStage(() => (item = Block("Item", -3, -3.5f)).tag = "Item");

		// Loops until the item goes inactive; the thief must still be alive afterwards.
		for (int i = 0; i < 200 && item.activeInHierarchy; i++) Engine.Frame();
		Assert.False(item.activeInHierarchy);
		Assert.True(Manager.alivePlayer);
		RunUntil(() => !Manager.alivePlayer);
		Engine.Frame();
		Assert.True(item.activeInHierarchy);
		NoErrors();
	}
}
