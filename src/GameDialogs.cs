/*
 * Runs one level's end-of-play and pause dialogs and switches the player between the on-foot
 * fighter and the car. Start resets the time scale, asks the ad library for an interstitial and
 * shows the saved cash; Update watches the car object and, once it is gone, a coroutine waits two
 * seconds, opens the failure dialog and freezes time. The success, failure, times-up and game-over
 * methods each show the interstitial, set TimeController.isGamePaused, show their panel with the
 * shared allBG backdrop and hide the play controls through DisableVehControls. That method picks
 * which controls to toggle from the static TimeController.isCar flag, which only the mode-switch
 * methods set, so it acts on whichever mode was chosen last. Progress lives in PlayerPrefs under
 * myCash and LevelOpen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GoogleMobileAds.Api;


public class GameDialogs : MonoBehaviour
{

	/// <summary>
	/// Result panels; each is switched on by its own Dia_ method and is not switched off again
	/// here, since the buttons on them reload or change the scene.
	/// </summary>
	public GameObject success;
	public GameObject failed;
	public GameObject timesup;
	public GameObject gameover;
	public GameObject paused;

	/// <summary>
	/// Backdrop shown together with every dialog, including the pause panel.
	/// </summary>
	public GameObject allBG;
	public GameObject canvas;
	public GameObject MD;


	public GameObject joystick;
	public GameObject btnFire;
	public GameObject target;
	public GameObject shield;
	public GameObject fighter;

	/// <summary>
	/// Car-mode objects; the mode-switch methods turn these on and the fighter-mode ones off, or
	/// the reverse, as a set.
	/// </summary>
	public GameObject carUICam;
	public GameObject car;
	public GameObject carCam;
	public GameObject btnCar;
	public GameObject btnRobot;
	public GameObject carPos;
	public GameObject robPos;

	public GameObject BtnCarFire;
	public GameObject btncharacter;
	public GameObject policeSound;

	public TextMesh timesuccess;
	public TextMesh timefail;
	private int cash;
	public TextMesh tmcash;
	public GameObject btn_Paused;
	public AudioClip carFireClip;
	private AudioSource audioSource;
	/// <summary>
	/// Set once the car has gone, so Update starts the failure coroutine a single time; nothing
	/// here clears it, so only a scene reload resets it.
	/// </summary>
	private bool isFailing;

	//Time required to complete levels
	int[] timeToCompleteLevels = new int[] {
        0,    //LevelZero
        0,      //LevelOne
        0,     //LevelTwo
        10,   //Level 1
        160,    //Level2
        140,   //Level3
        120,   //Level4
        100,   //Level5
        120,  //Level6
        130,   //Level7
        145,   //Level8
        150,    //Level9
        165,   //Level10
        };

	public GameObject loading;

	void Start() {
		// Time.timeScale carries over between scene loads, and lvlfailed leaves it at 0; without
		// this reset the scaled WaitForSeconds in a restarted level would never end.
		Time.timeScale = 1;

		GoogleMobileAdsDemoScript.RequestInterstitial ();

		audioSource = GetComponent<AudioSource>();
		tmcash.text = PlayerPrefs.GetInt ("myCash").ToString ();
	}

	void Update()
	{
		// Once the car is destroyed it compares equal to null under Unity's overloaded check,
		// which starts the failure sequence once.
		if (!car && !isFailing) {
			// Raised before the coroutine starts, so the frames that run during its two-second
			// wait do not start more copies.
			isFailing = true;
			StartCoroutine( "lvlfailed" );
		}
	}

	IEnumerator lvlfailed ()
	{
		// Set before the wait, so it takes effect two seconds ahead of the failure dialog.
		GameUI.soundoff = 1;
		yield return new WaitForSeconds (2f);
		// Looks the dialog component up on the MainCamera-tagged object instead of using this
		// instance, so that object must carry a GameDialogs.
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Failed ();
		// Freezing time comes after the dialog opens; Btn_Restart and Btn_Main then reload a
		// scene, whose Start sets the scale back to 1.
		Time.timeScale = 0f;
	}

	public void ShowAdd(){
		GoogleMobileAdsDemoScript.ShowInterstitial ();

		if (btn_Paused) {
			btn_Paused.SetActive (false);
		}
	}
	public void Dia_Success()
	{

		ShowAdd ();
		// The success, failure, times-up and game-over dialogs all raise this static pause flag;
		// only Btn_Resume here lowers it again.
		TimeController.isGamePaused = true;
		btn_Paused.SetActive (false);
		success.SetActive (true);
		// Adds 100 to the stored cash, which starts at 0 when the key is missing, e.g. 250 becomes
		// 350; the tmcash text is only refreshed in Start.
		PlayerPrefs.SetInt ("myCash",PlayerPrefs.GetInt("myCash")+100);
		allBG.SetActive (true);
		DisableVehControls (false);



		//check next level to unlocked
		if (PlayerPrefs.GetInt ("LevelOpen") < Application.loadedLevel) {
			PlayerPrefs.SetInt ("LevelOpen", Application.loadedLevel );
		}
	}
	public void Dia_Failed()
	{

		ShowAdd ();

		TimeController.isGamePaused = true;
		btn_Paused.SetActive (false);
		failed.SetActive (true);
		allBG.SetActive (true);
		DisableVehControls (false);
	}
	public void Dia_Paused(bool a)
	{
		// Pausing hides the controls, since DisableVehControls gets the opposite of a; this method
		// leaves Time.timeScale alone.
		paused.SetActive (a);
		allBG.SetActive (a);
		DisableVehControls (!a);
	}

	public void Dia_GameOver()
	{
		ShowAdd ();

		TimeController.isGamePaused = true;
		gameover.SetActive (true);
		allBG.SetActive (true);
		DisableVehControls (false);
	}
	public void Dia_TimesUp()
	{
		ShowAdd ();

		TimeController.isGamePaused = true;
		btn_Paused.SetActive (false);
		timesup.SetActive (true);
		allBG.SetActive (true);
		DisableVehControls (false);
	}

	/// <summary>
	/// Despite the name, true shows the controls and false hides them; the canvas follows a in both
	/// modes.
	/// </summary>
	public void DisableVehControls(bool a)
	{
		canvas.SetActive (a);
		if (!TimeController.isCar) {
			joystick.SetActive (a);
			btnCar.SetActive (a);
			// The fighter and car are null-checked because the car may already be destroyed when a
			// dialog opens.
			if(fighter)
			fighter.SetActive (a);
		} else {
			btnRobot.SetActive (a);
			carUICam.SetActive (a);
			if(car)
			car.SetActive (a);
		}
	}
	//success&fail buttons
	public void Btn_Main()
	{
		Application.LoadLevel(0);
	}
	//gameover buttons
	public void Btn_Play()
	{
		MD.SetActive (false);
		fighter.SetActive (true);
		// Restarts play from the game-over panel: it re-enables the TimeController on the camera
		// object and sends SetTar to that object and its parents.
		GameObject.FindWithTag ("MainCamera").GetComponent<TimeController> ().enabled = true; 
		GameObject.FindWithTag ("MainCamera").SendMessageUpwards ("SetTar");
		shield.SetActive (true);
		target.SetActive (true);
		joystick.SetActive (true);
		btnFire.SetActive (true);
		btnCar.SetActive (true);
		GameObject.FindWithTag ("MainCamera").GetComponent<AudioSource> ().Play ();
		// The camera's audio is started and then set to loop, so it repeats until stopped.
		GameObject.FindWithTag ("MainCamera").GetComponent<AudioSource> ().loop = true;
	}
	public void Btn_Restart()
	{
		Application.LoadLevel (Application.loadedLevel);
		loading.SetActive (true);
	}
	public void Btn_Next()
	{
		// Loads the next scene in build order, which matches the index that Dia_Success stored in
		// LevelOpen.
		Application.LoadLevel(Application.loadedLevel+1);
	}
	//paused buttons
	public void Btn_Resume()
	{
		Dia_Paused(false);
		TimeController.isGamePaused = false;
		// Time must be unpaused here as well, since the pause flag alone does not restore the time
		// scale.
		Time.timeScale=1f;
	}

	void robotBtn()
	////btt_1 role to fighter mode
	{
		
		// Switches back to the fighter: the box colliders that the PlayerController holds in AA
		// through AA14 are made solid again, reversing carBtn, and each is skipped when
		// unassigned.
		if (fighter.GetComponent<PlayerController> ().AA) {
			fighter.GetComponent<PlayerController> ().AA.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA1) {
			fighter.GetComponent<PlayerController> ().AA1.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA2) {
			fighter.GetComponent<PlayerController> ().AA2.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA3) {
			fighter.GetComponent<PlayerController> ().AA3.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA4) {
			fighter.GetComponent<PlayerController> ().AA4.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA5) {
			fighter.GetComponent<PlayerController> ().AA5.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA6) {
			fighter.GetComponent<PlayerController> ().AA6.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA7) {
			fighter.GetComponent<PlayerController> ().AA7.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA8) {
			fighter.GetComponent<PlayerController> ().AA8.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA9) {
			fighter.GetComponent<PlayerController> ().AA9.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA10) {
			fighter.GetComponent<PlayerController> ().AA10.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA11) {
			fighter.GetComponent<PlayerController> ().AA11.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA12) {
			fighter.GetComponent<PlayerController> ().AA12.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA13) {
			fighter.GetComponent<PlayerController> ().AA13.GetComponent<BoxCollider> ().isTrigger = false;
		}
		if (fighter.GetComponent<PlayerController> ().AA14) {
			fighter.GetComponent<PlayerController> ().AA14.GetComponent<BoxCollider> ().isTrigger = false;
		}


		// The fighter appears at robPos facing the way the car faced, and isCar is cleared so
		// DisableVehControls acts on the fighter controls.
		fighter.transform.position = robPos.transform.position;
		fighter.transform.rotation = car.transform.rotation;
		TimeController.isCar = false;
		car.SetActive (false);
		carUICam.SetActive (false);
		BtnCarFire.SetActive (false);
		carCam.SetActive (false);
		btnRobot.SetActive (true);
		btnRobot.SetActive (false);
		btnCar.SetActive (true);
		joystick.SetActive (true);
		btnFire.SetActive (true);
		fighter.SetActive (true);
	}

	void carBtn()
	//btt_2 role to car mode
	{

		// Switches to the car: the same PlayerController colliders are turned into triggers, the
		// mirror image of robotBtn.
		if (fighter.GetComponent<PlayerController> ().AA) {
			fighter.GetComponent<PlayerController> ().AA.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA1) {
			fighter.GetComponent<PlayerController> ().AA1.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA2) {
			fighter.GetComponent<PlayerController> ().AA2.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA3) {
			fighter.GetComponent<PlayerController> ().AA3.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA4) {
			fighter.GetComponent<PlayerController> ().AA4.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA5) {
			fighter.GetComponent<PlayerController> ().AA5.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA6) {
			fighter.GetComponent<PlayerController> ().AA6.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA7) {
			fighter.GetComponent<PlayerController> ().AA7.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA8) {
			fighter.GetComponent<PlayerController> ().AA8.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA9) {
			fighter.GetComponent<PlayerController> ().AA9.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA10) {
			fighter.GetComponent<PlayerController> ().AA10.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA11) {
			fighter.GetComponent<PlayerController> ().AA11.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA12) {
			fighter.GetComponent<PlayerController> ().AA12.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA13) {
			fighter.GetComponent<PlayerController> ().AA13.GetComponent<BoxCollider> ().isTrigger = true;
		}
		if (fighter.GetComponent<PlayerController> ().AA14) {
			fighter.GetComponent<PlayerController> ().AA14.GetComponent<BoxCollider> ().isTrigger = true;
		}


		// The car is placed at carPos facing the way the fighter faced before the fighter is
		// hidden.
		car.transform.position = carPos.transform.position;
		car.transform.rotation = fighter.transform.rotation;
		TimeController.isCar = true;
		joystick.SetActive (false);
		btnFire.SetActive (false);
		fighter.SetActive (false);
		carCam.SetActive (true);
		carUICam.SetActive (true);
		btnRobot.SetActive (true);
		btnRobot.SetActive (true);

		btnCar.SetActive (false); 

		car.SetActive (true);
		BtnCarFire.SetActive (true);
	}




	/// <summary>
	/// Same swap to the fighter as robotBtn but without touching the colliders; it also hides
	/// btncharacter.
	/// </summary>
	void robotBtn2()
	{
		fighter.transform.position = robPos.transform.position;
		fighter.transform.rotation = car.transform.rotation;
		TimeController.isCar = false;
		car.SetActive (false);
		carUICam.SetActive (false);
		BtnCarFire.SetActive (false);
		btncharacter.SetActive (false);
		carCam.SetActive (false);
		btnRobot.SetActive (true);
		btnRobot.SetActive (false);
		btnCar.SetActive (true);
		joystick.SetActive (true);
		btnFire.SetActive (true);
		fighter.SetActive (true);
	}

	/// <summary>
	/// Same swap to the car as carBtn without the collider changes, and it shows btncharacter,
	/// which leads to btnCharacter.
	/// </summary>
	void carBtn2()
	{
		car.transform.position = carPos.transform.position;
		car.transform.rotation = fighter.transform.rotation;
		TimeController.isCar = true;
		joystick.SetActive (false);
		btnFire.SetActive (false);
		fighter.SetActive (false);
		carCam.SetActive (true);
		carUICam.SetActive (true);
		btncharacter.SetActive (true);
		btnRobot.SetActive (true);
		btnRobot.SetActive (true);

		btnCar.SetActive (false);

		car.SetActive (true);
		BtnCarFire.SetActive (true);
	}

	void btnCharacter()
	//change player from car to robot
	{
		// Leaves the car where it is instead of hiding it: it is made kinematic so it stops
		// reacting to physics, and its RadarSystem is switched off.
		policeSound.GetComponent<AudioSource> ().enabled = false;
		fighter.transform.position = robPos.transform.position;
		carUICam.SetActive (false);
		carCam.SetActive (false);
		btncharacter.SetActive (false);
		btnRobot.SetActive (false);
		carPos.SetActive (false);
		joystick.SetActive (true);
		btnFire.SetActive (true);
		fighter.SetActive (true);

		TimeController.isCar = false;

		car.GetComponent<Rigidbody> ().isKinematic = true;
		car.GetComponent<RadarSystem> ().enabled = false;
		// Relies on the car's hierarchy order: child 1, then its child 2, then that object's child
		// 1 must hold a BoxCollider, or this throws.
		car.transform.GetChild (1).GetChild (2).GetChild (1).GetComponent<BoxCollider> ().enabled=true;
	}

	void carFire()
	//play car fire sound
	{
		// PlayOneShot lets quick shots overlap on the AudioSource fetched in Start; the static
		// flag then tells fireController that a bullet was fired.
		audioSource.PlayOneShot (carFireClip);
		fireController.isBulletFired = true;
	}

}
