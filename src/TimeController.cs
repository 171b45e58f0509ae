using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the level's shared state: paused, robot or car, and the robot's health. When the health
/// runs out it raises the game-over dialog of the GameDialogs beside it.
/// </summary>
public class TimeController : MonoBehaviour {
	public static bool isGamePaused;
	public static bool isCar;
	/// <summary>
	/// 1 is full health; each missile hit takes 0.02.
	/// </summary>
	public static float playerHealth;

	void Start () {
		isGamePaused = false;
		isCar = false;
		playerHealth = 1f;
	}

	void Update () {
		if (playerHealth <= 0) {
			GetComponent<GameDialogs> ().Dia_GameOver ();
			// GameDialogs.Btn_Play enables it again.
			enabled = false;
		}
	}

	/// <summary>
	/// Sent by GameDialogs.Btn_Play when the robot comes back after game over.
	/// </summary>
	void SetTar () {
		playerHealth = 1f;
	}
}
