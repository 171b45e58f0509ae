using UnityEngine;
using Xunit;

// The scripts share statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts afresh on level 2 as the example builds it, after its first frame: the intro
/// panel is up and the briefing has begun.
/// </summary>
public abstract class LevelTest {
	protected readonly GameObject main;
	protected readonly GameDialogs dialogs;

	protected LevelTest() {
		Host.builder = Level.Build;
		Host.Reset();
		fireController.isBulletFired = fireController.isReacting = enemyDetector.aniController = false;
		Host.Load(2);
		Host.Step();
		main = Level.main;
		dialogs = main.GetComponent<GameDialogs>();
	}

	/// <summary>Clicks the start button and waits out the intro.</summary>
	protected void StartLevel() {
		Level.Click(Level.startButton);
		Host.Run(3f);
	}
}
