/*
 * Builds each spawner inside PlayStage's scene builder, so it works from load through the 53 start
 * steps, and hands it a template made with Body or Scenes.Make. Copies are found by the "(Clone)"
 * suffix Unity gives instantiated objects. Their counts, positions, velocities, scales and
 * lifetimes are worked out from the spawner's fields at 0.02 s a step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Spawners and shooters place their copies where and when their scripts say, moving and timed out.</summary>
public class SpawnerTest : GameTest {
	/// <summary>
	/// Makes a template with a kinematic body, so copies move only by the velocity they are given.
	/// </summary>
	static GameObject Body(string name, float x = 0, float y = 8, float w = 1, float h = 1, string tag = null) {
		GameObject o = Scenes.Make(name, null, x, y, w, h, tag, name);
		o.AddComponent<Rigidbody2D>().isKinematic = true;
		return o;
	}

	/// <summary>
	/// Returns the copies of any named template in Engine.Objects order; the indexed asserts below
	/// take index 0 as the earliest.
	/// </summary>
	static GameObject[] Clones(params string[] names) => Engine.Objects.Where(o => names.Any(n => o.name == n + "(Clone)")).ToArray();

	/// <summary>
	/// Hides the base helper to default to a tighter 0.01 tolerance.
	/// </summary>
	static new void Near(float x, float y, Vector2 actual, float tolerance = 0.01f) => GameTest.Near(x, y, actual, tolerance);

	[Fact]
	public void SimpleCannonFiresEveryFireTimeAndEachShotLasts15Seconds() {
		PlayStage(() => {
			SimpleCannon cannon = Scenes.Make("Cannon", null, 2, 3).AddComponent<SimpleCannon>();
			cannon.fireTime = 0.5f;
			cannon.objectScale = 0.5f;
			cannon.objectVelocity = new Vector2(-3, 1);
			cannon.fireObject = Body("Shot");
		});

		// At one shot every 0.5 s, two shots fit in the 53 steps, and the newer has moved two
		// steps, 0.04 s, along (-3, 1). The older is alive 720 steps later and gone 5 steps after
		// that, matching 15 s, or 750 steps, from its firing.
		GameObject[] shots = Clones("Shot");
		Assert.Equal(2, shots.Length);
		Near(2 - 3 * 0.04f, 3 + 0.04f, shots[1].transform.position);
		Near(-3, 1, shots[1].rigidbody2D.velocity);
		Near(0.5f, 0.5f, shots[1].transform.localScale);
		Engine.Run(720);
		Assert.True(shots[0] != null);
		Engine.Run(5);
		Assert.True(shots[0] == null);
		NoErrors();
	}

	[Fact]
	public void ParentCannonFiresOutwardFromItsParentAndEachShotLasts10Seconds() {
		PlayStage(() => {
			Transform parent = Scenes.Make("Base", null, 1, 1).transform;
			ParentCannon cannon = Scenes.Make("Cannon", parent, 2, 2).AddComponent<ParentCannon>();
			cannon.fireTime = 1;
			cannon.objectScale = 2;
			cannon.objectVelocity = new Vector2(4, 2);
			cannon.fireObject = Body("Shot");
		});

		// With fireTime 1 there is one shot. Its velocity is objectVelocity scaled, component by
		// component, by the unit direction from the parent to the cannon, here (0.7071, 0.7071).
		// It lasts 10 s.
		GameObject shot = Assert.Single(Clones("Shot"));
		Near(4 * 0.7071f, 2 * 0.7071f, shot.rigidbody2D.velocity);
		Near(2, 2, shot.transform.localScale);
		Engine.Run(495);
		Assert.True(shot != null);
		Engine.Run(5);
		Assert.True(shot == null);
		NoErrors();
	}

	[Fact]
	public void InsBlockSpawnsUntaggedChildBlocksAroundItAtEachInsTime() {
		InsBlock spawner = null;
		PlayStage(() => {
			spawner = Scenes.Make("Spawner", null, 3, 2).AddComponent<InsBlock>();
			spawner.block = Body("Block", tag: "Block");
			spawner.insNum = 3;
			spawner.minRandom = -1;
			spawner.maxRandom = 1;
			spawner.blockSpeedX = -2;
			spawner.insTime = 1;
			spawner.insScale = new Vector2(2, 0.5f);
		});

		// Each block is a child of the spawner and untagged, though the template is tagged Block.
		// Each has moved two steps at -2, which is -0.08, sits within 1 of the spawner at its own
		// random x, and lasts about 30 s.
		GameObject[] blocks = Clones("Block");
		Assert.Equal(3, blocks.Length);
		foreach (GameObject block in blocks) {
			Assert.Same(spawner.transform, block.transform.parent);
			Assert.Equal("Untagged", block.tag);
			Near(-2, 0, block.rigidbody2D.velocity);
			Near(2, 0.5f, block.transform.localScale);
			Near(3 - 0.08f, 2, block.transform.position, 1.001f);
		}
		Assert.Equal(3, blocks.Select(b => b.transform.position.x).Distinct().Count());
		Engine.Run(1490);
		Assert.True(blocks[0] != null);
		Engine.Run(10);
		Assert.True(blocks[0] == null);
		NoErrors();
	}

	[Fact]
	public void TetrisSystemDropsChainedGroupsAtStartAndEachBaseFallTime() {
		PlayStage(() => {
			TetrisSystem tetris = Scenes.Make("Tetris").AddComponent<TetrisSystem>();
			tetris.firstInstance = 2;
			tetris.instanceObjectNum = 3;
			tetris.baseFallTime = 0.5f;
			tetris.minX = -4;
			tetris.maxX = 4;
			tetris.insPosY = 6;
			tetris.deleteTime = 2;
			Engine.RegisterAsset("Prefabs/Piece", () => Body("Piece", 0, 8, 0.5f, 0.5f));
			tetris.fallObject = Resources.Load("Prefabs/Piece") as GameObject;
			tetris.fallObjectVelocity = new Vector2(0, -3);
		});

		GameObject[] pieces = Clones("Piece");
		// Two groups at start plus one more every 0.5 s, at steps 25 and 50, make four groups of
		// three. A group's first piece lies between minX and maxX, and each next piece sits 0.5
		// right of or above the one before, never both.
		Assert.Equal(12, pieces.Length);
		for (int i = 0; i < pieces.Length; i++) {
			Vector2 p = pieces[i].transform.position;
			Near(0, -3, pieces[i].rigidbody2D.velocity);
			if (i % 3 == 0) Assert.InRange(p.x, -4, 4);
			else {
				Vector2 step = p - (Vector2)pieces[i - 1].transform.position;
				Assert.Equal(0.5f, step.x + step.y, 3);
				Assert.Equal(0, step.x * step.y, 3);
			}
		}
		// The first piece has fallen at 3 a second for all 53 steps from insPosY 6: 6 - 3 × 0.02 ×
		// 53 = 2.82.
		Assert.Equal(6 - 3 * 0.02f * 53, pieces[0].transform.position.y, 3);
		// pieces[5], from a start group, lasts deleteTime 2 s: it is alive at step 98 and gone by
		// 103.
		Engine.Run(45);
		Assert.True(pieces[5] != null);
		Engine.Run(5);
		Assert.True(pieces[5] == null);
		NoErrors();
	}

	[Fact]
	public void InstanceDeathObjectMarksTheThiefEveryInstanceTimeAndClearsThemAtHisDeath() {
		InstanceDeathObject spawner = null;
		GameObject thief = PlayStage(() => {
			spawner = Scenes.Make("Spawner").AddComponent<InstanceDeathObject>();
			spawner.instanceTime = 0.5f;
			spawner.instanceObject = Scenes.Make("Mark", null, 0, 8, 1, 1, null, "Mark");
		});

		// The marks are children of the spawner. The first appears at the thief and a second 25
		// steps (0.5 s) later; there are three at his death, and none one step after.
		RunUntil(() => spawner.transform.childCount > 0);
		GameObject mark = Assert.Single(Clones("Mark"));
		Near(thief.transform.position.x, thief.transform.position.y, mark.transform.position, 0.15f);
		Engine.Run(25);
		Assert.Equal(2, spawner.transform.childCount);
		RunUntil(() => !Manager.alivePlayer);
		Assert.Equal(3, spawner.transform.childCount);
		Engine.Frame();
		Assert.Equal(0, spawner.transform.childCount);
		NoErrors();
	}

	[Fact]
	public void InstanceStarObjectS43RainsRandomStarsThatLast5Seconds() {
		PlayStage(() => Scenes.Make("Sky", null, 0, 6).AddComponent<InstanceStarObjectS43>().instanceObject = new[] { Body("Star"), Body("Moon") });

		// Both templates are used, and 2 to 8 copies appear within 53 steps, all falling at (2,
		// -6). Tracing a copy back up to y 6 moves it left by (6 - y) / 3, and that x must lie
		// between -10 and 6.
		GameObject[] early = Clones("Star", "Moon");
		Assert.InRange(early.Length, 2, 8);
		foreach (GameObject star in early) {
			Vector2 p = star.transform.position;
			Near(2, -6, star.rigidbody2D.velocity);
			Assert.InRange(p.x - (6 - p.y) / 3, -10, 6);
		}
		Engine.Run(190);
		Assert.All(early, star => Assert.True(star != null));
		Engine.Run(60);
		Assert.All(early, star => Assert.True(star == null));
		Assert.NotEmpty(Clones("Star"));
		Assert.NotEmpty(Clones("Moon"));
		NoErrors();
	}

	[Fact]
	public void InsHindranceS52FillsFourRowsOfSevenFromTheTopLeftAlternating() {
		Engine.RegisterAsset("Prefabs/Red", () => Scenes.Make("Red", null, 0, 8, 2, 1, null, "Red"));
		Engine.RegisterAsset("Prefabs/Blue", () => Scenes.Make("Blue", null, 0, 8, 2, 1, null, "Blue"));
		PlayStage(() => Scenes.Make("Hindrance").AddComponent<InsHindranceS52>().hindranceObject = new[] {
			Resources.Load("Prefabs/Red") as GameObject, Resources.Load("Prefabs/Blue") as GameObject });

		// The copies alternate Red and Blue in rows of seven. Columns are 2 apart from x -80/9 + 1
		// and rows 1 apart down from y 4.5, so copy 9 is Blue at row 1, column 2: (-80/9 + 5,
		// 3.5).
		GameObject[] grid = Clones("Red", "Blue");
		Assert.Equal(28, grid.Length);
		for (int i = 0; i < 28; i++) {
			Assert.Equal(i % 2 == 0 ? "Red(Clone)" : "Blue(Clone)", grid[i].name);
			Near(-80f / 9 + 1 + 2 * (i % 7), 4.5f - i / 7, grid[i].transform.position);
		}
		NoErrors();
	}

	[Fact]
	public void ArrowShotS42FollowsThePointerAndShootsArrowsLeftWhileHeld() {
		ArrowShotS42 shooter = null;
		PlayStage(() => {
			// A wall before the spike keeps the thief alive, so no death clears the arrows.
			Scenes.Solid(Scenes.Make("Pen", null, -2, -3, 1, 2, "Block"));
			shooter = Scenes.Make("Shooter", null, 6, 0).AddComponent<ArrowShotS42>();
			shooter.upArrow = Resources.Load("Prefabs/Moves/UpArrow") as GameObject;
		});

		// Over the left wall, where MouseManager places no arrow of its own.
		Do("mouse 10 440");
		// Holding the button for 50 steps shoots 20 arrows. The first has moved 54 steps at -12
		// from x 7.5, and it is gone between 144 and 154 steps of age, about 3 s.
		Engine.PressMouse(0);
		Engine.Run(50);
		Engine.ReleaseMouse(0);
		Engine.Run(5);
		Near(6, 4, shooter.transform.position);
		GameObject[] arrows = Engine.Objects.Where(o => o.name == "UpArrow").ToArray();
		Assert.Equal(20, arrows.Length);
		Assert.Equal(20, Count("sound Installation 0.25"));
		Near(-12, 0, arrows[0].rigidbody2D.velocity);
		Near(7.5f - 12 * 0.02f * 54, 4, arrows[0].transform.position);
		Engine.Run(90);
		Assert.True(arrows[0] != null);
		Engine.Run(10);
		Assert.True(arrows[0] == null);
		NoErrors();
	}

	[Fact]
	public void RingSpikeS51CirclesARectangleLeavingATrailThatFadesOut() {
		GameObject ring = null;
		PlayStage(() => {
			ring = Body("Ring", -5, 3);
			ring.AddComponent<RingSpikeS51>();
		});

		// The fifteen trail copies rise in alpha from 0.02 by 0.07 each, up to 1.0, and carry no
		// RingSpikeS51 of their own.
		float[] alphas = Clones("Ring").Select(o => o.GetComponent<SpriteRenderer>().color.a).ToArray();
		Assert.Equal(15, alphas.Length);
		for (int i = 0; i < 15; i++) Assert.Equal(0.02f + 0.07f * i, alphas[i], 3);
		Assert.All(Clones("Ring"), o => Assert.Null(o.GetComponent<RingSpikeS51>()));
		Vector2 start = ring.transform.position;
		Vector2[] path = Enumerable.Range(0, 88).Select(_ => { Engine.Frame(); return (Vector2)ring.transform.position; }).ToArray();
		// Over 88 steps the ring spans about 9.9 by 3.5 and ends back at its start, with the trail
		// count unchanged.
		Near(9.9f, 3.5f, new Vector2(path.Max(p => p.x) - path.Min(p => p.x), path.Max(p => p.y) - path.Min(p => p.y)), 0.35f);
		Near(start.x, start.y, path[^1]);
		Assert.Equal(15, Clones("Ring").Length);
		NoErrors();
	}

	[Fact]
	public void CrushStageS17DropsARowOfPiecesAfterTheThiefPassesAndResetsAtHisDeath() {
		CrushStage_S17 crush = null;
		PlayStage(() => {
			GameObject zone = Scenes.Solid(Scenes.Make("Crush", null, -3, -3.5f));
			zone.GetComponent<BoxCollider2D>().isTrigger = true;
			crush = zone.AddComponent<CrushStage_S17>();
			crush.crushTime = 0.1f;
			crush.crushObject = Scenes.Make("Piece", null, 0, 8, 1, 1, null, "Piece");
			crush.occurenceFirstPos = new Vector2(-8, 3);
			crush.objScale = new Vector2(0.5f, 0.5f);
		});

		// Once the thief passes the trigger, a piece named TempCrushObject appears every 0.1 s,
		// each 0.5 further right from (-8, 3) and each with a Bang. One step after his death they
		// are cleared, and the first piece after the respawn is back at (-8, 3).
		RunUntil(() => !Manager.alivePlayer);
		Transform[] pieces = crush.transform.Cast<Transform>().ToArray();
		Assert.InRange(pieces.Length, 5, 12);
		Assert.Equal(pieces.Length, Count("sound Bang 0.25"));
		for (int i = 0; i < pieces.Length; i++) {
			Assert.Equal("TempCrushObject", pieces[i].gameObject.name);
			Near(-8 + 0.5f * i, 3, pieces[i].position);
		}
		Engine.Frame();
		Assert.Equal(0, crush.transform.childCount);
		RunUntil(() => crush.transform.childCount > 0);
		Near(-8, 3, crush.transform.Cast<Transform>().Single().position);
		NoErrors();
	}
}
