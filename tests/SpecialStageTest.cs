/*
 * Builds each stage gimmick inside PlayStage and checks it by its effects. These are arrows that
 * turn into falling ones under a greying sky, beams and a flag that change at each flag touch, and
 * a sniper that aims, fires and keeps taking lives.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Stages with their own rules: falling arrows, the rainbow flag, the sniper.</summary>
public class SpecialStageTest : GameTest {
	[Fact]
	public void ArrowGravityDropsTheArrowsEachWaitTimeAndGreysTheSky() {
		PlayStage(() => Scenes.Make("ArrowGravity").AddComponent<ArrowGravity>().waitTime = 1);
		Color sky = Camera.main.backgroundColor;
		// After 53 steps, red and blue are 0.53 of the way from 0.19 and 0.47 to 0.6, the grey
		// they reach later.
		Assert.Equal(0.19f + 0.41f * 0.53f, sky.r, 2);
		Assert.Equal(0.47f + 0.13f * 0.53f, sky.b, 2);
		// Pixel (535, 315) is world (3, 2), where a strong up arrow is placed.
		Do("mouse 535 315", "click");
		GameObject strong = GameObject.Find("StrongUpArrow");

		// Once the strong arrow is gone, a plain UpArrow stands at (3, 2) and glass breaks; 10
		// steps later the arrow has fallen.
		RunUntil(() => strong == null);
		GameObject falling = GameObject.Find("UpArrow");
		Near(3, 2, falling.transform.position, 0.01f);
		Assert.Contains("sound GlassBreak 0.5", Engine.log);
		Engine.Run(10);
		Assert.True(falling.transform.position.y < 1.9f);
		Assert.Equal(0.6f, Camera.main.backgroundColor.r, 3);
		Assert.Equal(0.6f, Camera.main.backgroundColor.b, 3);

		GameObject item = Scenes.Make("Item", null, 4, 2);
		item.tag = "Item";
		// An Item-tagged object outlives the thief and is destroyed on the step after his death.
		RunUntil(() => !Manager.alivePlayer);
		Assert.True(item != null);
		Engine.Frame();
		Assert.True(item == null);
		NoErrors();
	}

	[Fact]
	public void FlagFlameS36StepsBeamsAndFlagOnEachTouchAndResetsOnDeath() {
		GameObject[] beams = null;
		GameObject flag = null;
		PlayStage(() => {
			beams = Enumerable.Range(0, 12).Select(i => Scenes.Make("Beam" + i, null, i - 6, 4, 1, 0.2f, null, "Beam")).ToArray();
			flag = Scenes.Solid(Scenes.Make("Flag", null, 0, 0, 1, 1, "Flag", "Flag"));
			flag.GetComponent<BoxCollider2D>().isTrigger = true;
			flag.AddComponent<FlagFlame_S36>().Beams = beams;
		});
		GameObject goal = GameObject.Find("Indispensables/StartGoal/Goal");
		string On() => string.Join(",", Enumerable.Range(0, 12).Where(i => beams[i].activeInHierarchy));
		// At start eight beams show, the flag sits at (6.9, -3.27) and the goal is moved to (15,
		// 0).
		Assert.Equal("1,3,4,5,6,8,9,11", On());
		Near(6.9f, -3.27f, flag.transform.position, 0.01f);
		Near(15, 0, goal.transform.position, 0.01f);

		// Pixel (265, 67.5) is world (-3, -3.5), on the floor before the spike.
		Do("mouse 265 67.5", "click");
		float[] reds = Enumerable.Range(0, 40).Select(_ => {
			Engine.Frame();
			return beams[0].GetComponent<SpriteRenderer>().color.r;
		}).ToArray();
		Assert.Equal(0.28f, reds.Max() - reds.Min(), 3);
		RunUntil(() => Count("sound Flag1 0.5") > 0);
		Assert.Equal("1,2,7,11", On());
		Near(-5.94f, -3.24f, flag.transform.position, 0.01f);
		Near(15, 0, goal.transform.position, 0.01f);

		RunUntil(() => !Manager.alivePlayer);
		Engine.Frame();
		Assert.Equal("1,3,4,5,6,8,9,11", On());
		Near(6.9f, -3.27f, flag.transform.position, 0.01f);
		NoErrors();
	}

	[Fact]
	public void SnipingLocksOnFiresAndTakesLivesWhileTheThiefIsGone() {
		Sniping sniper = null;
		GameObject thief = PlayStage(() => {
			sniper = Scenes.Make("Sniper", null, 0, 0, 1, 1, null, "Sniper").AddComponent<Sniping>();
			sniper.preFireTime = 1;
			sniper.fireTime = 0.5f;
		});
		SpriteRenderer sight = sniper.GetComponent<SpriteRenderer>();
		// While aiming, the sight follows the thief's x at half alpha.
		Assert.Equal(thief.transform.position.x, sniper.transform.position.x, 3);
		Assert.Equal(0.5f, sight.color.a, 3);

		RunUntil(() => Count("sound GunSet 15") == 1);
		int set = Engine.frameCount;
		Vector3 locked = sniper.transform.position;
		Engine.Run(5);
		Near(locked.x, locked.y, sniper.transform.position, 0.01f);
		Assert.Equal(1, sight.color.a, 3);
		RunUntil(() => Count("sound GunShot 10") == 1);
		// The 25 steps between lock and shot are fireTime 0.5 s, and the trace lands at the lock
		// point.
		Assert.Equal(25, Engine.frameCount - set);
		GameObject bullet = GameObject.Find("BulletTrace(Clone)");
		Near(locked.x, locked.y, bullet.transform.position, 0.01f);
		Assert.Equal(1.5f, bullet.transform.localScale.x, 3);
		Assert.Equal(0.5f, sight.color.a, 3);

		// The thief comes back 1 s after a death, in the step the first direct shot is due and ahead
		// of it, so that shot never comes; a longer countdown keeps him away.
		Manager.countdownStartSecond = 3;
		RunUntil(() => thief == null);
		int gone = Engine.frameCount;
		// With the thief away, the sniper locks on (-8, 4.5) 20 steps after he vanished and fires
		// there. Four such shots take the lives from 4 to 0, the last three within 24 steps, and
		// lives stay at 0 afterwards.
		RunUntil(() => Count("sound GunSet 15") == 2);
		Assert.Equal(20, Engine.frameCount - gone);
		Near(-8, 4.5f, sniper.transform.position, 0.01f);
		Assert.Equal(4, Manager.GetLife());
		RunUntil(() => Manager.GetLife() == 3);
		int shot = Engine.frameCount;
		RunUntil(() => Manager.GetLife() == 0);
		Assert.Equal(24, Engine.frameCount - shot);
		Engine.Run(20);
		Assert.Equal(0, Manager.GetLife());
		Assert.Equal(5, Count("sound GunShot 10"));
		Assert.Equal(4, Engine.Objects.Count(o => o.name == "BulletTrace(Clone)" && o.transform.position.x == -8));
		Assert.Equal(1, sight.color.a, 3);
		NoErrors();
	}
}
