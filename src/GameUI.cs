using UnityEngine;
using System.Collections;

public class GameUI : MonoBehaviour {
	/// <summary>
	/// Set to 1 by GameDialogs when the level is failed.
	/// </summary>
	public static int soundoff;
}
