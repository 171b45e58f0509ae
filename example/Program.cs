// The start: does the host's part that Unity plays in the game. It builds a level in code, loads
// level 2 and plays it as a person would, printing what the scripts did.
using System;
using System.Linq;
using UnityEngine;

// Plays through one level built by Level.Build. It hands Host the builder and loads level 2. It
// then feeds clicks, joystick drags and messages, runs the game for spans of time and prints what
// the game scripts changed. Each stage reads Level's static fields, which Build reassigns each
// time it runs, so reads after a load see the newest objects. The stages depend on their order:
// the start click comes before the briefing wait, and Btn_Next comes last because the final stage
// reads the next level.
Host.builder = Level.Build;
Host.Load(2);
Host.Step();
Say("Level {0} loaded: intro panel shown {1}, TimeController enabled {2}", Application.loadedLevel, Level.intro.activeSelf, Level.main.GetComponent<TimeController>().enabled);

// Click turns the button's offset from the camera into a press and a release. With LSB at (200,
// 100, -9) and the camera at (0, 0, -10), the press lands at screen point (200, 100).
Level.Click(Level.startButton);
Host.Run(3f);
Say("Start clicked, 3 s later: intro panel shown {0}, pause collider enabled {1}, TimeController enabled {2}",
	Level.intro.activeSelf, Level.pause.GetComponent<BoxCollider>().enabled, Level.main.GetComponent<TimeController>().enabled);

TextMesh label = Level.missions.GetComponent<Missions>().missionTextMesh;
// Steps until Missions reports that its briefing is typing. Unlike the enemy loop below, this loop
// has no frame limit.
while (!Level.missions.GetComponent<Missions>().isMissionTyping)
	Host.Step();
// Line breaks are removed so the briefing prints on one line. The click count is the number of
// clips the Missions audio source has played.
Say("Briefing typed: \"{0}\" with {1} clicks", label.text.Replace("\n", ""), Level.missions.GetComponent<AudioSource>().played.Count);
Host.Run(2f);
Say("2 s later the briefing is shown {0}", label.gameObject.activeSelf);

// The press lands on the joystick object, which Build placed at (60, 60). Moving to (60, 110) then
// drags it 50 units straight up.
Host.Mouse(60, 60, true);
Host.Step();
Host.Mouse(60, 110, true);
Host.Step();
Say("Joystick dragged up: robot plays {0}, footsteps on {1}", Level.fighter.GetComponent<Animation>().playing, Level.footsteps.enabled);
// A 12-unit move to the right of the drag point keeps the drag mostly upward. This shows whether a
// slight sideways push changes the robot's clip.
Host.Mouse(72, 110, true);
Host.Step();
Say("Joystick pushed a little sideways: robot plays {0}", Level.fighter.GetComponent<Animation>().playing);
Host.Mouse(72, 110, false);
Host.Step();
Say("Joystick released: robot plays {0}, footsteps on {1}", Level.fighter.GetComponent<Animation>().playing, Level.footsteps.enabled);

// Both enemies walk at once, and each charterscript2 moves its enemy 2 units a second, so the
// second enemy is already closer when its own loop begins. Each loop ends when the enemy's
// charterscript2 is switched off, or after 3600 steps.
foreach (GameObject enemy in Level.enemies) {
	for (int i = 0; i < 3600 && enemy.GetComponent<charterscript2>().enabled; i++)
		Host.Step();
	// The extra 0.3 s gives any missile fired on stopping time to travel before health and clips
	// are read.
	Host.Run(0.3f);
	// Last throws if the enemy's audio source has played nothing, so this line relies on the enemy
	// having fired.
	Say("{0} stopped {1:F1} units from the robot, plays {2}, fired {3}; robot plays {4}, health {5:F2}", enemy.name,
		Vector3.Distance(enemy.transform.position, Level.fighter.transform.position), enemy.GetComponent<Animation>().playing,
		enemy.GetComponent<AudioSource>().played.Last().name, Level.fighter.GetComponent<Animation>().playing, TimeController.playerHealth);
}

// SendMessage calls the method of that name on each component of the camera object, where
// GameDialogs and TimeController sit.
Level.main.SendMessage("carBtn");
Host.Step();
Say("Car button: isCar {0}, car shown {1} at {2}, robot shown {3}, AA collider a trigger {4}", TimeController.isCar, Level.car.activeSelf,
	Level.car.transform.position, Level.fighter.activeSelf, Level.fighter.GetComponent<PlayerController>().AA.GetComponent<BoxCollider>().isTrigger);
