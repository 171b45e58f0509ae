using UnityEngine;
using System.Collections;

/// <summary>
/// The robot's aim, switched on while it walks with the pistol and off when it is hit.
/// </summary>
public class TargetDefiner : MonoBehaviour {
}
