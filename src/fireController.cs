using UnityEngine;
using System.Collections;

/// <summary>
/// The player's missile, set off by GameDialogs.carFire. A missile that meets an enemy raises
/// isReacting, which every EnemyAttack reads and clears.
/// </summary>
public class fireController : MonoBehaviour {
	public static bool isBulletFired;
	public static bool isReacting;
	public GameObject bullet;
	public GameObject Missile;
	public Transform bulletPos;
	public GameObject target;

	void Update () {
		if (isBulletFired) {
			bullet = (GameObject) Instantiate (Missile, bulletPos.position, bulletPos.rotation);
			Destroy (bullet, 0.25f);
			isBulletFired = false;
		}
		if (bullet) {
			// Moves up to 2 units per frame, as the enemies' missiles do.
			bullet.transform.position = Vector3.MoveTowards (bullet.transform.position, target.transform.position, 2);
		}
	}

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Enemy") {
			isReacting = true;
			Destroy (this.gameObject);
		}
	}
}
