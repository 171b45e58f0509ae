/*
 * Spawns and steers a homing missile for the EnemyAttack4 sharing this object. Raising the static
 * isBulletFired yields one spawn at bulletPos, a 0.25 s lifetime and a ChkFalse call. ChkFalse
 * reopens EnemyAttack4.bulletnew after two seconds. Each frame the missile moves toward the hero.
 * Touching the player applies the hit.
 */
using UnityEngine;
using System.Collections;

public class EnemyFireController4 : MonoBehaviour 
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
        bullet = (GameObject) Instantiate(Missile,bulletPos.position,bulletPos.rotation);

        // Destruction comes after 0.25 s. Until then, bullet stays non-null and is steered below.
        if(bullet)
          Destroy(bullet, 0.25f);

         StartCoroutine("ChkFalse");
        isBulletFired = false;
      }
      if(bullet)
		{
			   bullet.transform.position = Vector3.MoveTowards(bullet.transform.position,GetComponent<EnemyAttack4>().hero.transform.position,2); 
		}
	}
	void OnTriggerEnter(Collider col) 
	{
	    if (col.tag == "Player") 
	    {
	    print("Player is fired......!");
	    Destroy(this.gameObject);
	    col.GetComponentInChildren<LineRenderer>().enabled = false;
		col.GetComponentInChildren<TargetDefiner>().enabled = false;
	    col.GetComponent<Animation>().CrossFade("react1");
	    TimeController.playerHealth -= .02f;
	    chunks = (GameObject)Instantiate(effect, transform.position, transform.rotation);
	 }
    }
  IEnumerator ChkFalse()
  {
    yield return new WaitForSeconds(2f);
    // Two seconds after firing, this lets EnemyAttack4 fire its next shot.
    EnemyAttack4.bulletnew = false;
  }
}
