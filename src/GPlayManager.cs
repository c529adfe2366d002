/*
 * Runs one race scene. Start resets a few saved race keys, picks cameras from the stored Env, and
 * calls PlayGame. PlayGame turns on the saved car and uses the saved Level to set the time limit
 * and which opponent cars appear and where. Game starts the countdown: TimeToGo steps the shared
 * time field from 3 down to -1 once a second, and FixedUpdate treats -1 as the race running,
 * draining timeValue into the timer text until the failed panel freezes the game. When the
 * countdown ends, incSpeed raises opponent spline speeds in three timed steps, while the other
 * public methods handle paid level unlocks from HighScore, pause and mute, and scene changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class GPlayManager : MonoBehaviour {

	/// <summary>
	/// Awake overwrites this, so with more than one manager in a scene the last one to wake is the
	/// one stored.
	/// </summary>
	public static GPlayManager gpManager;
	public GameObject PlayerCars;
	public GameObject opponents, opponents2;
	public GameObject controlls;
	/// <summary>
	/// PlayGame either repoints cameraTarget at the chosen car or moves the existing target onto
	/// it, depending on the car index.
	/// </summary>
	public camSwitcher carsCam;
	public GameObject cam,cam1, cam2;
	public Transform CoM;
	/// <summary>
	/// FixedUpdate hides entries 0 and 1 once the race starts, so at least two are needed.
	/// </summary>
	public GameObject[] girl;
	public Animation anim;
	public GameObject skip;
	public AudioSource audioSource;
	/// <summary>
	/// TimeToGo plays entry 0 on each number and entry 1 on GO, so at least two clips are needed.
	/// </summary>
	public AudioClip[] clips;

	public GameObject modePanel;

	// Count down
	public Text timer,timeEnd;
	public Text ToGo;
	public Text Go;

	public float pos1 = 90f;

	/// <summary>
	/// Countdown state shared by TimeToGo and FixedUpdate: 3, 2 and 1 show numbers, 0 shows GO, and
	/// -1 means the race is running and its clock ticks.
	/// </summary>
	public int time = 3;
	/// <summary>
	/// Seconds left to finish, set by PlayGame to 150 or 180 and drained in FixedUpdate once time
	/// reaches -1.
	/// </summary>
	public float timeValue = 0;
	/// <summary>
	/// Drained in FixedUpdate only while the cut key is 1; toGo holds its rounded whole-second
	/// value.
	/// </summary>
	public float timeToGo = 0;

	public int toGo = 0;
	public float timeValue2 = 0;
	public int valueSet = 0;

	//End panel
	public GameObject EndPanel;
	public GameObject CareerPanel;
	public GameObject lockPanel;
	public GameObject backPanel;
	public GameObject pausePanel;
	public GameObject failedPanel;
	public GameObject objectivePanel;
	public GameObject cube;

	public GameObject[] positionCube;
	public GameObject positiontrack2,camtrack2;
	/// <summary>
	/// Spawn points matched to opponent children by index; levels 9 and 10 read four entries, so
	/// both arrays need at least four.
	/// </summary>
	public GameObject[] positionO2 ;
	public GameObject[] positionO1 ;
	public GameObject obj,obj2;
	/// <summary>
	/// Levels 1 to 5 turn on the first child of entries 0 to 4, so five entries, each with a child,
	/// are needed.
	/// </summary>
	public GameObject[] words;

	public Text tScore,tScore2,coinsNeed;
	/// <summary>
	/// Base unlock price; Level2, Level3 and Level4 charge one, two and three times it.
	/// </summary>
	public int coinsValue = 0;
	public bool checkUnlock = false;
	/// <summary>
	/// Price of the last locked level pressed, which purchase deducts; it keeps its initial value
	/// until a locked level button sets it.
	/// </summary>
	public int coinsToMinus = 0;

	public float choice = 0;
	public bool free = false;
	public float pos2 = 0;

	public bool respawn = false;

	public GameObject[] sounds;
	public GameObject[] particles;

	public GameObject[] trafficForward;
	public GameObject[] traficOpposite;


	void Awake()
	{
		// AdsManager.instance must already exist when this runs, because the banner call comes
		// before gpManager is assigned.
		AdsManager.instance.ShowBanner();
		gpManager = this;
	}

	// Use this for initialization
	void Start () {

		PlayerPrefs.SetInt ("position", 0);
		PlayerPrefs.SetInt ("pick", 0);
		// Controls stay hidden until FixedUpdate sees the countdown reach -1.
		controlls.SetActive (false);

		// Env is read before PlayGame below, so this uses the value saved before the scene loaded;
		// PlayGame then stores Env 1 for levels 1 to 5.
		if(PlayerPrefs.GetInt("Env") == 2)
		{
			carsCam.cameraTarget.transform.position = camtrack2.transform.position;
			cam1.SetActive (true);
		}

		// Convert.ToInt32 rounds to the nearest whole number, with halves going to even, so a
		// timeToGo of 2.5 gives 2 and 2.6 gives 3.
		toGo = System.Convert.ToInt32 (timeToGo);

		PlayerPrefs.SetInt ("Respawn",0);
		PlayerPrefs.SetInt ("position",0);
		// With cut at 0, FixedUpdate leaves timeToGo alone until Game sets it to 1.
		PlayerPrefs.SetInt ("cut",0);

		if(PlayerPrefs.GetInt("Env")==1)
		{
			cam.SetActive (true);
			cam2.SetActive (false);
		}
	

		PlayGame ();
	}
	/// <summary>
	/// WaitForSeconds uses scaled time, so a pause at timeScale 0 holds the schedule. Speeds rise
	/// by 5 after 5 s, by 8 after 15 s and by 17 after 25 s, which is 30 in all. The change hits
	/// all four children of both opponent groups, active or not, so each group needs four children
	/// with a splineMove.
	/// </summary>
	IEnumerator incSpeed(){
		yield return new WaitForSeconds (5f);
		opponents.transform.GetChild (0).gameObject.GetComponent<SWS.splineMove> ().speed += 5f;
		opponents.transform.GetChild (1).gameObject.GetComponent<SWS.splineMove> ().speed += 5f;
		opponents.transform.GetChild (2).gameObject.GetComponent<SWS.splineMove> ().speed += 5f;
		opponents.transform.GetChild (3).gameObject.GetComponent<SWS.splineMove> ().speed += 5f;

		opponents2.transform.GetChild (0).gameObject.GetComponent<SWS.splineMove> ().speed += 5f;
		opponents2.transform.GetChild (1).gameObject.GetComponent<SWS.splineMove> ().speed += 5f;
		opponents2.transform.GetChild (2).gameObject.GetComponent<SWS.splineMove> ().speed += 5f;
		opponents2.transform.GetChild (3).gameObject.GetComponent<SWS.splineMove> ().speed += 5f;


		yield return new WaitForSeconds (10f);
		opponents.transform.GetChild (0).gameObject.GetComponent<SWS.splineMove> ().speed += 8f;
		opponents.transform.GetChild (1).gameObject.GetComponent<SWS.splineMove> ().speed += 8f;
		opponents.transform.GetChild (2).gameObject.GetComponent<SWS.splineMove> ().speed += 8f;
		opponents.transform.GetChild (3).gameObject.GetComponent<SWS.splineMove> ().speed += 8f;
		opponents2.transform.GetChild (0).gameObject.GetComponent<SWS.splineMove> ().speed += 8f;
		opponents2.transform.GetChild (1).gameObject.GetComponent<SWS.splineMove> ().speed += 8f;
		opponents2.transform.GetChild (2).gameObject.GetComponent<SWS.splineMove> ().speed += 8f;
		opponents2.transform.GetChild (3).gameObject.GetComponent<SWS.splineMove> ().speed += 8f;


		yield return new WaitForSeconds (10f);
		opponents.transform.GetChild (0).gameObject.GetComponent<SWS.splineMove> ().speed += 17f;
		opponents.transform.GetChild (1).gameObject.GetComponent<SWS.splineMove> ().speed += 17f;
		opponents.transform.GetChild (2).gameObject.GetComponent<SWS.splineMove> ().speed += 17f;
		opponents.transform.GetChild (3).gameObject.GetComponent<SWS.splineMove> ().speed += 17f;
		opponents2.transform.GetChild (0).gameObject.GetComponent<SWS.splineMove> ().speed += 17f;
		opponents2.transform.GetChild (1).gameObject.GetComponent<SWS.splineMove> ().speed += 17f;
		opponents2.transform.GetChild (2).gameObject.GetComponent<SWS.splineMove> ().speed += 17f;
		opponents2.transform.GetChild (3).gameObject.GetComponent<SWS.splineMove> ().speed += 17f;


	}

	/// <summary>
	/// Switches to the race camera and starts the countdown: TimeToGo first runs 0.5 s from now and
	/// then every second, so from time 3 the calls show 3, 2, 1 and GO, and stop at 4.5 s. Calling
	/// Game again adds a second schedule that steps time twice per interval until CancelInvoke
	/// removes both.
	/// </summary>
	public void Game(){

		PlayerPrefs.SetInt ("cut", 1);
		cam.SetActive (false);
		cam1.SetActive (false);
		cam2.SetActive (true);
		skip.SetActive (false);
		InvokeRepeating("TimeToGo",0.5f,1f);

	}

	/// <summary>
	/// Everything here comes from saved keys: SelectedCar picks the car child, Level picks the time
	/// limit and opponents, and for levels 6 to 10 Env picks the track and opponent group. A Level
	/// outside 1 to 10 leaves timeValue as it was, and if that is below 0.5 FixedUpdate fails the
	/// race on its first running step.
	/// </summary>
	public void PlayGame(){

		choice = Random.Range (1f,2f);

		// Time.timeScale is global, and Pause, Back and a failed race leave it at 0, so it is
		// reset before setup.
		Time.timeScale = 1f;
		// Car 0 only moves the current camera target onto the car's position, while cars 1 to 5
		// become the camera target themselves.
		if(PlayerPrefs.GetInt("SelectedCar") == 0)
		{
			PlayerCars.transform.GetChild(0).gameObject.SetActive (true);
			carsCam.cameraTarget.transform.position = PlayerCars.transform.GetChild (0).transform.position;

		}
		else if(PlayerPrefs.GetInt("SelectedCar") == 1)
		{
			PlayerCars.transform.GetChild(1).gameObject.SetActive (true);
			carsCam.cameraTarget = PlayerCars.transform.GetChild (1).gameObject.transform;
		}

		if(PlayerPrefs.GetInt("SelectedCar") == 2)
		{
			PlayerCars.transform.GetChild(2).gameObject.SetActive (true);
			carsCam.cameraTarget = PlayerCars.transform.GetChild (2).gameObject.transform;
		}
		if(PlayerPrefs.GetInt("SelectedCar") == 3)
		{
			PlayerCars.transform.GetChild(3).gameObject.SetActive (true);
			carsCam.cameraTarget = PlayerCars.transform.GetChild (3).gameObject.transform;
		}
		if(PlayerPrefs.GetInt("SelectedCar") == 4)
		{
			PlayerCars.transform.GetChild(4).gameObject.SetActive (true);
			carsCam.cameraTarget = PlayerCars.transform.GetChild (4).gameObject.transform;
		}
		if(PlayerPrefs.GetInt("SelectedCar") == 5)
		{
			PlayerCars.transform.GetChild(5).gameObject.SetActive (true);
			carsCam.cameraTarget = PlayerCars.transform.GetChild (5).gameObject.transform;
		}


		// Levels 1 to 5 all allow 150 seconds, show that level's words entry and store Env 1, so
		// later Start or PlayGame calls read environment 1.
		if (PlayerPrefs.GetInt ("Level") == 1) {
			timeValue = 150;

			words [0].transform.GetChild (0).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Env", 1);
		}
		if (PlayerPrefs.GetInt ("Level") == 2) {
			timeValue = 150;

			words [1].transform.GetChild (0).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Env", 1);
		}
		if (PlayerPrefs.GetInt ("Level") == 3) {
			timeValue = 150;

			words [2].transform.GetChild (0).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Env", 1);
		}
		if (PlayerPrefs.GetInt ("Level") == 4) {
			timeValue = 150;

			words [3].transform.GetChild (0).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Env", 1);
		}
		if (PlayerPrefs.GetInt ("Level") == 5) {
			timeValue = 150;

			words [4].transform.GetChild (0).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Env", 1);
		}

		// Levels 6 to 10 differ only in opponent count: two for levels 6 and 7, three for 8, and
		// four for 9 and 10. Env 2 moves the car to positiontrack2, uses opponents2 with
		// positionO2 and allows 180 seconds; any other Env uses opponents with positionO1 and
		// allows 150.
		if (PlayerPrefs.GetInt ("Level") == 6) {
			
			if(PlayerPrefs.GetInt("Env") == 2)
			{
				// SelectedCar is used directly as a child index here, so it must name an existing
				// child of PlayerCars.
				PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position = positiontrack2.transform.position;
				PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.rotation = positiontrack2.transform.rotation;
				carsCam.cameraTarget.transform.position = PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).transform.position;

				opponents2.transform.GetChild (0).gameObject.SetActive (true);
				opponents2.transform.GetChild (1).gameObject.SetActive (true);

				opponents2.transform.GetChild (0).gameObject.transform.position = positionO2 [0].transform.position;
				opponents2.transform.GetChild (1).gameObject.transform.position = positionO2 [1].transform.position;

				timeValue = 180;
			}
			else
			{
				timeValue = 150;
				opponents.transform.GetChild (0).gameObject.SetActive (true);
				opponents.transform.GetChild (1).gameObject.SetActive (true);

				opponents.transform.GetChild (0).gameObject.transform.position = positionO1 [0].transform.position;
				opponents.transform.GetChild (1).gameObject.transform.position = positionO1 [1].transform.position;
			}

		}
		if (PlayerPrefs.GetInt ("Level") == 7) {
			if(PlayerPrefs.GetInt("Env") == 2)
			{
				PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position = positiontrack2.transform.position;
				PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.rotation = positiontrack2.transform.rotation;
				carsCam.cameraTarget.transform.position = PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).transform.position;

				opponents2.transform.GetChild (0).gameObject.SetActive (true);
				opponents2.transform.GetChild (1).gameObject.SetActive (true);

				opponents2.transform.GetChild (0).gameObject.transform.position = positionO2 [0].transform.position;
				opponents2.transform.GetChild (1).gameObject.transform.position = positionO2 [1].transform.position;

				timeValue = 180;
			}
			else
			{
				timeValue = 150;
				opponents.transform.GetChild (0).gameObject.SetActive (true);
				opponents.transform.GetChild (1).gameObject.SetActive (true);

				opponents.transform.GetChild (0).gameObject.transform.position = positionO1 [0].transform.position;
				opponents.transform.GetChild (1).gameObject.transform.position = positionO1 [1].transform.position;
			}
		}
		if (PlayerPrefs.GetInt ("Level") == 8) {
			if(PlayerPrefs.GetInt("Env") == 2)
			{
				PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position = positiontrack2.transform.position;
				PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.rotation = positiontrack2.transform.rotation;
				carsCam.cameraTarget.transform.position = PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).transform.position;

				opponents2.transform.GetChild (0).gameObject.SetActive (true);
				opponents2.transform.GetChild (1).gameObject.SetActive (true);
				opponents2.transform.GetChild (2).gameObject.SetActive (true);

				opponents2.transform.GetChild (0).gameObject.transform.position = positionO2 [0].transform.position;
				opponents2.transform.GetChild (1).gameObject.transform.position = positionO2 [1].transform.position;
				opponents2.transform.GetChild (2).gameObject.transform.position = positionO2 [2].transform.position;

				timeValue = 180;
			}
			else
			{
				timeValue = 150;
				opponents.transform.GetChild (0).gameObject.SetActive (true);
				opponents.transform.GetChild (1).gameObject.SetActive (true);
				opponents.transform.GetChild (2).gameObject.SetActive (true);

				opponents.transform.GetChild (0).gameObject.transform.position = positionO1 [0].transform.position;
				opponents.transform.GetChild (1).gameObject.transform.position = positionO1 [1].transform.position;
				opponents.transform.GetChild (2).gameObject.transform.position = positionO1 [2].transform.position;
			}
		}
		if (PlayerPrefs.GetInt ("Level") == 9) {
			if(PlayerPrefs.GetInt("Env") == 2)
			{
				PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position = positiontrack2.transform.position;
				PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.rotation = positiontrack2.transform.rotation;
				carsCam.cameraTarget.transform.position = PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).transform.position;

				opponents2.transform.GetChild (0).gameObject.SetActive (true);
				opponents2.transform.GetChild (1).gameObject.SetActive (true);
				opponents2.transform.GetChild (2).gameObject.SetActive (true);
				opponents2.transform.GetChild (3).gameObject.SetActive (true);

				opponents2.transform.GetChild (0).gameObject.transform.position = positionO2 [0].transform.position;
				opponents2.transform.GetChild (1).gameObject.transform.position = positionO2 [1].transform.position;
				opponents2.transform.GetChild (2).gameObject.transform.position = positionO2 [2].transform.position;
				opponents2.transform.GetChild (3).gameObject.transform.position = positionO2 [3].transform.position;

				timeValue = 180;
			}
			else
			{
				timeValue = 150;
				opponents.transform.GetChild (0).gameObject.SetActive (true);
				opponents.transform.GetChild (1).gameObject.SetActive (true);
				opponents.transform.GetChild (2).gameObject.SetActive (true);
				opponents.transform.GetChild (3).gameObject.SetActive (true);

				opponents.transform.GetChild (0).gameObject.transform.position = positionO1 [0].transform.position;
				opponents.transform.GetChild (1).gameObject.transform.position = positionO1 [1].transform.position;
				opponents.transform.GetChild (2).gameObject.transform.position = positionO1 [2].transform.position;
				opponents.transform.GetChild (3).gameObject.transform.position = positionO1 [3].transform.position;
			}
		}
			
		if (PlayerPrefs.GetInt ("Level") == 10) {
			
			if(PlayerPrefs.GetInt("Env") == 2)
			{
				PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position = positiontrack2.transform.position;
				PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.rotation = positiontrack2.transform.rotation;
				carsCam.cameraTarget.transform.position = PlayerCars.transform.GetChild (PlayerPrefs.GetInt("SelectedCar")).transform.position;

				opponents2.transform.GetChild (0).gameObject.SetActive (true);
				opponents2.transform.GetChild (1).gameObject.SetActive (true);
				opponents2.transform.GetChild (2).gameObject.SetActive (true);
				opponents2.transform.GetChild (3).gameObject.SetActive (true);

				opponents2.transform.GetChild (0).gameObject.transform.position = positionO2 [0].transform.position;
				opponents2.transform.GetChild (1).gameObject.transform.position = positionO2 [1].transform.position;
				opponents2.transform.GetChild (2).gameObject.transform.position = positionO2 [2].transform.position;
				opponents2.transform.GetChild (3).gameObject.transform.position = positionO2 [3].transform.position;

				timeValue = 180;
			}
			else
			{
				timeValue = 150;
				opponents.transform.GetChild (0).gameObject.SetActive (true);
				opponents.transform.GetChild (1).gameObject.SetActive (true);
				opponents.transform.GetChild (2).gameObject.SetActive (true);
				opponents.transform.GetChild (3).gameObject.SetActive (true);

				opponents.transform.GetChild (0).gameObject.transform.position = positionO1 [0].transform.position;
				opponents.transform.GetChild (1).gameObject.transform.position = positionO1 [1].transform.position;
				opponents.transform.GetChild (2).gameObject.transform.position = positionO1 [2].transform.position;
				opponents.transform.GetChild (3).gameObject.transform.position = positionO1 [3].transform.position;
			}
		}
	}

	public void QuitGame(){
		Application.Quit ();
	}
	public void FreeRoam(){
		free = true;
		PlayGame ();

	}
	public void CareerMode(){
		tScore2.text = "Total Score: "+PlayerPrefs.GetInt ("HighScore");
		CareerPanel.SetActive (true);
	}
	/// <summary>
	/// None of the level buttons writes the Level key; PlayGame sets up whichever level is already
	/// stored.
	/// </summary>
	public void Level1(){
		
		PlayGame ();

	}
	/// <summary>
	/// While locked, this shows the price on the lock panel and stores it for purchase; with
	/// coinsValue 100, Level2 costs 100, Level3 200 and Level4 300.
	/// </summary>
	public void Level2(){
		if(checkUnlock == false)
		{
			coinsNeed.text = coinsValue.ToString ();
			coinsToMinus = coinsValue;
			lockPanel.SetActive (true);
		}
		else
		{
			PlayGame ();
		}
	}
	public void Level3(){
		
		if(checkUnlock == false)
		{
			coinsNeed.text = (coinsValue*2).ToString ();
			coinsToMinus = coinsValue * 2;
			lockPanel.SetActive (true);
		}
		else
		{
			PlayGame ();
		}

	}
	public void Level4(){
			if(checkUnlock == false)
			{
				coinsNeed.text = (coinsValue*3).ToString ();
				coinsToMinus = coinsValue * 3;
				lockPanel.SetActive (true);
			}
			else
			{
				PlayGame ();
			}
	}
	/// <summary>
	/// Unlocks when the saved HighScore covers the price, and takes the price off HighScore.
	/// checkUnlock is a single flag, so once it is set every level button goes straight to
	/// PlayGame.
	/// </summary>
	public void purchase(){
		// An equal balance is enough: a price of 300 against a HighScore of 300 unlocks and leaves
		// 0.
		if (coinsToMinus <= PlayerPrefs.GetInt ("HighScore")) {
			checkUnlock = true;
			PlayerPrefs.SetInt ("HighScore", PlayerPrefs.GetInt ("HighScore") - coinsToMinus);
		} else {
			Debug.Log ("You don't have money!");
		}
	}

	/// <summary>
	/// Freezes the game behind the back panel; NoBack only restores the time scale.
	/// </summary>
	public void Back(){
		backPanel.SetActive (true);
		Time.timeScale = 0;
	}

	/// <summary>
	/// volPause records that the pause muted the listener, so Resume knows to restore it.
	/// </summary>
	public void Pause(){
		pausePanel.SetActive (true);
		AudioListener.volume = 0;
		PlayerPrefs.SetInt ("volPause", 1);
		Time.timeScale = 0;
	}
	public void Restart(){
		// Time.timeScale survives scene loads, and LoadScene completes after this frame, so
		// setting the scale to 1 afterwards still takes effect; without it, the Levels scene would
		// open frozen after a pause or a failed race.
		SceneManager.LoadScene ("Levels");
		Time.timeScale = 1;
	}
	public void Resume(){
		Time.timeScale = 1;
		// Sound comes back only for a player who left it on in the main menu ("sysVolume" 1).
		if (PlayerPrefs.GetInt ("volPause") == 1 && PlayerPrefs.GetInt ("sysVolume") == 1) {
			AudioListener.volume = 1;
			PlayerPrefs.SetInt ("volPause", 0);
		}
	}
	public void NoBack(){
		Time.timeScale = 1;
	}

	public void Next(){
		AdsManager.instance.ShowAd();
		// Sets volPause without muting anything, so a later Resume with sysVolume 1 sets listener
		// volume to 1.
		PlayerPrefs.SetInt("volPause",1);
		SceneManager.LoadScene ("Levels");
		Time.timeScale = 1;
	}
	public void Levels(){
		AdsManager.instance.ShowAd();
		// Works like Next but stores NextLevel 1 instead of volPause.
		PlayerPrefs.SetInt ("NextLevel", 1);
		SceneManager.LoadScene ("Levels");
		Time.timeScale = 1;

	}
	public void Home(){
		AdsManager.instance.ShowAd();
	
		SceneManager.LoadScene ("Mainmenu");
		Time.timeScale = 1;
	}
	public void Back1(){
		
		SceneManager.LoadScene ("VehicleSelection");
		Time.timeScale = 1;
	}

	public void Nos(){
		print ("abccccccc");
	}

	// Update is called once per frame
	void Update () {
		
	}
	public void stopText()
	{
		Go.text = string.Empty;
	}


	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed step, so each call takes one physics
	/// step's length off the counters.
	/// </summary>
	void FixedUpdate () {
		
		if ( PlayerPrefs.GetInt("cut") ==  1) {
			
			timeToGo -= Time.deltaTime;
		}
		toGo = System.Convert.ToInt32 (timeToGo);
		// Once the countdown has run out this schedules another stopText call every physics step.
		if (toGo < 1) {
			ToGo.text = string.Empty;
			Invoke ("stopText", 2);
		}
		// time reaches -1 only through TimeToGo, so the race clock and controls wait for Game to
		// run the countdown.
		if (time == -1)
		{
			controlls.SetActive (true);

			girl [0].SetActive (false);
			girl [1].SetActive (false);

			timeValue -= Time.deltaTime;
			// The cast applies before the division: a timeValue of 89.7 becomes 89, giving 1
			// minute and 29 seconds, shown as 01:29.
			int minutes = (int)timeValue /60;
			int seconds = (int)timeValue % 60;
			// Rounded, not truncated: with 0.6 s left this is 1 and the timer still shows 00:00,
			// and below 0.5 it is 0 and the race fails; the timer text is not updated on the
			// failing step.
			int timeToWin = System.Convert.ToInt32 (timeValue);
			if(timeToWin < 1)
			{
				
				failedPanel.SetActive(true);

				// Freezes the game under the failed panel; Restart, Next, Levels, Home and Back1
				// set the scale back to 1 when leaving.
				Time.timeScale = 0;
			}
			else
			{
				timer.text = string.Format ("{0:00}:{1:00}",minutes,seconds);
			}



		}

	}

	/// <summary>
	/// Each call reads time and then decrements it: 3, 2 and 1 play clips[0] and show the number,
	/// and 0 plays clips[1] and shows GO. The call that finds -1 clears the text, stops the repeat
	/// and starts incSpeed, returning before the decrement so time stays at -1 for FixedUpdate.
	/// </summary>
	void TimeToGo()
	{
		if(time == 0){
			ToGo.text = "GO !";
			audioSource.PlayOneShot (clips [1]);
		}

		else if(time == -1){
			ToGo.text = string.Empty ;
			CancelInvoke("TimeToGo");

			StartCoroutine (incSpeed ());
			return;
		}

		else {
			audioSource.PlayOneShot (clips [0]);
			ToGo.text = time.ToString();
		}
		time--;


	}
	public void ResetCar1(){
		
	}
}
