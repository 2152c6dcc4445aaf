/*
 * Adds one moving-block component to the running stage and sets its fields. It then runs a fixed
 * number of steps and compares position, velocity or rotation with values worked out from those
 * fields at 0.02 s a step.
 */
using UnityEngine;
using Xunit;

/// <summary>Blocks that move, turn or orbit on their own, each added to a running stage.</summary>
public class MovingBlockTest : GameTest {
	static T Block<T>(float x, float y, bool body = false) where T : MonoBehaviour {
		GameObject o = Scenes.Make(typeof(T).Name, null, x, y, 1, 1, null, "Block");
		if (body) o.AddComponent<Rigidbody2D>().isKinematic = true;
		return o.AddComponent<T>();
	}

	[Fact]
	public void MoveBlockHaltsThenTakesTheOppositeDiagonal() {
		PlayStage();
		MoveBlock block = Block<MoveBlock>(0, 2, true);
		block.spdX = 2;
		block.spdY = 1;
		block.changeTime = 1;
		block.stopTime = 0.5f;
		block.right = block.up = true;

		// Moving 2 by 1 a second for changeTime 1 s, which is 50 steps, takes the block from (0,
		// 2) to (2, 3). Step 60 falls inside the 25-step stop, and by step 100 it moves back along
		// (-2, -1).
		Engine.Run(60);
		Near(2, 3, block.transform.position);
		Near(0, 0, block.rigidbody2D.velocity);
		Engine.Run(40);
		Near(-2, -1, block.rigidbody2D.velocity);
		NoErrors();
	}

	[Fact]
	public void MoveSmoothStepBlockShuttlesBetweenStartAndEnd() {
		PlayStage();
		MoveSmoothStepBlock block = Block<MoveSmoothStepBlock>(0, 2);
		block.incrementTime = 0.02f;
		block.amountOfMovement = new Vector2(2, -1);

		// At incrementTime 0.02 a step the trip takes 50 steps. Halfway, after 25, the block is at
		// (1, 1.5); at 50 it is on (2, 1); 51 steps later it is back at (0, 2).
		Engine.Run(25);
		Near(1, 1.5f, block.transform.position);
		Engine.Run(25);
		Near(2, 1, block.transform.position);
		Engine.Run(51);
		Near(0, 2, block.transform.position);
		NoErrors();
	}

	[Fact]
	public void RolBlockTurnsClockwiseEachStep() {
		PlayStage();
		RolBlock block = Block<RolBlock>(0, 2);
		block.rolSpd = 3;
		block.rolRight = true;

		// Ten turns of 3 degrees clockwise give -30, which reads back as 330.
		Engine.Run(10);
		Assert.Equal(330, block.transform.localEulerAngles.z, 0.01);
		NoErrors();
	}

	[Fact]
	public void RollingBlockOrbitsItsStartInDegreesPerStep() {
		PlayStage();
		RollingBlock block = Block<RollingBlock>(0, 2);
		block.firstAngle = 90;
		block.increaseAngle = 6;
		block.radius = 2;

		// At 90 degrees with radius 2 around (0, 2) the block starts at (0, 4). Fifteen more
		// 6-degree steps reach 180, at (-2, 2).
		Engine.Run(1);
		Near(0, 4, block.transform.position);
		Engine.Run(15);
		Near(-2, 2, block.transform.position);
		NoErrors();
	}

	[Fact]
	public void RollingBlockToParentOrbitsItsMovingParent() {
		PlayStage();
		GameObject parent = Scenes.Make("Carrier", null, 0, 2);
		parent.AddComponent<Rigidbody2D>().isKinematic = true;
		parent.rigidbody2D.velocity = new Vector2(2, 0);
		GameObject child = Scenes.Make("Orbiter", parent.transform, 5, 5);
		RollingBlockToParent block = child.AddComponent<RollingBlockToParent>();
		block.increaseAngle = 6;
		block.radius = 1.5f;

		// The parent drifts 2 × 0.02 × 16 = 0.64 to the right. The child ignores its (5, 5)
		// placement and ends 1.5 straight above the parent.
		Engine.Run(16);
		Near(0.64f, 2, parent.transform.position);
		Near(0, 1.5f, (Vector2)child.transform.position - (Vector2)parent.transform.position);
		NoErrors();
	}

	[Fact]
	public void RotationMoveBlockJumpsBackToItsStartEachResetTime() {
		PlayStage();
		RotationMoveBlock block = Block<RotationMoveBlock>(0, 2, true);
		block.resetTime = 1;
		block.speed = new Vector2(2, 1);

		// Forty steps of (2, 1) × 0.02 give (1.6, 2.8). After the jump back at 1 s, nine more
		// steps give (0.36, 2.18), with the velocity unchanged.
		Engine.Run(40);
		Near(1.6f, 2.8f, block.transform.position);
		Engine.Run(20);
		Near(0.36f, 2.18f, block.transform.position);
		Near(2, 1, block.rigidbody2D.velocity);
		NoErrors();
	}

	[Fact]
	public void RestrictiveMoveObjectSlidesToItsEndAndSnapsBackOnDeath() {
		PlayStage();
		RestrictiveMoveObject block = Block<RestrictiveMoveObject>(-4, 2);
		block.incTime = 0.02f;
		block.destinationPos = new Vector2(4, 0);

		// At incTime 0.02 the block takes 50 steps from (-4, 2) to (4, 0), so step 25 is the
		// midpoint (0, 1).
		Engine.Run(25);
		Near(0, 1, block.transform.position);
		Engine.Run(40);
		Near(4, 0, block.transform.position);
		for (int i = 0; i < 200 && Manager.alivePlayer; i++) Engine.Frame();
		Assert.False(Manager.alivePlayer);
		Engine.Run(1);
		Near(-4, 2, block.transform.position);
		NoErrors();
	}

	[Fact]
	public void VerticalMovementJumpsTurnsOverFallingAndWaitsAtItsStart() {
		PlayStage();
		VerticalMovement block = Block<VerticalMovement>(4, 1);
		block.transform.rotation = Quaternion.Euler(0, 0, 30);
		block.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
		block.initialVelocity = 5;
		block.gravity = 1;
		block.waitTime = 0.4f;
		block.reversal = true;
		VerticalMovement eager = Block<VerticalMovement>(-4, 1);
		eager.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
		eager.initialVelocity = 5;
		eager.gravity = 1;

		// The reversing block waits its 0.4 s, 20 steps, at the start. By step 30 it has risen
		// while still turned 30 degrees, it shows 330 while falling, and by step 80 it rests at
		// the start. At that point eager, whose waitTime is left at its default, is still in the
		// air.
		Engine.Run(15);
		Near(4, 1, block.transform.position);
		Engine.Run(15);
		Assert.InRange(block.transform.position.y, 1.5f, 2.5f);
		Assert.Equal(30, block.transform.localEulerAngles.z, 0.01);
		Engine.Run(30);
		Assert.Equal(330, block.transform.localEulerAngles.z, 0.01);
		Engine.Run(20);
		Near(4, 1, block.transform.position);
		Near(0, 0, block.rigidbody2D.velocity);
		Assert.InRange(eager.transform.position.y, 1.5f, 3);
		Engine.Run(20);
		Assert.True(block.transform.position.y > 1);
		NoErrors();
	}
}