// The car's missile copy lives 0.25 s, and 0.2 s falls inside that, so isReacting is read before
// the copy is destroyed.
Level.main.SendMessage("carFire");
Host.Run(0.2f);
Say("Car fire: sound {0}, the car's missile hit an enemy {1}", Level.main.GetComponent<AudioSource>().played.Last().name, fireController.isReacting);

Level.main.SendMessage("robotBtn");
Host.Step();
Say("Robot button: isCar {0}, car shown {1}, robot at {2}, AA collider a trigger {3}", TimeController.isCar, Level.car.activeSelf,
	Level.fighter.transform.position, Level.fighter.GetComponent<PlayerController>().AA.GetComponent<BoxCollider>().isTrigger);

GameDialogs dialogs = Level.main.GetComponent<GameDialogs>();
Level.main.SendMessage("Dia_Paused", true);
Host.Step();
Say("Paused: pause dialog shown {0}, joystick shown {1}", dialogs.paused.activeSelf, dialogs.joystick.activeSelf);
Level.main.SendMessage("Btn_Resume");
Host.Step();
Say("Resumed: pause dialog shown {0}, joystick shown {1}, isGamePaused {2}, timeScale {3}", dialogs.paused.activeSelf,
	dialogs.joystick.activeSelf, TimeController.isGamePaused, Time.timeScale);

Level.main.SendMessage("Dia_Success");
Host.Step();
// LastOrDefault takes the newest Host.log line that starts with "Interstitial". The ?? operator
// prints a fallback when there is none.
Say("Success: dialog shown {0}, cash {1}, LevelOpen {2}, {3}", dialogs.success.activeSelf, PlayerPrefs.GetInt("myCash"),
	PlayerPrefs.GetInt("LevelOpen"), Host.log.LastOrDefault(l => l.StartsWith("Interstitial")) ?? "no interstitial");

Level.main.SendMessage("Btn_Next");
Host.Step();
// The 1.5 s run gives the new level's briefing time to start typing before its text is read.
Host.Run(1.5f);
Say("Next: level {0} loaded, its briefing starts \"{1}\"", Application.loadedLevel, Level.missions.GetComponent<Missions>().missionTextMesh.text);

// Composite formatting fills {0}, {1} and {1:F1} from args in order.
static void Say(string format, params object[] args) { Console.WriteLine(format, args); }

/// <summary>
/// Builds a level in code with the stand-in engine: what the scripts are given in the game's
/// scenes, with blank placeholders for art and sound.
/// </summary>
public static class Level {
	/// <summary>
	/// These are the objects Program reads after a build. They are static and are replaced on every
	/// Build call.
	/// </summary>
	public static GameObject main, intro, startButton, pause, fighter, car, missions;
	public static GameObject[] enemies;
	public static AudioSource footsteps;

	/// <summary>Clicks an object from the camera: the screen point is its offset from the camera.</summary>
	public static void Click(GameObject button) {
		// The offset becomes the screen point because Camera.ScreenPointToRay adds x and y to the
		// camera position and casts along +z. The z of the offset is dropped.
		Vector3 p = button.transform.position - main.transform.position;
		Host.Mouse(p.x, p.y, true);
		// Stepping between the press and the release lets the scripts see the pressed state before
		// the button is let go.
		Host.Step();
		Host.Mouse(p.x, p.y, false);
		Host.Step();
	}

