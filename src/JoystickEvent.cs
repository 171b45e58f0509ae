/*
 * Drives the robot's walk, run and idle animations and walking sound from the EasyJoystick named
 * "Move_Turn_Joystick", but only while TimeController.playerHealth is above zero. OnEnable
 * subscribes the two handlers to the joystick's static events, and OnDisable and OnDestroy remove
 * them. isPistol chooses between gun and plain clips. The shared enemyDetector.aniController flag
 * holds back movement animations, and Update starts kicked to clear it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class JoystickEvent : MonoBehaviour {


	

	public GameObject robo;
	public GameObject robotWalk;
	public GameObject pistol;
	public bool isPistol;


	
	// Update is called once per frame
	void Update () {
		// A new kicked coroutine starts on every frame that the flag is still true, so the first
		// one to finish clears it 0.7 seconds after it was first seen.
		if (enemyDetector.aniController) {
			StartCoroutine ("kicked");

		}
	}
	
	void OnEnable() {
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
	}
	
	//Unsubscribe from event
	void OnDisable() {
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	
	void OnDestroy()
	{
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	
	
	void On_JoystickMoveEnd(MovingJoystick move)
	{
		if(move.joystickName == "Move_Turn_Joystick" && TimeController.playerHealth > 0) 
		{

			GetComponent<AudioSource>().Stop();

			if (robotWalk) {

				robotWalk.GetComponent<AudioSource>().enabled=false;
			
			}
			
			// Stopping crossfades to gunIdle or idle1 even while aniController is set, and stops
			// walk3 and run1.
			if (robo) {

				if(isPistol)
				{

					pistol.transform.localPosition=new Vector3(-0.05129537f,-0.1330998f,0.02760936f);
					pistol.transform.localEulerAngles=new Vector3(-5.729706f,3.840625f,96.24806f);

					robo.GetComponent<Animation> ().CrossFade ("gunIdle");
				
				}

				else
				{

					robo.GetComponent<Animation> ().CrossFade ("idle1");
				
				}
				
				robo.GetComponent<Animation> ().Stop ("walk3");
				robo.GetComponent<Animation> ().Stop ("run1");
				
				
			}
			
		}
		
		
	}
	
	
	void On_JoystickMove(MovingJoystick move)
	{
		if (move.joystickName == "Move_Turn_Joystick" && TimeController.playerHealth > 0) {

			

			if (robotWalk) {

				
				robotWalk.GetComponent<AudioSource>().enabled=true;
			}
				
			// While aniController is set, walk animations are skipped, but the walk sound above is
			// still enabled.
			if (robo && !enemyDetector.aniController) {

				if(isPistol)
				{

					robo.GetComponentInChildren<LineRenderer>().enabled = true;
					robo.GetComponentInChildren<TargetDefiner>().enabled = true;
					pistol.transform.localPosition=new Vector3(-0.05129537f,-0.1330998f,0.02760936f);
					pistol.transform.localEulerAngles=new Vector3(-5.729706f,3.840625f,96.24806f);
					robo.GetComponent<Animation> ().CrossFade ("gunwalk");
				
				}

				else
				{

					robo.GetComponent<Animation> ().CrossFade ("walk3");
				
				}
				
			}
			
			// Only a horizontal deflection strictly between 0 and 0.5 gets in. For example, x =
			// 0.3 issues a second CrossFade after the walk one, while x = 0 or 0.7 leaves only the
			// walk clip.
			if (Mathf.Abs (move.joystickAxis.x) > 0 && Mathf.Abs (move.joystickAxis.x) < 0.5f && robo && !enemyDetector.aniController) {

				if(isPistol)
				{
					robo.GetComponentInChildren<LineRenderer>().enabled = true;
					robo.GetComponentInChildren<TargetDefiner>().enabled = true;
					pistol.transform.localPosition=new Vector3(-0.05129537f,-0.1330998f,0.02760936f);
					pistol.transform.localEulerAngles=new Vector3(-5.729706f,13.13223f,96.24806f);
					robo.GetComponent<Animation> ().CrossFade ("gunwalk");
				
				}

				else
				{

					robo.GetComponent<Animation> ().CrossFade ("run2");
				
				}
				
			}


		}

		
	}

	/// <summary>
	/// Waits 0.7 seconds, then clears the flag that blocks movement animations.
	/// </summary>
	IEnumerator kicked()
	{
		yield return new WaitForSeconds(0.7f); 
		enemyDetector.aniController=false;
	}


}
