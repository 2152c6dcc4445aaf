/*
 * Adds one follower component to a fresh object on the running stage and steps the engine, moving
 * the pointer through Mouse where needed. It then checks the follower's velocity or position
 * against the thief or the pointer, and every case ends by requiring a log free of errors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Objects that follow the thief or the mouse pointer on a running stage.</summary>
public class FollowerTest : GameTest {
	static T Follower<T>(float x, float y) where T : MonoBehaviour =>
		Scenes.Make(typeof(T).Name, null, x, y, 1, 1, null, "Follower").AddComponent<T>();

	/// <summary>Pixel of a world point on the 800 x 450 screen.</summary>
	static void Mouse(float x, float y) => Engine.MoveMouse(400 + x * 45, 225 + y * 45);

	[Fact]
	public void TrackingPlayerChasesTheThiefOutsideItsDeadZoneAndHaltsWhileHeIsDead() {
		PlayStage();
		TrackingPlayer follower = Follower<TrackingPlayer>(-2, 0);
		follower.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		follower.velocity = 2;

		List<float> speeds = new List<float>();
		for (int i = 0; i < 200 && Manager.alivePlayer; i++) {
			Engine.Frame();
			speeds.Add(follower.rigidbody2D.velocity.x);
		}
		// Distinct keeps the order in which values first appear. The follower starts right of the
		// thief, who appears at x -6, so it first moves left at -2, then rests inside its dead
		// zone, then moves right at 2 as he walks on.
		Assert.Equal(new float[] { -2, 0, 2 }, speeds.Distinct());
		Engine.Run(1);
		Near(0, 0, follower.rigidbody2D.velocity);
		NoErrors();
	}

	[Fact]
	public void Tracking_S17FollowsTheThiefRightAndGoesBackToItsStartOnDeath() {
		GameObject thief = PlayStage();
		Tracking_S17 follower = Follower<Tracking_S17>(-7, 1);
		follower.trackingRight = true;

		// After 60 steps the follower trails the thief by at most 0.3 and has moved more than 2
		// from its start at -7.
		Engine.Run(60);
		Assert.InRange(follower.transform.position.x, thief.transform.position.x - 0.3f, thief.transform.position.x);
		Assert.True(follower.transform.position.x > -5);
		RunUntil(() => !Manager.alivePlayer);
		Engine.Run(1);
		Near(-7, 1, follower.transform.position);
		NoErrors();
	}

	[Fact]
	public void TrackingMouseStaysUnderThePointerOnThePlane() {
		PlayStage();
		TrackingMouse follower = Follower<TrackingMouse>(0, 0);

		Mouse(4, 2);
		Engine.Run(1);
		Near(4, 2, follower.transform.position);
		Assert.Equal(0, follower.transform.position.z);
		NoErrors();
	}

	[Fact]
	public void PlayerController_S19ShowsItsPartsOnTheThiefAndWarpsHimWithW() {
		GameObject controller = null, part = null;
		GameObject thief = PlayStage(() => {
			controller = Scenes.Make("Controller");
			part = Scenes.Make("Part", controller.transform);
			Scenes.Make("Part2", controller.transform);
			controller.AddComponent<PlayerController_S19>();
		});

		Engine.Run(40);
		Assert.True(part.activeInHierarchy);
		Near(thief.transform.position.x, -3.5f, controller.transform.position);
		Do("key W");
		Assert.Equal(-0.5f, thief.transform.position.y, 0.05);
		Assert.Contains(Engine.log, l => l.StartsWith("sound Force"));
		RunUntil(() => !Manager.alivePlayer);
		Engine.Run(2);
		Assert.False(part.activeInHierarchy);
		NoErrors();
	}

	[Fact]
	public void MousePosInvisibleHidesOnlyWhileThePointerIsOverIt() {
		PlayStage();
		MousePosInvisible ghost = Follower<MousePosInvisible>(2, 1);
		// Scaled to 2 x 1 around its centre (2, 1), the ghost spans x 1 to 3 and y 0.5 to 1.5. So
		// (2.9, 1.4) lies over it and (3.1, 1) lies just past its right edge.
		ghost.transform.localScale = new Vector3(2, 1, 1);

		Mouse(2.9f, 1.4f);
		Engine.Run(1);
		Assert.False(ghost.renderer.enabled);
		Mouse(3.1f, 1);
		Engine.Run(1);
		Assert.True(ghost.renderer.enabled);
		NoErrors();
	}
}
