using UnityEngine;
using System.Collections;

/// <summary>
/// The robot's colliders that GameDialogs makes solid in robot mode and triggers in car mode.
/// </summary>
public class PlayerController : MonoBehaviour {
	public GameObject AA;
	public GameObject AA1;
	public GameObject AA2;
	public GameObject AA3;
	public GameObject AA4;
	public GameObject AA5;
	public GameObject AA6;
	public GameObject AA7;
	public GameObject AA8;
	public GameObject AA9;
	public GameObject AA10;
	public GameObject AA11;
	public GameObject AA12;
	public GameObject AA13;
	public GameObject AA14;
}
