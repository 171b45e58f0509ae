using UnityEngine;
using System.Collections;

/// <summary>
/// The enemy's walk toward its target. EnemyAttack switches it off to fire and on again to walk.
/// </summary>
public class charterscript2 : MonoBehaviour {
	public GameObject target;
	public float speed = 2f;

	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, target.transform.position, speed * Time.deltaTime);
	}
}
