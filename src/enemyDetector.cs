using UnityEngine;
using System.Collections;

/// <summary>
/// On the robot: an enemy that comes into it raises aniController, which JoystickEvent reads and
/// clears.
/// </summary>
public class enemyDetector : MonoBehaviour {
	public static bool aniController;

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Enemy") {
			aniController = true;
		}
	}
}
