/*
 * Switches an enemy between walking and shooting by its distance to hero. Each frame Update
 * measures that distance. Within 20 units, it fires once: it raises
 * EnemyFireController9.isBulletFired, plays the fire sound, disables charterscript2, poses the
 * pistol and plays pistolshoot. Beyond 20 units, it restores the walking pose. bulletnew gates
 * each shot and is never cleared in this class. walkAgain resumes walk2 one second after
 * fireController.isReacting is seen.
 */
using UnityEngine;
using System.Collections;

public class EnemyAttack9 : MonoBehaviour
{
	  public GameObject hero;
    private float speed =2f;
    public GameObject gun;
    public GameObject pistol;
    public GameObject look;
    /// <summary>
    /// Static, so every instance shares one distance. If hero is unset, it keeps its last value,
    /// starting at 0, which passes the 20-unit test.
    /// </summary>
    static float distance = 0;
    Animation anim;
    public static bool bulletnew;
    public static bool isEnemyStopped;
    public AudioClip enemyfiresound;
	
	 void Start() 
	 {
    	bulletnew = false;
	isEnemyStopped = false;
	 }
	
	// Update is called once per frame
	void Update () {
	  if(hero)
      {
        distance = Vector3.Distance(hero.transform.position,transform.position);
      }
	   
	   if(fireController.isReacting)
	   {
	     StartCoroutine("walkAgain");
	   }
	  
	  if(distance <= 20f) 
	  {
		    print ("entered");
       if(!bulletnew)
       {
  	     bulletnew = true;
		if(transform.tag == "Enemy") {
		EnemyFireController9.isBulletFired = true;
		isEnemyStopped = true;
		GetComponent < AudioSource > ().clip = enemyfiresound;
        GetComponent < AudioSource > ().PlayOneShot(enemyfiresound);
	transform.GetComponent<charterscript2>().enabled = false;
	pistol.transform.localPosition = new Vector3(-0.015f,-0.015f,-0.111f);
	pistol.transform.localEulerAngles = new Vector3(75.73783f,-1.504761f,109.0735f);
	transform.GetComponent<Animation>().CrossFade("pistolshoot");
        // Keeps only look's yaw, so the gun turns level with pitch and roll zeroed.
        gun.transform.eulerAngles = new Vector3 (0, look.transform.eulerAngles.y, 0);
		}
       }
 	  }  else {
 	    EnemyFireController9.isBulletFired = false;
 	  if(isEnemyStopped)
 		{
 		   isEnemyStopped = false;
		   transform.GetComponent<charterscript2>().enabled = true;
			  pistol.transform.localPosition = new Vector3(-0.086f,0.019f,-0.037f);
			  pistol.transform.localEulerAngles = new Vector3(44.96992f,165.3597f,-111.6749f);
			  transform.GetComponent<Animation>().CrossFade("walk2");
 		}
      
	  }
	}
	
	void OnDestroy()
	{
	}
	IEnumerator walkAgain()
	{
	yield return new WaitForSeconds(1f);
	// Only resumes walking if the enemy is not mid-shot, since shooting disables charterscript2.
	if(transform.GetComponent<charterscript2>().enabled)
	{
		transform.GetComponent<Animation>().CrossFade("walk2");
		fireController.isReacting = false;
	}
	  
	}
}
