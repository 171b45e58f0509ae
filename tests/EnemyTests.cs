/*
 * Checks enemy attacks and the car missile by placing objects in the built level, running frames,
 * and then reading animation names, played clips, health and dialogs. Timings are checked as
 * windows of frames, since Run steps 60 frames per second.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : LevelTest {
	[Fact]
	public void EnemyStopsWithin20UnitsFiresAMissileAtTheHeroAndWalksOnceItLeaves() {
		GameObject enemy = Level.enemies[0];
		// At z 10 the enemy is meant to be inside the 20-unit range in the test name, so on the
		// next frame it must stop walking, aim and fire.
		enemy.transform.position = new Vector3(0, 0, 10);
		Host.Step();
		Assert.False(enemy.GetComponent<charterscript2>().enabled);
		Assert.Equal("pistolshoot", enemy.GetComponent<Animation>().playing);
		Assert.Equal("enemyFire", enemy.GetComponent<AudioSource>().played[0].name);

		Host.Run(0.2f);
		// One missile must cost 0.02 health (1 to 0.98); the third argument compares the values to
		// four decimal places.
		Assert.Equal(0.98, TimeController.playerHealth, 4);
		Assert.Equal("react1", Level.fighter.GetComponent<Animation>().playing);
		Assert.False(Level.fighter.GetComponentInChildren<TargetDefiner>().enabled);

		// There must be no second hit by 1.7 s and a second hit by 2.3 s, so the enemy fires again
		// somewhere in that window.
		Host.Run(1.5f);
		Assert.Equal(0.98, TimeController.playerHealth, 4);
		Host.Run(0.6f);
		Assert.Equal(0.96, TimeController.playerHealth, 4);

		// At z -15 the hero is 25 units from the enemy, beyond 20, so the enemy must walk again
		// and its z must drop below 10.
		Level.fighter.transform.position = new Vector3(0, 0, -15);
		Host.Step(2);
		Assert.True(enemy.GetComponent<charterscript2>().enabled);
		Assert.Equal("walk2", enemy.GetComponent<Animation>().playing);
		Assert.True(enemy.transform.position.z < 10);
	}

	[Fact]
	public void LastHitEndsInGameOverAndPlayBringsTheRobotBackWithFullHealth() {
		StartLevel();
		// 0.02 is exactly one hit, so the next missile empties the health and must end the game
		// within 0.3 s.
		TimeController.playerHealth = 0.02f;
		Level.enemies[0].transform.position = new Vector3(0, 0, 10);
		Host.Run(0.3f);
		Assert.True(dialogs.gameover.activeSelf);
		Assert.True(TimeController.isGamePaused);
		Assert.False(Level.fighter.activeSelf);
		Assert.False(main.GetComponent<TimeController>().enabled);

		main.SendMessage("Btn_Play");
		Host.Step();
		Assert.Equal(1f, TimeController.playerHealth);
		Assert.True(main.GetComponent<TimeController>().enabled);
		Assert.True(Level.fighter.activeSelf);
		Assert.True(dialogs.joystick.activeSelf);
		Assert.True(main.GetComponent<AudioSource>().isPlaying);
		Assert.True(main.GetComponent<AudioSource>().loop);
	}

	[Fact]
	public void CarMissileThatMeetsAnEnemyMakesItReact() {
		main.SendMessage("carBtn");
		// At x 5 the enemy stands in line with the car, which carBtn moves to x 5.
		Level.enemies[0].transform.position = new Vector3(5, 0, 15);
		main.SendMessage("carFire");
		Assert.Equal("carFire", main.GetComponent<AudioSource>().played[0].name);
		Host.Step();
		GameObject missile = Level.car.GetComponent<fireController>().bullet;
		Assert.True(missile);
		// After one frame the missile must exist while isBulletFired is already false; within 0.2
		// s it must have hit, so it is destroyed and reads as false.
		Assert.False(fireController.isBulletFired);
		Host.Run(0.2f);
		Assert.True(fireController.isReacting);
		Assert.False(missile);
	}
}
