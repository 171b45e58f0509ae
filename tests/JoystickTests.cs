/*
 * Moves the robot with the joystick by holding and releasing the mouse at offsets from
 * Move_Turn_Joystick, then reads the robot's animation and the footsteps sound. Each Drag or
 * Release is one frame. A drag only begins on a frame where the button goes down inside the
 * radius, which is why each sequence opens with Drag(0, 0).
 */
using UnityEngine;
using Xunit;

public class JoystickTests : LevelTest {
	Animation robot { get { return Level.fighter.GetComponent<Animation>(); } }

	/// <summary>Holds the mouse on Move_Turn_Joystick, which sits at (60, 60) with a radius of 50.</summary>
	static void Drag(float x, float y) {
		Host.Mouse(60 + x, 60 + y, true);
		Host.Step();
	}

	static void Release() {
		// Letting go ends the drag on this frame, which raises the move-end event.
		Host.Mouse(60, 60, false);
		Host.Step();
	}

	[Fact]
	public void DragWalksASidewaysPushRunsAndReleaseIdles() {
		// Pressing at the centre starts the drag; then the offset divided by the radius is the
		// axis: (0, 50) gives (0, 1), a walk, (15, 50) gives (0.3, 1), a run, and (40, 50) gives
		// (0.8, 1), a walk again.
		Drag(0, 0);
		Drag(0, 50);
		Assert.Equal("walk3", robot.playing);
		Assert.True(Level.footsteps.enabled);
		Drag(15, 50);
		Assert.Equal("run2", robot.playing);
		Drag(40, 50);
		Assert.Equal("walk3", robot.playing);
		Release();
		Assert.Equal("idle1", robot.playing);
		Assert.False(Level.footsteps.enabled);
	}

	[Fact]
	public void WithThePistolTheRobotAimsWhileWalkingAndHoldsTheGunIdle() {
		// Turns the pistol on and the aim line off first, so that walking is shown to switch the
		// line back on.
		Level.fighter.GetComponent<JoystickEvent>().isPistol = true;
		Level.fighter.GetComponentInChildren<LineRenderer>().enabled = false;
		Drag(0, 0);
		Drag(0, 50);
		Assert.Equal("gunwalk", robot.playing);
		Assert.True(Level.fighter.GetComponentInChildren<LineRenderer>().enabled);
		Assert.True(Level.fighter.GetComponentInChildren<TargetDefiner>().enabled);
		Release();
		Assert.Equal("gunIdle", robot.playing);
	}

	[Fact]
	public void AnEnemyAtTheRobotHoldsItsWalkForAWhileAndNoHealthHoldsItAll() {
		// An enemy at the robot must set enemyDetector.aniController for under 0.7 s; meanwhile a
		// drag plays the footsteps but not walk3.
		Level.enemies[0].transform.position = new Vector3(0, 0, 0);
		Host.Step();
		Assert.True(enemyDetector.aniController);
		Drag(0, 0);
		Drag(0, 50);
		Assert.NotEqual("walk3", robot.playing);
		Assert.True(Level.footsteps.enabled);
		Host.Run(0.7f);
		Assert.False(enemyDetector.aniController);
		Drag(0, 50);
		Assert.Equal("walk3", robot.playing);
		Release();

		// With no health, a drag must neither play a walk nor the footsteps.
		TimeController.playerHealth = 0;
		Drag(0, 0);
		Drag(0, 50);
		Assert.Equal("idle1", robot.playing);
		Assert.False(Level.footsteps.enabled);
	}
}
