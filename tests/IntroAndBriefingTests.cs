/*
 * Checks the intro screen and the typed mission messages by running frames and reading the mission
 * label, its click sounds and which objects are active.
 */
using UnityEngine;
using Xunit;

public class IntroAndBriefingTests : LevelTest {
	Missions missions { get { return Level.missions.GetComponent<Missions>(); } }
	TextMesh label { get { return missions.missionTextMesh; } }

	/// <summary>
	/// Steps one frame at a time until isMissionTyping turns true, after which the tests expect the
	/// full text on the label.
	/// </summary>
	void TypeOut() {
		while (!missions.isMissionTyping)
			Host.Step();
	}

	[Fact]
	public void ClickOnTheStartButtonClosesTheIntroThreeSecondsLater() {
		Assert.False(main.GetComponent<TimeController>().enabled);
		Level.Click(Level.startButton);
		// The intro must still be shown 2.9 s after the click and gone by 3.1 s.
		Host.Run(2.9f);
		Assert.True(Level.intro.activeSelf);
		Host.Run(0.2f);
		Assert.False(Level.intro.activeSelf);
		Assert.True(Level.pause.GetComponent<BoxCollider>().enabled);
		Assert.True(main.GetComponent<TimeController>().enabled);
	}

	[Fact]
	public void LevelBriefingIsTypedALetterATickWithAClickAndHiddenTwoSecondsAfter() {
		// Twelve frames (0.2 s) must give two letters and two click sounds.
		Host.Run(0.2f);
		Assert.Equal("Ga", label.text);
		Assert.Equal(2, Level.missions.GetComponent<AudioSource>().played.Count);
		TypeOut();
		Assert.Equal("Gangsters are fighting in the local \nsupermarket, go there and fight them.", label.text);
		// The full text must stay for 1.9 s and be hidden by 2.1 s.
		Host.Run(1.9f);
		Assert.True(label.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.False(label.gameObject.activeSelf);
	}

	[Fact]
	public void EachLaterMessageIsTypedFromItsFirstLetterOnAnEmptyLabel() {
		Host.Run(1f);
		missions.StartMissionMessage();
		Assert.True(label.gameObject.activeSelf);
		TypeOut();
		Assert.Equal("Criminal is Breaking Out his Gang Members", label.text);

		missions.StartMissionMessage(0.1f, "Hold the bridge.");
		TypeOut();
		Assert.Equal("Hold the bridge.", label.text);

		// The label must show again right after a new start, and 2.1 s later it must still be
		// shown, so it is not hidden 2 s after the start.
		missions.StartMissionMessage();
		Host.Run(2.1f);
		Assert.True(label.gameObject.activeSelf);
	}
}
