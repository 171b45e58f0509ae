/*
 * Calls the game's dialog and mode-switch handlers by name on main through SendMessage, then
 * checks which panels, controls and players are active, along with the PlayerPrefs cash and open
 * level, the time scale, and the logged interstitial. Each test works on the main, dialogs and
 * Level objects that it inherits from LevelTest. Level changes only take effect at the end of a
 * Host.Step, so the menu test steps once before it reads the loaded level.
 */
using UnityEngine;
using Xunit;

public class DialogTests : LevelTest {
	/// <summary>
	/// These four items, the canvas, joystick, car button and fighter, are shown or hidden together
	/// by the dialogs checked below.
	/// </summary>
	void AssertRobotControls(bool shown) {
		Assert.Equal(shown, dialogs.canvas.activeSelf);
		Assert.Equal(shown, dialogs.joystick.activeSelf);
		Assert.Equal(shown, dialogs.btnCar.activeSelf);
		Assert.Equal(shown, Level.fighter.activeSelf);
	}

	[Fact]
	public void SuccessShowsItsDialogPaysAndOnlyRaisesTheOpenLevel() {
		main.SendMessage("Dia_Success");
		Assert.True(dialogs.success.activeSelf);
		Assert.True(dialogs.allBG.activeSelf);
		Assert.False(dialogs.btn_Paused.activeSelf);
		AssertRobotControls(false);
		Assert.Equal(100, PlayerPrefs.GetInt("myCash"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelOpen"));
		// Assert.Single with a value counts the equal lines, so the interstitial must have been
		// shown exactly once; the ad class logs this line only when an interstitial was loaded.
		Assert.Single(Host.log, "Interstitial shown");

		// With LevelOpen already at 4, a second success must add another 100 (100 to 200) but
		// leave 4, so it never lowers the open level.
		PlayerPrefs.SetInt("LevelOpen", 4);
		main.SendMessage("Dia_Success");
		Assert.Equal(200, PlayerPrefs.GetInt("myCash"));
		Assert.Equal(4, PlayerPrefs.GetInt("LevelOpen"));
	}

	[Theory]
	[InlineData("Dia_Failed", "failed", false)]
	[InlineData("Dia_TimesUp", "timesup", false)]
	[InlineData("Dia_GameOver", "gameover", false)]
	[InlineData("Dia_GameOver", "gameover", true)]
	public void EachEndDialogShowsItselfAndHidesTheCurrentModesControls(string method, string dialog, bool inCar) {
		if (inCar)
			main.SendMessage("carBtn");
		main.SendMessage(method);
		// Reads the public GameDialogs field named by the second argument through reflection, so
		// one theory covers all four dialogs.
		Assert.True(((GameObject)typeof(GameDialogs).GetField(dialog).GetValue(dialogs)).activeSelf);
		Assert.True(dialogs.allBG.activeSelf);
		Assert.True(TimeController.isGamePaused);
		Assert.False(dialogs.canvas.activeSelf);
		// In the car, the car and the robot button must be hidden; on foot, the fighter and the
		// joystick must be hidden.
		Assert.False(inCar ? Level.car.activeSelf : Level.fighter.activeSelf);
		Assert.False(inCar ? dialogs.btnRobot.activeSelf : dialogs.joystick.activeSelf);
	}

	[Fact]
	public void DestroyedCarFailsTheLevelTwoSecondsLaterAndFreezesTime() {
		// Object.Destroy only queues the car, which is removed at the end of the next frame.
		Object.Destroy(Level.car);
		// Run takes 60 frames a second: after 114 frames (1.9 s) the dialog must not be shown yet,
		// and after 12 more, at 2.1 s, it must be, so the delay lies between these two points.
		Host.Run(1.9f);
		Assert.False(dialogs.failed.activeSelf);
		Assert.Equal(1, GameUI.soundoff);
		Host.Run(0.2f);
		Assert.True(dialogs.failed.activeSelf);
		Assert.Equal(0f, Time.timeScale);

		main.SendMessage("Btn_Resume");
		// Run steps frames, not scaled seconds, so these 126 frames run even while the time scale
		// is 0 and Host time stands still.
		Host.Run(2.1f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseHidesTheControlsAndResumeBringsThemBackAndRestartsTime() {
		main.SendMessage("Dia_Paused", true);
		Assert.True(dialogs.paused.activeSelf);
		AssertRobotControls(false);
		// The test pauses time itself, so that Btn_Resume is shown to undo both the flag and the
		// zero time scale.
		TimeController.isGamePaused = true;
		Time.timeScale = 0;

		main.SendMessage("Btn_Resume");
		Assert.False(dialogs.paused.activeSelf);
		Assert.False(dialogs.allBG.activeSelf);
		AssertRobotControls(true);
		Assert.False(TimeController.isGamePaused);
		Assert.Equal(1f, Time.timeScale);
	}

	[Theory]
	[InlineData("Btn_Main", 0)]
	[InlineData("Btn_Restart", 2)]
	[InlineData("Btn_Next", 3)]
	public void MenuButtonsLoadTheirLevel(string button, int level) {
		main.SendMessage(button);
		// Only Btn_Restart shows the loading panel.
		Assert.Equal(button == "Btn_Restart", dialogs.loading.activeSelf);
		// LoadLevel only queues the index, and the scene is rebuilt at the end of this step; a new
		// main object shows that the old scene was thrown away.
		Host.Step();
		Assert.Equal(level, Application.loadedLevel);
		Assert.NotSame(main, Level.main);
	}

	[Fact]
	public void CarAndRobotButtonsSwapThePlayerTheirControlsAndColliders() {
		BoxCollider wall = Level.fighter.GetComponent<PlayerController>().AA.GetComponent<BoxCollider>();
		// The robot's 90° heading must carry over to the car, which is placed at x 5, and later
		// the car's 180° must carry back to the robot, which returns at x -5.
		Level.fighter.transform.eulerAngles = new Vector3(0, 90, 0);
		main.SendMessage("carBtn");
		Assert.True(TimeController.isCar);
		Assert.True(Level.car.activeSelf);
		Assert.Equal(5f, Level.car.transform.position.x);
		Assert.Equal(90f, Level.car.transform.eulerAngles.y);
		Assert.True(dialogs.BtnCarFire.activeSelf);
		Assert.True(dialogs.btnRobot.activeSelf);
		Assert.False(dialogs.joystick.activeSelf);
		Assert.False(dialogs.btnCar.activeSelf);
		Assert.False(Level.fighter.activeSelf);
		// The collider on the PlayerController's AA object must be a trigger while driving and
		// solid again on foot.
		Assert.True(wall.isTrigger);

		Level.car.transform.eulerAngles = new Vector3(0, 180, 0);
		main.SendMessage("robotBtn");
		Assert.False(TimeController.isCar);
		Assert.False(Level.car.activeSelf);
		Assert.Equal(-5f, Level.fighter.transform.position.x);
		Assert.Equal(180f, Level.fighter.transform.eulerAngles.y);
		Assert.True(Level.fighter.activeSelf);
		Assert.True(dialogs.joystick.activeSelf);
		Assert.False(wall.isTrigger);
	}

	[Fact]
	public void SecondSwitchAndCharacterButtonLeaveTheCollidersAndParkTheCar() {
		BoxCollider wall = Level.fighter.GetComponent<PlayerController>().AA.GetComponent<BoxCollider>();
		// The second pair of buttons must leave the AA collider unchanged and only show or hide
		// the character button and the car.
		main.SendMessage("carBtn2");
		Assert.True(dialogs.btncharacter.activeSelf);
		Assert.True(Level.car.activeSelf);
		Assert.False(wall.isTrigger);
		main.SendMessage("robotBtn2");
		Assert.False(dialogs.btncharacter.activeSelf);
		Assert.False(Level.car.activeSelf);

		main.SendMessage("carBtn2");
		// btnCharacter must leave the car parked: active but kinematic, with its radar, police
		// sound and the isCar flag off, and the collider three children down enabled.
		main.SendMessage("btnCharacter");
		Assert.False(TimeController.isCar);
		Assert.True(Level.car.activeSelf);
		Assert.True(Level.car.GetComponent<Rigidbody>().isKinematic);
		Assert.False(Level.car.GetComponent<RadarSystem>().enabled);
		Assert.True(Level.car.transform.GetChild(1).GetChild(2).GetChild(1).GetComponent<BoxCollider>().enabled);
		Assert.False(dialogs.policeSound.GetComponent<AudioSource>().enabled);
		Assert.False(dialogs.btncharacter.activeSelf);
		Assert.True(Level.fighter.activeSelf);
		Assert.Equal(-5f, Level.fighter.transform.position.x);
	}
}
