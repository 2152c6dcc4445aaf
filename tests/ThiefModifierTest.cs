/*
 * Adds one gimmick to the stage, or a lone object for PushObject. It checks the thief's walk
 * speed, size, gravity scale or velocity, indicators such as sprite alpha and the shown digit, and
 * what resets at death or respawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Gimmicks that change the thief's speed, size, gravity, or push him or themselves.</summary>
public class ThiefModifierTest : GameTest {
	/// <summary>
	/// Queried on each read, so after a respawn it returns the new thief, unlike the one PlayStage
	/// returned.
	/// </summary>
	static GameObject Thief => GameObject.FindGameObjectWithTag("Player");

	[Fact]
	public void PlayerAccelAddsItsBoostToTheWalk() {
		GameObject thief = PlayStage(() => Scenes.Make("Accel").AddComponent<PlayerAccel>().addSpeed = 2);
		Engine.Run(40);

		Assert.Equal(2, thief.GetComponent<PlayerMove>().addSpeed, 3);
		// The base walk of 4 plus the boost of 2 gives 6.
		Assert.Equal(6, thief.rigidbody2D.velocity.x, 3);
		NoErrors();
	}

	[Fact]
	public void PlayerSlowTakesItsReductionOffTheWalk() {
		GameObject thief = PlayStage(() => Scenes.Make("Slow").AddComponent<PlayerSlow>().reductionSpeed = 1);
		Engine.Run(40);

		Assert.Equal(-1, thief.GetComponent<PlayerMove>().addSpeed, 3);
		Assert.Equal(3, thief.rigidbody2D.velocity.x, 3);
		NoErrors();
	}

	[Fact]
	public void PlayerSmallShrinksEachNewThief() {
		GameObject thief = PlayStage(() => Scenes.Make("Small").AddComponent<PlayerSmall>().smallSize = 0.5f);
		Assert.Equal(0.5f, thief.transform.localScale.x, 3);

		// Waits for a different thief, after which Unity's == reports the destroyed first one as
		// null.
		RunUntil(() => Thief != null && Thief != thief);

		Assert.True(thief == null);
		Assert.Equal(0.5f, Thief.transform.localScale.x, 3);
		Assert.Equal(0.5f, Thief.transform.localScale.y, 3);
		NoErrors();
	}

	[Fact]
	public void PlayerFloatFlipsTheThiefsGravityEachSecond() {
		Renderer shown = null;
		GameObject thief = PlayStage(() => shown = Scenes.Make("Float", null, 0, 3, 1, 1, null, "Float").AddComponent<PlayerFloat>().renderer);
		Assert.Equal(1, thief.rigidbody2D.gravityScale);
		Assert.Equal(0.2f, shown.material.color.a, 3);

		// Gravity flips each second. Twenty steps after it turns to -1 it still is, with alpha 1
		// and the thief rising; 51 steps after the flip it is back to 1 at alpha 0.2.
		RunUntil(() => thief.rigidbody2D.gravityScale < 0);
		Engine.Run(20);
		Assert.Equal(-1, thief.rigidbody2D.gravityScale);
		Assert.Equal(1, shown.material.color.a, 3);
		Assert.True(thief.rigidbody2D.velocity.y > 0);

		Engine.Run(31);
		Assert.Equal(1, thief.rigidbody2D.gravityScale);
		Assert.Equal(0.2f, shown.material.color.a, 3);
		NoErrors();
	}

	[Fact]
	public void GravityValueS49SetsARandomGravityAndShowsItAboveTheThief() {
		GravityValueS49 gravity = null;
		GameObject thief = PlayStage(() => {
			gravity = Scenes.Make("Gravity", null, 0, 0, 2, 1, null, "Gravity").AddComponent<GravityValueS49>();
			gravity.valueSprites = Enumerable.Range(0, 10).Select(i => new Sprite("Value" + i)).ToArray();
			Scenes.Make("GravityValue", gravity.transform, 0, 0, 0.5f, 0.5f, null, "Value0");
		});
		SpriteRenderer value = gravity.transform.Find("GravityValue").GetComponent<SpriteRenderer>();
		var scales = new HashSet<float>();
		for (int i = 0; i < 60; i++) {
			Vector3 at = thief.transform.position;
			Engine.Frame();
			// The indicator sits one to the left of and one above where the thief was before the
			// step.
			Assert.Equal(at.x - 1, gravity.transform.position.x, 3);
			Assert.Equal(at.y + 1, gravity.transform.position.y, 3);
			// A float such as 3 prints as "3", so the name matches only whole scales from 0 to 9.
			Assert.Equal("Value" + thief.rigidbody2D.gravityScale, value.sprite.name);
			scales.Add(thief.rigidbody2D.gravityScale);
		}
		Assert.True(scales.Count > 2);
		Assert.True(value.enabled && gravity.renderer.enabled);

		RunUntil(() => !Manager.alivePlayer);
		Engine.Frame();
		Assert.False(value.enabled || gravity.renderer.enabled);
		NoErrors();
	}

	[Fact]
	public void PushObjectPushesRightThenLeftEveryPushTime() {
		// At default mass 1, a force of 100 over a 0.02 s step gives speed 2, and 50 gives 1.
		// pushTime 0.1 is 5 steps, so by step 12 a left push has brought x back to 0 and raised y
		// to 2.
		Rigidbody2D body = Scenes.Make("Pushed", null, 0, 2).AddComponent<Rigidbody2D>();
		body.gravityScale = 0;
		PushObject push = body.gameObject.AddComponent<PushObject>();
		push.pushForceHorizontal = 100;
		push.pushForceVertical = 50;
		push.pushTime = 0.1f;

		Engine.Run(7);
		Assert.Equal(2, body.velocity.x, 3);
		Assert.Equal(1, body.velocity.y, 3);
		Engine.Run(5);
		Assert.Equal(0, body.velocity.x, 3);
		Assert.Equal(2, body.velocity.y, 3);
		NoErrors();
	}

	[Fact]
	public void RolArrowSpinsAndPushesTheThiefAlongItsAngleOncePerLife() {
		RolArrow arrow = null;
		GameObject thief = PlayStage(() => {
			arrow = Scenes.Solid(Scenes.Make("RolArrow", null, -4, -3.75f, 0.5f, 0.5f, null, "RolArrow")).AddComponent<RolArrow>();
			arrow.force = 500;
			arrow.initialAngle = 30;
			arrow.rolSpeed = 10;
		});
		// Starting at 30 and adding 10 degrees a step over 53 steps gives 560, which reads back as
		// 200.
		Assert.Equal((30 + 53 * 10) % 360, arrow.transform.rotation.eulerAngles.z, 3);
		SpriteRenderer sprite = arrow.GetComponent<SpriteRenderer>();

		RunUntil(() => !sprite.enabled);

		// The push leaves the thief moving at 10 (500 × 0.02) along the arrow's angle, and the
		// arrow hides and stops colliding.
		float angle = arrow.transform.rotation.eulerAngles.z * Mathf.PI / 180;
		Assert.Equal(10 * Mathf.Cos(angle), thief.rigidbody2D.velocity.x, 2);
		Assert.Equal(10 * Mathf.Sin(angle), thief.rigidbody2D.velocity.y, 2);
		Assert.False(arrow.GetComponent<BoxCollider2D>().enabled);
		Assert.Contains("sound Force 0.25", Engine.log);

		// The sprite and the collider return one step after his death.
		RunUntil(() => !Manager.alivePlayer);
		Engine.Frame();
		Assert.True(sprite.enabled && arrow.GetComponent<BoxCollider2D>().enabled);
		NoErrors();
	}
}
