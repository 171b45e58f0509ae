/*
 * Spawns and steers the shot for EnemyAttack2. When the static isBulletFired is raised, Update
 * spawns effect2 and Missile at bulletPos and clears the flag so the spawn happens once. ChkFalse
 * reopens EnemyAttack2.bulletnew after two seconds. Player contact costs health, plays react1 and
 * destroys this object.
 */
using UnityEngine;
using System.Collections;

public class EnemyFireController2 : MonoBehaviour 
{
	public Material newMaterial;
	public static bool isBulletFired;
	public GameObject bullet;
	public GameObject Missile;
	public GameObject chunks;
    public GameObject effect;
    public GameObject chunks2;
    public GameObject effect2;
    public GameObject chunks3;
    public GameObject effect3;
	public Transform bulletPos;
    public static int enemyLifeCount = 0;
    public static bool bulletnew;
    bool check;
	
	void Start () 
	{
    	check = false;
    	bulletnew = false;
	}
	
	
	void Update () {
	  if(isBulletFired)
      {    
      	// The muzzle effect is spawned at the same point and rotation as the missile.
      	chunks2 = (GameObject)Instantiate(effect2, bulletPos.position, bulletPos.rotation);
      	bullet = (GameObject) Instantiate(Missile,bulletPos.position,bulletPos.rotation);

        if(bullet)
          Destroy(bullet, 0.25f);

         StartCoroutine("ChkFalse");
        isBulletFired = false;
      }
      if(bullet)
		{
			   // Moves at most 2 units per frame. At 30 fps, the 0.25 s lifetime gives about 7
			   // frames, or up to 14 units.
			   bullet.transform.position = Vector3.MoveTowards(bullet.transform.position,GetComponent<EnemyAttack2>().hero.transform.position,2); 
		}
	}
	void OnTriggerEnter(Collider col) 
	{
	    if (col.tag == "Player") 
	    {
	    Destroy(this.gameObject);
	    col.GetComponentInChildren<LineRenderer>().enabled = false;
		col.GetComponentInChildren<TargetDefiner>().enabled = false;
	    col.GetComponent<Animation>().CrossFade("react1");
	    // Each hit takes 0.02 from the shared health.
	    TimeController.playerHealth -= .02f;
	    chunks = (GameObject)Instantiate(effect, transform.position, transform.rotation);
	 }
    }
  IEnumerator ChkFalse()
  {
    yield return new WaitForSeconds(2f);
    EnemyAttack2.bulletnew = false;
  }
}