	/// <summary>
	/// Order matters here. The camera's GameDialogs gets its hand-set fields before Fill, and the
	/// enemies are made after the robot they target.
	/// </summary>
	public static void Build(int level) {
		main = Make("Main Camera", new Vector3(0, 0, -10), "MainCamera");
		main.AddComponent<Camera>();
		main.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		GameDialogs dialogs = main.AddComponent<GameDialogs>();
		main.AddComponent<TimeController>();

		fighter = Make("fighter", new Vector3(0, 0, 0), "Player");
		BoxCollider body = fighter.AddComponent<BoxCollider>();
		body.size = new Vector3(1, 2, 1);
		// The robot's body is a 1×2×1 trigger at the origin. An enemy box of the same size
		// overlaps it only when the centres are within 1 unit on x and z and within 2 on y.
		body.isTrigger = true;
		PlayerController walls = fighter.AddComponent<PlayerController>();
		// AA sits 30 units off on x, away from the robot and the enemies, so its collider touches
		// neither.
		walls.AA = Make("AA", new Vector3(30, 0, 0), "Untagged");
		walls.AA.AddComponent<BoxCollider>();
		JoystickEvent stick = fighter.AddComponent<JoystickEvent>();
		fighter.AddComponent<enemyDetector>();
		fighter.AddComponent<Animation>();
		fighter.AddComponent<AudioSource>();
		// The aim child carries the LineRenderer and TargetDefiner that enemy missiles switch off
		// through GetComponentInChildren on the robot.
		GameObject aim = Make("aim", new Vector3(0, 1, 0), "Untagged", fighter);
		aim.AddComponent<LineRenderer>();
		aim.AddComponent<TargetDefiner>();
		stick.robo = fighter;
		stick.pistol = Make("pistol", new Vector3(0, 1, 0), "Untagged", fighter);
		stick.robotWalk = Make("robotWalk", new Vector3(0, 0, 0), "Untagged", fighter);
		footsteps = stick.robotWalk.AddComponent<AudioSource>();
		// Footsteps start disabled, so seeing them enabled after the joystick drag shows that the
		// walk began.
		footsteps.enabled = false;

		car = Make("car", new Vector3(0, 0, 0), "Untagged");
		car.AddComponent<Rigidbody>();
		car.AddComponent<RadarSystem>();
		// Builds the child path that indices 1, then 2, then 1 need: two children under the car,
		// three under its child 1, and two under that child's child 2. GetChild throws on a
		// missing index.
		for (int i = 0; i < 2; i++)
			Make("part", new Vector3(0, 0, 0), "Untagged", car);
		for (int i = 0; i < 3; i++)
			Make("part", new Vector3(0, 0, 0), "Untagged", car.transform.GetChild(1).gameObject);
		for (int i = 0; i < 2; i++)
			Make("part", new Vector3(0, 0, 0), "Untagged", car.transform.GetChild(1).GetChild(2).gameObject);
		car.transform.GetChild(1).GetChild(2).GetChild(1).gameObject.AddComponent<BoxCollider>().enabled = false;
		car.SetActive(false);

		// The pause object sits at (400, 300, -9) with its collider off, so clicks there hit
		// nothing until a script enables the collider.
		pause = Make("pause", new Vector3(400, 300, -9), "pause");
		pause.AddComponent<BoxCollider>().enabled = false;
		dialogs.fighter = fighter;
		dialogs.car = car;
		dialogs.btn_Paused = pause;
		dialogs.carPos = Make("carPos", new Vector3(5, 0, 0), "Untagged");
		dialogs.robPos = Make("robPos", new Vector3(-5, 0, 0), "Untagged");
		// At (60, 60, -9) the joystick lies under the first mouse press of Program's drag.
		dialogs.joystick = Make("Move_Turn_Joystick", new Vector3(60, 60, -9), "Untagged");
		dialogs.joystick.AddComponent<EasyJoystick>().joystickName = "Move_Turn_Joystick";
		dialogs.policeSound = Make("policeSound", new Vector3(0, 0, 0), "Untagged");
		dialogs.policeSound.AddComponent<AudioSource>();
		dialogs.tmcash = Make("cash", new Vector3(0, 0, 0), "Untagged").AddComponent<TextMesh>();
		dialogs.carFireClip = new AudioClip { name = "carFire" };
		// Fill runs after the hand-set fields, so it only creates the dialog objects still left
		// null. The list below must come after Fill, because those fields are null until Fill sets
		// them and SetActive on null would throw.
		Fill(dialogs);
		foreach (GameObject hidden in new[] { dialogs.success, dialogs.failed, dialogs.timesup, dialogs.gameover, dialogs.paused, dialogs.allBG,
				dialogs.loading, dialogs.carUICam, dialogs.carCam, dialogs.btnRobot, dialogs.BtnCarFire, dialogs.btncharacter })
			hidden.SetActive(false);

		LevelStart start = Make("LevelStart", new Vector3(0, 0, 0), "Untagged").AddComponent<LevelStart>();
		start.cam = main.GetComponent<Camera>();
		// LSB is set before Fill(start), so Fill keeps it. Its 80×30 box around (200, 100) covers
		// screen points from 160 to 240 in x and from 85 to 115 in y.
		startButton = start.LSB = Make("LSB", new Vector3(200, 100, -9), "Untagged");
		startButton.AddComponent<BoxCollider>().size = new Vector3(80, 30, 1);
		Fill(start);
		intro = start.MD;

		missions = Make("Missions", new Vector3(0, 0, 0), "Untagged");
		Missions typing = missions.AddComponent<Missions>();
		typing.missionTextMesh = Make("missionText", new Vector3(0, 0, 0), "Untagged", missions).AddComponent<TextMesh>();
		typing.audioSource = missions.AddComponent<AudioSource>();
		typing.clip = new AudioClip { name = "click" };

		// One inactive effect object is shared by both enemies and their missiles as the thing to
		// copy.
		GameObject effect = Make("effect", new Vector3(0, 0, 0), "Untagged");
		effect.SetActive(false);
		// enemy2 starts 50 units ahead of the robot on z, and enemy12 starts 60 units behind it.
		enemies = new[] {
			Enemy<EnemyAttack2, EnemyFireController2>("enemy2", new Vector3(0, 0, 50), effect),
			Enemy<EnemyAttack12, EnemyFireController12>("enemy12", new Vector3(0, 0, -60), effect),
		};

		fireController gun = car.AddComponent<fireController>();
		gun.bulletPos = car.transform;
		// The gun aims at the first enemy and bulletPos is the car itself, so missile copies start
		// at the car.
		gun.target = enemies[0];
		gun.Missile = Make("playerMissile", new Vector3(0, 0, 0), "Untagged");
		// The missile prefab carries its own fireController, whose OnTriggerEnter raises
		// isReacting when a copy meets an object tagged Enemy.
		gun.Missile.AddComponent<fireController>();
		Missile(gun.Missile);
	}

