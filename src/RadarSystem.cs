using UnityEngine;
using System.Collections;

/// <summary>
/// The car's radar, switched off by GameDialogs.btnCharacter when the robot leaves the car.
/// </summary>
public class RadarSystem : MonoBehaviour {
}
