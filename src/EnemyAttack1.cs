/*
 * Runs one enemy's attack. Each frame it measures the distance to hero, and at 20 units or less it
 * stops the walk script, sets the pistol's firing pose, plays the fire sound and raises
 * EnemyFireController1.isBulletFired. Beyond 20 units it restores the walk. bulletnew,
 * isEnemyStopped and distance are static, so all EnemyAttack1 instances share them. When
 * fireController.isReacting is set, the enemy returns to the walk clip a second later.
 */
using UnityEngine;
using System.Collections;

public class EnemyAttack1 : MonoBehaviour {
	public GameObject hero;
	public GameObject gun;
	public GameObject pistol;
	public GameObject look;
	private Animation anim;
	private float speed = 2.0f;
	static float distance = 0;
	public static bool bulletnew;
	public static bool isEnemyStopped;
    public AudioClip enemyfiresound;
	// Use this for initialization
	void Start () {
		bulletnew = false;
		EnemyAttack1.isEnemyStopped = false;
	}
	 
	// Update is called once per frame
	void Update () {
		if(hero){
			distance = Vector3.Distance(hero.transform.position, transform.position);
		}
		if(fireController.isReacting){
			StartCoroutine("walkAgain");
		}
		if(distance <= 20){
			// bulletnew keeps this block to one run until Start or another script clears it.
			if(bulletnew==false)
			{
				bulletnew=true;
				if(transform.tag =="Enemy")
				{
					EnemyFireController1.isBulletFired=true;
					isEnemyStopped = true;
                    GetComponent<AudioSource>().clip = enemyfiresound;
                    GetComponent<AudioSource>().PlayOneShot(enemyfiresound);
					transform.GetComponent<charterscript2>().enabled=false;
					pistol.transform.localPosition = new Vector3(-0.015f,-0.015f,-0.111f);
					pistol.transform.localEulerAngles = new Vector3(75.73783f,-1.504761f,109.0735f);
					transform.GetComponent<Animation>().CrossFade("pistolshoot");
					gun.transform.eulerAngles = new Vector3 (0,look.transform.eulerAngles.y,0);
					
				}
				}
		}
		else{
			EnemyFireController1.isBulletFired=false;
			if(isEnemyStopped){
				EnemyAttack1.isEnemyStopped = false;
				transform.GetComponent<charterscript2>().enabled=true;
				pistol.transform.localPosition = new Vector3(-0.086f,0.019f,-0.037f);
				pistol.transform.localEulerAngles = new Vector3(44.96992f,165.3597f,-111.6749f);
				transform.GetComponent<Animation>().CrossFade("walk2");
			}
		}
		
	}
	
	
	void OnDestroy()
	{
	}
	/// <summary>
	/// Waits 1 s, then resumes walk2 and clears isReacting only if the walk script is still on.
	/// Update starts a new copy of this coroutine on every frame that isReacting stays set.
	/// </summary>
	IEnumerator walkAgain() {
		yield return new WaitForSeconds(1f);
		if(transform.GetComponent<charterscript2>().enabled){
			transform.GetComponent<Animation>().CrossFade("walk2");
			fireController.isReacting=false;
		}
     }
}