	/// <summary>
	/// Sets the attack and fire scripts through dynamic, because the two type parameters share only
	/// MonoBehaviour. Each field name used must exist on the type, or the runtime binder throws.
	/// </summary>
	static GameObject Enemy<TAttack, TFire>(string name, Vector3 position, GameObject effect)
		where TAttack : MonoBehaviour, new() where TFire : MonoBehaviour, new() {
		GameObject enemy = Make(name, position, "Enemy");
		enemy.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		enemy.AddComponent<Animation>().CrossFade("walk2");
		enemy.AddComponent<AudioSource>();
		enemy.AddComponent<charterscript2>().target = fighter;
		dynamic attack = enemy.AddComponent<TAttack>();
		attack.hero = fighter;
		attack.gun = Make("gun", new Vector3(0, 1, 0), "Untagged", enemy);
		attack.pistol = Make("pistol", new Vector3(0, 1, 0), "Untagged", enemy);
		attack.look = Make("look", new Vector3(0, 1, 0), "Untagged", enemy);
		attack.enemyfiresound = new AudioClip { name = "enemyFire" };
		dynamic fire = enemy.AddComponent<TFire>();
		fire.bulletPos = Make("bulletPos", new Vector3(0, 1, 0), "Untagged", enemy).transform;
		fire.effect = fire.effect2 = effect;
		fire.Missile = Make(name + "Missile", new Vector3(0, 0, 0), "Untagged");
		fire.Missile.AddComponent<TFire>().effect = effect;
		Missile(fire.Missile);
		return enemy;
	}

	/// <summary>A missile prefab: a small trigger, kept inactive until it is copied.</summary>
	static void Missile(GameObject missile) {
		BoxCollider box = missile.AddComponent<BoxCollider>();
		box.size = new Vector3(0.5f, 0.5f, 0.5f);
		box.isTrigger = true;
		missile.SetActive(false);
	}

	static GameObject Make(string name, Vector3 position, string tag, GameObject parent = null) {
		GameObject g = new GameObject(name) { tag = tag };
		// Position is set after parenting and is local. A child at (0, 1, 0) under the robot at
		// the origin ends up one unit above it.
		g.transform.SetParent(parent ? parent.transform : null);
		g.transform.localPosition = position;
		return g;
	}

	/// <summary>Gives every GameObject field that is still unset a new, empty object of its name.</summary>
	static void Fill(Component c) {
		// GetFields returns only public instance fields. Only fields typed exactly GameObject and
		// still null are filled, each with a new object at the origin named after the field.
		foreach (var field in c.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(c) == null))
			field.SetValue(c, Make(field.Name, new Vector3(0, 0, 0), "Untagged"));
	}
}
