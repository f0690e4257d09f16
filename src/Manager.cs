using UnityEngine;
using System.Collections;
//from ads monetization
using UnityEngine.Advertisements;//for unity ads
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VoxelBusters.AssetStoreProductUtility;


public class Manager : MonoBehaviour {
	private Vector3 camPos1; //default camera POV at start
	private Vector3 camPos2 = new Vector3 (8f, 5f, 0f); //beta camera angle

	float timeLeft = 1f;

	private bool pcControlsOnly;
	public bool keyboardControls;
	public string leftKey;
	public string rightKey;

	private float camStartTime;
	private float camJourneyLength;
	private bool goToCamPos1;
	private bool goToCamPos2;

	public static float carHighSpeed;
	public static float distance; //kilometers travelled in total
	public static float scorePoints;
	public static float scoreDemolishionPoints;
	public static float coins;//also in lvlmanager
	public static bool count;
	public static bool gameOver;

	public static Manager Instance;

	public static GameObject bestDistanceLabel;
	public static GameObject bestDistanceLabelDem;
	public static GameObject damageWarning;

	public static GameObject boostVignette;
	public static GameObject boostFlash;

	GameObject gameUI;
	GameObject distanceLabelObj;
	GameObject scoreLabelObj;
	GameObject distanceText;
	GameObject scoreText;
	GameObject scoreDemolishionText;
	GameObject gameOverPanel;
	GameObject distanceObject;
	GameObject gameOverButtons;
	GameObject coinText;
	GameObject retryUnity;
	GameObject Loading_ProgressBar;
	GameObject loadProgress;
	GameObject loadingScreen;
	GameObject musicObject;

	GameObject countDownText;
	GameObject bestDistanceText;
	GameObject optionsPanel;
	GameObject closePassText;
	GameObject slowdown_dialog;
	GameObject jumpBonus_dialog;
	GameObject reward_dialog;
	GameObject cooldriver_dialog;
	GameObject speedlimit_flash;
	GameObject coinsParticle;
	GameObject policeSiren;
	GameObject demolishionScore;
	GameObject gameOverDemolishionPanel;
	GameObject scoreDemolishionEndText;
	GameObject timerText;
	GameObject timerLabel;
	GameObject buttonsSteering;
	GameObject buttonsArrows;
	GameObject button_wheelie;
	Image button_wheelie_image;
	GameObject button_handbrake;

	public Slider volumeSlider;

	float countDown;
	float startTime;

	public AudioClip sound_slowdown;
	public AudioClip sound_jumpbonus;
	public AudioClip sound_survived;
	public AudioClip sound_timerTick;
	public AudioClip sound_plop;
	public AudioClip sound_unlockeWheelie;
	public AudioClip sound_scratch;
	public AudioClip sound_photo;
	private AudioSource audioS;

	float timeProgress;

	public int numberOfPlayToShowInterstitial = 1;

	//check for no double functions
	bool stopMassRetry;
	bool adWatched;
	bool stopMassBlinking;
	bool stopMassGifSave;
	bool stopWhenButtonsRetry;

	//bools for 1KM, 2KM ... reward dialogs
	bool dist1KM;
	bool dist2KM;
	bool dist5KM;
	bool dist10KM;
	bool dist15KM;
	bool dist20KM;
	bool dist50KM;
	//bools end

	public string textTime;
	int hours;
	int minutes;
	int seconds;

	public float guiTime;

	public Text DisplayTimer;
	bool timerStart;


	void Awake ()
	{
		Instance = this;
	}

	bool StartWatchingVidAd;

	void Start ()
	{
		// The scene can be loaded from a paused state with timeScale 0, so it is reset first.
		Time.timeScale = 1; //must, otherwise pause level screen

		AdmobMIRETRA_Interstitial._loadInterstitialAd (); //advertisement

		Show_Admob_Banner ();

		//gif record
		if (!PlayerPrefs.HasKey ("GIF_OFF")) {
			AppAdvisory.VSGIF.Record.DORec ();
		}

		// The score fields are static, so they survive scene loads. Distance and coins are reset
		// here, and the scores are reset by restart and garage.
		distance = 0;
		countDown = 3.5f;
		coins = 0;
		gameOver = false;

		//controls
		if (PlayerPrefs.GetInt ("pcOnly") == 0) {
			pcControlsOnly = false;

		} else {
			pcControlsOnly = true;

		}

		// The start position must be read before any camera move, since both lerp directions use
		// it.
		camPos1 = Camera.main.transform.position; //origin from start
		camJourneyLength = Vector3.Distance (camPos1, camPos2);

		audioS = GetComponent<AudioSource> ();

		musicObject = GameObject.Find ("MusicObj");



		CheckSettings ();

		//menu buttons
		loadingScreen = GameObject.Find ("loading"); //no buttons at the moment, in menu level buttons
		// Hidden objects cannot be found by GameObject.Find, so every object that starts hidden is
		// looked up before it is deactivated.
		loadingScreen.SetActive (false);

		gameUI = GameObject.Find ("Game UI");
		distanceLabelObj = GameObject.Find ("Distance label");
		scoreLabelObj = GameObject.Find ("Score label");
		distanceText = GameObject.Find ("Distance text");
		scoreText = GameObject.Find ("Score text");

		bestDistanceLabel = GameObject.Find ("best_distance_l");
		bestDistanceLabel.SetActive (false); //not show endless 'new record' text GO

		bestDistanceLabelDem = GameObject.Find ("best_distance_l_dem");
		bestDistanceLabelDem.SetActive (false); //not show demolishionlvl 'new record' text 

		gameOverPanel = GameObject.Find ("game_over_panel");
		distanceObject = GameObject.Find ("Distance");
		gameOverButtons = GameObject.Find ("buttons");
		coinText = GameObject.Find ("coin text");

		retryUnity = GameObject.Find ("Retry_unityads");
		Loading_ProgressBar = GameObject.Find ("loading_progress");
		loadProgress = GameObject.Find ("loadprogress");

		gameOverPanel.SetActive (false);
		retryUnity.SetActive (false);


		optionsPanel = GameObject.Find ("options panel");
		optionsPanel.SetActive (false);

		buttonsSteering = GameObject.Find ("Buttons_Steering");
		button_wheelie = GameObject.Find ("ButtonWheelie");
		button_handbrake = GameObject.Find ("ButtonHandbrake");

		buttonsArrows = GameObject.Find ("Button_arrows");

		countDownText = GameObject.Find ("count down text"); //counter correct one!

		bestDistanceText = GameObject.Find ("best");

closePassText =GameObject.Find ("ClosePass_Text");
closePassText.SetActive(false); //close pass message hide at first

slowdown_dialog =GameObject.Find ("Dialog_SlowDown");
slowdown_dialog.SetActive(false); //slowdown message hide at first

jumpBonus_dialog =GameObject.Find ("Dialog_JumpBonus");
jumpBonus_dialog.SetActive(false); //jump bonus message hide at first

reward_dialog =GameObject.Find ("Dialog_1KM");
reward_dialog.SetActive(false); //reward message hide at first

speedlimit_flash = GameObject.Find("ImageFlash");
speedlimit_flash.SetActive(false);

cooldriver_dialog =GameObject.Find ("Dialog_CoolDriver");
cooldriver_dialog.SetActive(false); //cool driver message hide at first

coinsParticle = GameObject.Find("ShFX_Pickup4");
coinsParticle.SetActive (false);

policeSiren = GameObject.Find ("ButtonPolice");

timerLabel = GameObject.Find ("TimeDemolishion label");
timerText = GameObject.Find ("TimeDemolishion text");
timerLabel.SetActive (false);
timerText.SetActive (false);
//end demolishion

///turn off

if (!PlayerPrefs.HasKey ("Steer_Arrows")) {
	buttonsArrows.SetActive (false);

}

///turn off end

		//endless or demolishion
		if (PlayerPrefs.HasKey ("Demolishion_Gameplay")) { //demolishion mode
			count = true;

			bestDistanceText.GetComponent<Text> ().text = 
				"BEST SCORE: " + PlayerPrefs.GetFloat ("bestDestroyedCars").ToString ();//yes

			//demolishion time start
			textTime = string.Format ("{0:0}:{1:00}:{2:00}", hours, minutes, seconds);

			buttonsSteering.SetActive (false);//no buttons when demolishion (no controlls)

			gameUI.SetActive (false); //empty 
			distanceLabelObj.SetActive (false);
			scoreLabelObj.SetActive (false);

			demolishionScore = GameObject.Find ("ScoreDemolishion label");
			scoreDemolishionText = GameObject.Find ("ScoreDemolishion text");
			scoreDemolishionEndText = GameObject.Find ("ScoreDestroyedCars");
			gameOverDemolishionPanel = GameObject.Find ("gameOverDemolishion panel");

			gameOverDemolishionPanel.SetActive (false);
			demolishionScore.SetActive (false);
			// The countdown coroutine and the tick sound run side by side. Three ticks one second
			// apart, then the voice, line up with the 3, 2, 1 text.
			StartCoroutine (CountDown ()); //only countdown text on 'go' before start before 'expensive car' lvl
			StartCoroutine (timerCountdownSound ());

			//analytics track time in level
			if (GoogleAnalyticsV4.instance) { //start time in level with GA 
				GoogleAnalyticsV4.instance.LogScreen ("BMR - Demolishion level");
			}

		} else { //endless mode
			gameUI.SetActive (true); //empty 

			countDownText.SetActive (false); //no countdown text needed in endless for 3..2..1..GO
			demolishionScore = GameObject.Find ("ScoreDemolishion label");
			demolishionScore.SetActive (false);
			gameOverDemolishionPanel = GameObject.Find ("gameOverDemolishion panel");
			gameOverDemolishionPanel.SetActive (false);

			//analytics track time in level
			if (GoogleAnalyticsV4.instance) { //start time in level with GA 
				GoogleAnalyticsV4.instance.LogScreen ("BMR - Race level");
			}


		}

		//wheelie button unlocked or not
		if (!PlayerPrefs.HasKey ("UnlockedWheelie")) {
			button_wheelie.SetActive (false);
		}

		//handbrake button unlocked or not
		if (!PlayerPrefs.HasKey ("UnlockedHandbrake")) {
			button_handbrake.SetActive (false);
		}

		returnButton.Instance.ImInGamePlay ();
	}

	void CheckSettings ()
	{
		if (PlayerPrefs.HasKey ("volume")) {
			AudioListener.volume = PlayerPrefs.GetFloat ("volume");
		}

		if (PlayerPrefs.HasKey ("MusicOff")) {
			musicObject.SetActive (false);
		}

	}

	public void policeLightsGUI ()
	{
		//close lights when start slowdown in endless mode
		if (policeSiren != null) {
			policeSiren.SetActive (false);
		}


	}



	void Update ()
	{
		if (gameOver == false) {//gui not counting if gameOver true
			//on demolishion level dont count (no scores, no distance)
			if (!PlayerPrefs.HasKey ("Demolishion_Gameplay")) {
				//endless mode count distance and gui
				distance += (ScrollTexture.bikeSpeedScroll * 0.000277f) * Time.deltaTime; //km travelled * timer of the level
				// Speed times 0.000277 turns km/h into km per second (about 1/3600), and deltaTime
				// makes it per frame. For example, 100 km/h adds 0.0277 km each second.
				scorePoints += (ScrollTexture.bikeSpeedScrollScore * 0.01f) * Time.deltaTime;

				distanceText.GetComponent<Text> ().text = distance.ToString ("f2") + " KM"; 
				scoreText.GetComponent<Text> ().text = scorePoints.ToString ("f0"); 

				// Rounding to two decimals makes the whole-km checks below exact. Round(x*100)/100
				// gives exactly 1, 2 and so on for any distance within 0.005 km of the mark. This
				// gives a window of several frames instead of one float value that may never be
				// hit exactly.
				float roundedDistance = Mathf.Round (distance * 100f) / 100f; //why round one more? otherwise rarely not getting rewards, if miss '2'KM and start counting '4'KM
				// Endless mode moves startTime forward every frame. It is only read in the game
				// over branch, and there only as the base for timeProgress.
				startTime = Time.time; //counter of checking if miss 1.0f(beggining rare not showing jump bonus dialog if jump really early...restart of the level start timer)
				//REWARDS GOALS 
				//1KM reward
				if (roundedDistance == 1) {
					StartCoroutine (showDialog_1KM ());
				}
				//2KM reward
				if (roundedDistance == 2) {
					StartCoroutine (showDialog_2KM ());
				}
				//5KM reward
				if (roundedDistance == 5) {
					StartCoroutine (showDialog_5KM ());
				}
				//10KM reward
				if (roundedDistance == 10) {
					StartCoroutine (showDialog_10KM ());
				}
				//15KM reward
				if (roundedDistance == 15) {
					StartCoroutine (showDialog_15KM ());
				}
				//20KM reward
				if (roundedDistance == 20) {
					StartCoroutine (showDialog_20KM ());
				}
				//50KM reward
				if (roundedDistance == 50) {
					StartCoroutine (showDialog_50KM ());
				}


			} else {


				//demolishion mode gui handling
				scoreDemolishionText.GetComponent<Text> ().text = scoreDemolishionPoints.ToString ("f0"); 


				//demolishion timer and gui handling

				guiTime = startTime - Time.timeSinceLevelLoad; //zero

				// The blink coroutine loops while timerStart is true, and stopMassBlinking makes
				// sure only one is started.
				if (guiTime <= 10 && stopMassBlinking == false && timerStart == true) {
					stopMassBlinking = true;
					StartCoroutine (blinkTimer ());


				}

				// The round ends at 0.5 rather than 0, so the timer never shows a negative value
				// before it is set to 0.
				if (guiTime <= 0.5 && timerStart == true) {
					guiTime = 0; //show '0' on timer
					timerStart = false;
					audioS.PlayOneShot (sound_slowdown); //voice 'thats enough' play
					DemolishionEndScreen (); //show gameovercar demolishion panel

				}

				if (timerStart == false) {
					// This keeps guiTime pinned to 124 minus the level time before the start and
					// after the end. The timer text is not updated while timerStart is false.
					startTime = 124;

				} else { //tick on gui if timer going on
					// Minutes and zero-padded seconds. For example, 75 seconds shows as 1:15.
					timerText.GetComponent<Text> ().text = string.Format ("{0}:{1:00}", (int)guiTime / 60, (int)guiTime % 60); //real timer, must have 00 format
				}

			}





		} else {//gameOver true -> load progress bar and retryAd button show immediate

			if (!stopWhenButtonsRetry) { //if not all three function stopped (gif0ff and failed watching ad button click)				

				timeProgress = Time.time - startTime;
				// The bar shrinks from 1 to 0 at 0.25 per second, so the retry-ad window lasts 4
				// seconds.
				timeLeft = Mathf.MoveTowards (timeLeft, 0, (Time.deltaTime * 0.25f)); 
				Loading_ProgressBar.transform.localScale = new Vector3 (timeLeft, Loading_ProgressBar.transform.localScale.y, Loading_ProgressBar.transform.localScale.z);

				CloseButtonsWhenProgressBar ();



				// The normal end buttons come back only if the bar ran out with no ad watched and
				// no video ad started. The replay is then saved once, guarded by stopMassGifSave.
				if (timeLeft <= 0 && adWatched == false && StartWatchingVidAd == false) {

					OpenButtonsNoRetry ();//if click load progress bar complete (w/o no ads or ads showup fail) regympe buttons

					if (!stopMassGifSave) {
						stopMassGifSave = true;
						if (!PlayerPrefs.HasKey ("GIF_OFF")) {
							AppAdvisory.VSGIF.Record.DOSave ();
						}
					}
				}

				if (adWatched) { 
					OpenButtonsNoRetry (); //if ad watched regenerate buttons w/o retry

					StartCoroutine (waitSecBeforeGif_noAds ());
				}


			}

		}

		//count of the 3... 2..1.. in both levels show same count down
		if (count == true) {
			countDown -= Time.deltaTime;
			//when reach zero show 'gameover'
			if (countDown > 0.5f) { //if not 0.5f, shows zero after 'Smash!!!' 
				countDownText.GetComponent<Text> ().text = countDown.ToString ("f0"); //Countdown at the beggining of the game
			} else {         
				countDownText.GetComponent<Text> ().color = Color.red; 
				countDownText.GetComponent<Text> ().text = "SMASH!"; //Countdown at the beggining of the game
			}

		}


		//camera position change buttons
		if (gameOver == false && goToCamPos2 == true) {
			// The camera moves at 10 units per second. Lerp clamps the fraction to 1, so the
			// camera stops at the target once it has covered camJourneyLength.
			float distCovered = (Time.time - camStartTime) * 10; //last flo is duration of camera
			float fracOfJourney = distCovered / camJourneyLength;
			Camera.main.transform.position = Vector3.Lerp (camPos1, camPos2, fracOfJourney);
		}
		if (gameOver == false && goToCamPos1 == true) {
			float distCovered = (Time.time - camStartTime) * 10; //last flo is duration of camera
			float fracOfJourney = distCovered / camJourneyLength;
			Camera.main.transform.position = Vector3.Lerp (camPos2, camPos1, fracOfJourney);
		}

	}

	//End of Update() //////////////////////////////////////////

	public void DeletePlayerPrefs ()
	{
		PlayerPrefs.DeleteAll ();


		// Everything is wiped except the current slider volume, which is written back at once.
		PlayerPrefs.SetFloat ("volume", volumeSlider.value);


	}


	public void StartWatchingVideoAd(){
		StartWatchingVidAd = true;

	}
	public void SkipContinue(){

		timeLeft = 0;

		//analytics skip click
		if (GoogleAnalyticsV4.instance) { //stop time in level with GA
			GoogleAnalyticsV4.instance.LogScreen ("BMR - Skip ContinueAds");
		}

	}

	//POINTS--emun when event happens(passing car close to us)
	public void AddPoints_ClosePass ()
	{

		scorePoints += 20; //20
		StartCoroutine (showClosePassText ());

	}

	public void AddPoints_Demolishion ()
	{

		scoreDemolishionPoints += 1;
		StartCoroutine (showDemolishionText ());

	}

	public void AddPoints_JumpBonus ()
	{

		scorePoints += 25;


	}

	public void AddPoints_Coins ()
	{

		scorePoints += 10; //10
		StartCoroutine (showDialog_Coins ());
		coinsParticle.SetActive (true);


	}

	//choosed 1KM rewards get points
	void AddPoints_1KM ()
	{
		scorePoints += 5;

		//analytics dialog 1KM
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - AddPoints_1KM");
		}
	}

	void AddPoints_2KM ()
	{
		scorePoints += 10;

		//analytics dialog 2KM
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - AddPoints_2KM");
		}
	}

	void AddPoints_5KM ()
	{
		scorePoints += 25;

		//analytics dialog 5KM
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - AddPoints_5KM");
		}
	}

	void AddPoints_10KM ()
	{
		scorePoints += 50;

		//analytics dialog 10KM
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - AddPoints_10KM");
		}
	}

	void AddPoints_15KM ()
	{
		scorePoints += 75;

		//analytics dialog 15KM
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - AddPoints_15KM");
		}
	}

	void AddPoints_20KM ()
	{
		scorePoints += 100;

		//analytics dialog 20KM
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - AddPoints_20KM");
		}
	}

	void AddPoints_50KM ()
	{
		scorePoints += 500;

		//analytics dialog 50KM
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - AddPoints_50KM");
		}
	}

	void AddPoints_CoolDrive ()
	{
		scorePoints += 40; 

		//analytics dialog CoolDrive
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - AddPoints_CoolDrive");
		}
	}

	//change POINTSSCORE color back to original
	void scoreTextColorBasic ()
	{
		scoreText.GetComponent<Text> ().color = new Color (234.0f / 255.0f, 220.0f / 255.0f, 65.0f / 255.0f, 1.0f);

	}

	IEnumerator showClosePassText ()
	{
		closePassText.SetActive (true);
		scoreText.GetComponent<Text> ().color = Color.red;
		audioS.PlayOneShot (sound_survived);

		yield return new WaitForSeconds (0.5f);
		scoreTextColorBasic ();

		yield return new WaitForSeconds (1.0f);
		closePassText.SetActive (false);

	}

	IEnumerator showDemolishionText ()
	{
		scoreDemolishionText.GetComponent<Text> ().color = Color.red;
		audioS.PlayOneShot (sound_survived);

		yield return new WaitForSeconds (0.25f);
		scoreDemolishionText.GetComponent<Text> ().color = Color.white;

		yield return new WaitForSeconds (0.5f);

	}

	IEnumerator showDialog_Coins ()
	{
		scoreText.GetComponent<Text> ().color = Color.red;
		audioS.PlayOneShot (sound_jumpbonus);

		yield return new WaitForSeconds (0.35f);
		scoreTextColorBasic ();

	}

	public void _showDialog_SlowDown ()
	{
		if (!PlayerPrefs.HasKey ("Demolishion_Gameplay")) {//call when playing is endless

			StartCoroutine (showDialog_SlowDown ());
		}
	}


	IEnumerator showDialog_SlowDown ()
	{
		slowdown_dialog.SetActive (true);
		audioS.PlayOneShot (sound_slowdown);

		yield return new WaitForSeconds (1f);
		slowdown_dialog.SetActive (false);

	}


	public void _showDialog_JumpBonus ()
	{
		

		// The bonus applies only in endless mode and only at speed 75 or above.
		if (!PlayerPrefs.HasKey ("Demolishion_Gameplay") && BikeControl.Instance.speed >= 75f) { //call when playing is endless

			StartCoroutine (showDialog_JumpBonus ());

		}

	}

	IEnumerator showDialog_JumpBonus ()
	{

		// Waits for landing. It gives up on game over, so no points are added after the run ends.
		while (!BikeControl.Instance.grounded && !gameOver) {//wait for player to land, if gover dont call, otherwise points are added after gameEnd
			yield return null; //if not all three conditions
		}

		// A short wait after touchdown, so a crash landing can still set crash before the bonus is
		// checked.
		yield return new WaitForSeconds (0.1f);//not to call dialog when just landed on a ground(touched).Touch action great time 0.02f, 0.05f is safest

		if (BikeControl.Instance.grounded && !BikeControl.Instance.crash) { //if stable on the ground (not on a button, means not crashed)
			jumpBonus_dialog.SetActive (true);

			audioS.PlayOneShot (sound_jumpbonus);

			AddPoints_JumpBonus ();
			//highlight score text
			scoreText.GetComponent<Text> ().color = Color.red;
			yield return new WaitForSeconds (0.5f);
			scoreTextColorBasic ();

			yield return new WaitForSeconds (0.5f);
			jumpBonus_dialog.SetActive (false);
		}

	}

	IEnumerator showDialog_1KM ()
	{

		if (dist1KM == false) {
			dist1KM = true; //stop multiple rewards piece		

			reward_dialog.SetActive (true);
			reward_dialog.GetComponent<Text> ().text = "1KM!" + "\n" + "+5 POINTS"; //reward text
			scoreText.GetComponent<Text> ().color = Color.red;
			AddPoints_1KM ();
			audioS.PlayOneShot (sound_jumpbonus);


			//if wheelie not unlocked earlier and leveled up, unlock wheelie after 2sec
			if (!PlayerPrefs.HasKey ("UnlockedWheelie")) {
				yield return new WaitForSeconds (2f);
				scoreTextColorBasic ();
				reward_dialog.GetComponent<Text> ().text = "WHEELIE UNLOCKED!"; 
				audioS.PlayOneShot (sound_unlockeWheelie);
				Unlock_Wheelie ();
			}

			yield return new WaitForSeconds (2f);
			scoreTextColorBasic ();
			reward_dialog.SetActive (false); 
		}

	}

	IEnumerator showDialog_2KM ()
	{

		if (dist2KM == false) {
			dist2KM = true;			
			reward_dialog.SetActive (true);
			reward_dialog.GetComponent<Text> ().text = "2KM!" + "\n" + "+10 POINTS"; //reward text
			scoreText.GetComponent<Text> ().color = Color.red;
			AddPoints_2KM ();
			audioS.PlayOneShot (sound_jumpbonus);

			//if handbrake not unlocked earlier and leveled up, unlock handbrake after 2sec
			if (!PlayerPrefs.HasKey ("UnlockedHandbrake")) {
				yield return new WaitForSeconds (2f);
				audioS.PlayOneShot (sound_unlockeWheelie);
				Unlock_Handbrake ();
				scoreTextColorBasic ();
				reward_dialog.GetComponent<Text> ().text = "HANDBRAKE UNLOCKED!"; //reward text
			}


			yield return new WaitForSeconds (2f);
			scoreTextColorBasic ();
			reward_dialog.SetActive (false);
		}

	}


	IEnumerator showDialog_5KM ()
	{

		if (dist5KM == false) {
			dist5KM = true;			
			reward_dialog.SetActive (true);
			reward_dialog.GetComponent<Text> ().text = "5KM!" + "\n" + "+25 POINTS"; //reward text
			scoreText.GetComponent<Text> ().color = Color.red;
			AddPoints_5KM ();
			audioS.PlayOneShot (sound_jumpbonus);

			//if trucker not unlocked earlier and leveled up, unlock trucker after 2sec
			if (!PlayerPrefs.HasKey ("Skin_Trucker_Unlocked")) {
				yield return new WaitForSeconds (2f);
				audioS.PlayOneShot (sound_unlockeWheelie);
				Unlock_Trucker ();
				scoreTextColorBasic ();
				reward_dialog.GetComponent<Text> ().text = "TRUCKER UNLOCKED!"; //reward text
			}


			yield return new WaitForSeconds (2f);
			scoreTextColorBasic ();
			reward_dialog.SetActive (false);
		}

	}

	IEnumerator showDialog_10KM ()
	{

		if (dist10KM == false) {
			dist10KM = true;			
			reward_dialog.SetActive (true);
			reward_dialog.GetComponent<Text> ().text = "10KM!" + "\n" + "+50 POINTS"; //reward text
			scoreText.GetComponent<Text> ().color = Color.red;
			AddPoints_10KM ();
			audioS.PlayOneShot (sound_jumpbonus);

			//if robber not unlocked earlier and leveled up, unlock robber after 2sec
			if (!PlayerPrefs.HasKey ("Skin_Robber_Unlocked")) {
				yield return new WaitForSeconds (2f);
				audioS.PlayOneShot (sound_unlockeWheelie);
				Unlock_Robber ();
				scoreTextColorBasic ();
				reward_dialog.GetComponent<Text> ().text = "ROBBER UNLOCKED!"; //reward text
			}


			yield return new WaitForSeconds (2f);
			scoreTextColorBasic ();
			reward_dialog.SetActive (false);
		}

	}


	IEnumerator showDialog_15KM ()
	{

		if (dist15KM == false) {
			dist15KM = true;			
			reward_dialog.SetActive (true);
			reward_dialog.GetComponent<Text> ().text = "15KM!" + "\n" + "+75 POINTS"; //reward text
			scoreText.GetComponent<Text> ().color = Color.red;
			AddPoints_15KM ();
			audioS.PlayOneShot (sound_jumpbonus);

			//if chick not unlocked earlier and leveled up, unlock chick after 2sec
			if (!PlayerPrefs.HasKey ("Skin_Prostitute_Unlocked")) {
				yield return new WaitForSeconds (2f);
				audioS.PlayOneShot (sound_unlockeWheelie);
				Unlock_Chick ();
				scoreTextColorBasic ();
				reward_dialog.GetComponent<Text> ().text = "CHICK UNLOCKED!"; //reward text
			}


			yield return new WaitForSeconds (2f);
			scoreTextColorBasic ();
			reward_dialog.SetActive (false);
		}

	}

	IEnumerator showDialog_20KM ()
	{

		if (dist20KM == false) {
			dist20KM = true;			
			reward_dialog.SetActive (true);
			reward_dialog.GetComponent<Text> ().text = "20KM!" + "\n" + "+100 POINTS"; //reward text
			scoreText.GetComponent<Text> ().color = Color.red;
			AddPoints_20KM ();
			audioS.PlayOneShot (sound_jumpbonus);

			//if emo not unlocked earlier and leveled up, unlock emo after 2sec
			if (!PlayerPrefs.HasKey ("Skin_Emo_Unlocked")) {
				yield return new WaitForSeconds (2f);
				audioS.PlayOneShot (sound_unlockeWheelie);
				Unlock_Emo ();
				scoreTextColorBasic ();
				reward_dialog.GetComponent<Text> ().text = "EMO UNLOCKED!"; //reward text
			}


			yield return new WaitForSeconds (2f);
			scoreTextColorBasic ();
			reward_dialog.SetActive (false);
		}

	}

	IEnumerator showDialog_50KM ()
	{

		if (dist50KM == false) {
			dist50KM = true;			
			reward_dialog.SetActive (true);
			reward_dialog.GetComponent<Text> ().text = "50KM!" + "\n" + "+500 POINTS"; //reward text
			scoreText.GetComponent<Text> ().color = Color.red;
			AddPoints_50KM ();
			audioS.PlayOneShot (sound_jumpbonus);

			//if firefighter not unlocked earlier and leveled up, unlock firefighter after 2sec
			if (!PlayerPrefs.HasKey ("Skin_Firefighter_Unlocked")) {
				yield return new WaitForSeconds (2f);
				audioS.PlayOneShot (sound_unlockeWheelie);
				Unlock_Firefigher ();
				scoreTextColorBasic ();
				reward_dialog.GetComponent<Text> ().text = "FIREFIGHTER UNLOCKED!"; //reward text
			}


			yield return new WaitForSeconds (2f);
			scoreTextColorBasic ();
			reward_dialog.SetActive (false);
		}

	}

	public void CoolDriverFake ()
	{
		StartCoroutine (showDialog_CoolDriver ());
	}

	IEnumerator showDialog_CoolDriver ()
	{

		cooldriver_dialog.SetActive (true);

		audioS.PlayOneShot (sound_photo);
		speedlimit_flash.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		speedlimit_flash.SetActive (false);

		AddPoints_CoolDrive ();

		scoreText.GetComponent<Text> ().color = Color.red;
		yield return new WaitForSeconds (0.4f);
		scoreTextColorBasic ();

		yield return new WaitForSeconds (0.4f);

		cooldriver_dialog.SetActive (false);
	}

	/// <summary>
	/// wheelie rewards
	/// </summary>
	public void Unlock_Wheelie ()
	{
		PlayerPrefs.SetString ("UnlockedWheelie", "uwh"); //uwh = unlocked wheelie
		button_wheelie.SetActive (true);	
		GPautentication.Instance.GP_Wheelie_Unlocked ();

		//analytics wheelie unlocked
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - Wheelie unlocked");
		}
	}

	/// <summary>
	/// handbrake rewards
	/// </summary>
	public void Unlock_Handbrake ()
	{
		PlayerPrefs.SetString ("UnlockedHandbrake", "uha"); //uha = unlocked handbrake
		button_handbrake.SetActive (true);

		GPautentication.Instance.GP_Handbrake_Unlocked ();

		//analytics dialog 2KM
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - Handbrake unlocked");
		}
	}

	/// <summary>
	/// trucker reward on 5KM
	/// </summary>
	public void Unlock_Trucker ()
	{
		PlayerPrefs.SetString ("Skin_Trucker_Unlocked", "sk_16"); //unlocked trucker "skin16"

		//analytics dialog 5KM
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - Unlocked Race skin_16 trucker");
		}
	}

	/// <summary>
	/// robber reward on 10KM
	/// </summary>
	public void Unlock_Robber ()
	{
		PlayerPrefs.SetString ("Skin_Robber_Unlocked", "sk_7"); //unlocked robber "skin7"

		//analytics dialog 10KM
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - Unlocked Race skin_7 robber");
		}
	}

	/// <summary>
	/// chick reward on 15KM
	/// </summary>
	public void Unlock_Chick ()
	{
		PlayerPrefs.SetString ("Skin_Prostitute_Unlocked", "sk_10"); //unlocked chick "skin10"

		//analytics dialog 15KM
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - Unlocked Race skin_10 chick");
		}
	}

	/// <summary>
	/// emo reward on 20KM
	/// </summary>
	public void Unlock_Emo ()
	{
		PlayerPrefs.SetString ("Skin_Emo_Unlocked", "sk_31"); //unlocked emo "skin31"

		//analytics dialog 20KM
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - Unlocked Race skin_31 emo");
		}
	}

	/// <summary>
	/// firefighter reward on 50KM
	/// </summary>
	public void Unlock_Firefigher ()
	{
		PlayerPrefs.SetString ("Skin_Firefighter_Unlocked", "sk_15"); //unlocked firefighter "skin15"

		//analytics dialog 50KM
		if (GoogleAnalyticsV4.instance) {
			GoogleAnalyticsV4.instance.LogScreen ("BMR - Unlocked Race skin_15 firefighter");
		}
	}



	//if progress bar complete button regympe
	public void CloseButtonsWhenProgressBar ()
	{
		// This runs every game over frame, and stopMassRetry lets the body run only once until
		// OpenButtonsNoRetry clears it.
		if (stopMassRetry == false) {//if progress bar complete start function to close buttons, activate retry ad


			gameOverButtons.SetActive (false); //close buttons
			stopMassRetry = true; //so not call Update multiple times

			// The retry button is offered only if no ad was watched this run and a rewarded video
			// is ready. Otherwise the end buttons show at once.
			if (adWatched == false && Advertisement.IsReady ("rewardedVideo")) {
				retryUnity.SetActive (true); //activate Retry button 
				StartCoroutine (waitSecBeforeGif ()); //record gif if ad watcher can click and watch

			} else {
				OpenButtonsNoRetry (); // and Update()//if ad already watched or failed to be ready, regenerate buttons w/o retry button
				StartCoroutine (waitSecBeforeGif_noAds ());


			}


		}

	}

//if progress bar complete and ad failed to be ready, or already watched (rewarded true) regenerate buttons, close retry
	public void OpenButtonsNoRetry ()
	{

		// This only acts after CloseButtonsWhenProgressBar has set stopMassRetry. Setting
		// stopWhenButtonsRetry then stops the whole game over branch of Update.
		if (stopMassRetry == true) {
			gameOverButtons.SetActive (true); //open buttons
			retryUnity.SetActive (false); //deactive retry
			stopMassRetry = false; //so not call Update anymore
			stopWhenButtonsRetry = true;

			//show gif button
			if (!PlayerPrefs.HasKey ("GIF_OFF")) {
				AppAdvisory.VSGIF.Record.ShowGIFButton ();	
			}

			//analytics screen change endlvl screen after watch 
			if (GoogleAnalyticsV4.instance) {
				GoogleAnalyticsV4.instance.LogScreen ("BMR - Race End Screen");
			}
		}
	}


	public void ContinueAfterWatchVideo ()
	{

		Show_Admob_Banner ();

		gameOver = false; //Retry button

		gameUI.SetActive (true);
		retryUnity.SetActive (false);
		gameOverPanel.SetActive (false);
		// This is set so a second crash in the same run goes straight to the end buttons, with no
		// retry offer.
		adWatched = true;//stops loading progress bar

		if (!PlayerPrefs.HasKey ("GIF_OFF")) {
			AppAdvisory.VSGIF.Record.DORec ();
		}


		if (!PlayerPrefs.HasKey ("MusicOff")) {
			musicObject.SetActive (true); //turn the music back

		}
		returnButton.Instance.ImInGamePlay ();

	}

	public void openOptionsPanel ()
	{

		if (gameOver == true) {
			gameUI.SetActive (false);
			gameOverPanel.SetActive (false);
			optionsPanel.SetActive (true);
		}

		if (gameOver == false) {
			// Point events are stopped before pausing, so no close-pass or jump points are added
			// while paused.
			BikeControl.Instance.StopPointEventsWhenCrash ();
			// Pausing stops time and mutes all audio. closeOptionsPanel and restart restore the
			// saved volume, or 1 if none was saved.
			Time.timeScale = 0;

			Hide_Admob_Banner ();

			gameUI.SetActive (false);
			gameOverPanel.SetActive (false);
			optionsPanel.SetActive (true);
			audioS.PlayOneShot (sound_plop);
			returnButton.Instance.ImInPaused ();
			AudioListener.volume = 0;



		}

	}

	//>>>>MENU buttons

	//retry button (onMenu after game started, onAdvert screen after levelfinished
	public void restart ()
	{
		// The time scale must be reset here, since the pause menu sets it to 0, and a restart from
		// pause would otherwise load a frozen scene.
		Time.timeScale = 1; //not stop time while loading retry button

		distance = 0;
		scorePoints = 0;//if score restart
		scoreDemolishionPoints = 0;//if score restart

		//stop recording gif
		offCanvasGif.Instance.Switch_off_canvas();

		if (PlayerPrefs.HasKey ("volume")) { //set volume back (tween paused it)
			AudioListener.volume = PlayerPrefs.GetFloat ("volume");
		} else {
			AudioListener.volume = 1;
		}

		ShowAdmobInterstitial ();

		// Loading is delayed half a second so the interstitial call comes before the scene is
		// replaced.
		Invoke ("LoadScene_SameScene", 0.5f);

		//analytics track time in level
		if (GoogleAnalyticsV4.instance) { //stop time in level with GA 
			GoogleAnalyticsV4.instance.LogScreen ("BMR - Restart Race or Demolishion");
		}
	}

	void LoadScene_SameScene ()
	{
		loadingScreen.SetActive (true);
		SceneManager.LoadSceneAsync (SceneManager.GetActiveScene ().name); //load in background
	}

	/// <summary>
	/// advertisement interstitial
	/// </summary>
	void ShowAdmobInterstitial ()
	{
		// The restart count is kept across sessions. The interstitial shows once the count goes
		// past SHOWS_COUNT, then the count resets. For example, with SHOWS_COUNT of 2, every third
		// restart shows one.
		int value = PlayerPrefs.GetInt ("RESTART_COUNT", 0);
		value++;
		PlayerPrefs.SetInt ("RESTART_COUNT", value);
		PlayerPrefs.Save ();

		if (value > PlayerPrefs.GetInt ("SHOWS_COUNT")) {
			//advertisement
			PlayerPrefs.SetInt ("RESTART_COUNT", 0);
			AdmobMIRETRA_Interstitial._showInterstitial (); 
		} else if (PlayerPrefs.GetInt ("SHOWS_COUNT") == 200) { ///bugfix google late response deal
			AdmobMIRETRA_Interstitial._showInterstitial ();
		} else {
			PlayerPrefs.SetInt ("RESTART_COUNT", value);
		}

	}

/// <summary>
/// Garage button in pause menu
/// </summary>
	public void garage ()
	{
		distance = 0;
		scorePoints = 0;//if score restart
		scoreDemolishionPoints = 0;//if score restart

		loadingScreen.SetActive (true);

		//stop recording gif
			offCanvasGif.Instance.Switch_off_canvas();

		Hide_Admob_Banner ();

		SceneManager.LoadSceneAsync ("Garage"); //load in background

	}


	//<<<<MENU buttons


	public void closeOptionsPanel ()
	{
		if (gameOver == true) {
			optionsPanel.SetActive (false);
			gameOverPanel.SetActive (true);
		}


		if (gameOver == false) {
			Show_Admob_Banner ();
			optionsPanel.SetActive (false);
			gameUI.SetActive (true);

			Time.timeScale = 1; //back

			audioS.PlayOneShot (sound_plop);

			returnButton.Instance.ImInGamePlay ();
			//set volume back
			if (PlayerPrefs.HasKey ("volume")) {
				AudioListener.volume = PlayerPrefs.GetFloat ("volume");
			} else {
				AudioListener.volume = 1;
			}


		}

	}



	//to move camera position with buttons
	public void changeCameraPosition ()
	{
		// An exact match with the start position moves the camera to the beta angle. Any other
		// position, including one part way along, moves it back to the start.
		if (Camera.main.transform.position == camPos1) {
			camStartTime = Time.time;
			goToCamPos1 = false;
			goToCamPos2 = true;
		} else {
			camStartTime = Time.time;
			goToCamPos2 = false;
			goToCamPos1 = true;

		}
	}


	//start countdown from 3...2...1
	IEnumerator CountDown ()
	{

		yield return new WaitForSeconds (4);


		count = false;
		timerStart = true;
		countDownText.SetActive (false);
		buttonsSteering.SetActive (true);
		demolishionScore.SetActive (true);
		timerLabel.SetActive (true);
		timerText.SetActive (true);
		gameUI.SetActive (true);
	}

	public void Crash ()
	{
		Hide_Admob_Banner ();
		gameOver = true;

		// The best values are read with default 0, so the first run always sets a record. The
		// green label shows only for a new best score, not for distance.
		if (distance > PlayerPrefs.GetFloat ("bestDistance")) {
			PlayerPrefs.SetFloat ("bestDistance", distance);
			
			//gp
			GPautentication.Instance.UpdateLeaderboardsEndLevel_distance();
		}
		if (scorePoints > PlayerPrefs.GetFloat ("bestScore")) {
			PlayerPrefs.SetFloat ("bestScore", scorePoints);



			bestDistanceLabel.SetActive (true); //new record green title

			//gp
			GPautentication.Instance.UpdateLeaderboardsEndLevel();
		}
		gameUI.SetActive (false);
		gameOverPanel.SetActive (true);
		distanceObject.GetComponent<Text> ().text = distance.ToString ("f2") + " KM"; 
		coinText.GetComponent<Text> ().text = ((int)scorePoints).ToString ();


		if (!PlayerPrefs.HasKey ("MusicOff")) {
			musicObject.SetActive (false);

			// The scratch sound plays 0.4 seconds after the music stops. With music off, neither
			// happens.
			StartCoroutine (delayScratch ());
		}

		BikeControl.Instance.StopPointEventsWhenCrash ();

		returnButton.Instance.ImInEndScreen ();
	}

	IEnumerator delayScratch ()
	{
		yield return new WaitForSeconds (0.4f);
		audioS.PlayOneShot (sound_scratch);

	}

	public void WheelieEnabled ()
	{

		if (PlayerPrefs.HasKey ("UnlockedWheelie")) {
			// The wheelie button is dimmed to 0.4 alpha or restored to full, but only once wheelie
			// is unlocked.
			button_wheelie_image = button_wheelie.GetComponent<Image> ();
			Color tempColor = button_wheelie_image.color;
			tempColor.a = 1f;
			button_wheelie_image.color = tempColor;
		} 
	}


	public void WheelieDisabled ()
	{

		if (PlayerPrefs.HasKey ("UnlockedWheelie")) {
			button_wheelie_image = button_wheelie.GetComponent<Image> ();
			Color tempColor = button_wheelie_image.color;
			tempColor.a = 0.4f;
			button_wheelie_image.color = tempColor;
		}
	}

//gif record delay

	IEnumerator waitSecBeforeGif ()
	{ //if player can
		if (!PlayerPrefs.HasKey ("GIF_OFF")) {
			yield return new WaitForSeconds (1);

			AppAdvisory.VSGIF.Record.DORec ();

		}
	}

	IEnumerator waitSecBeforeGif_noAds ()
	{ //if player cannot see ads
		if (!PlayerPrefs.HasKey ("GIF_OFF")) {
			// Recording restarts after a second and then saves at once. This is used when no retry
			// ad is offered.
			yield return new WaitForSeconds (1);

			AppAdvisory.VSGIF.Record.DORec ();

			AppAdvisory.VSGIF.Record.DOSave ();
		}
	}

	public void DemolishionEndScreen ()
	{
		Hide_Admob_Banner ();

		gameUI.SetActive (false);
		gameOverDemolishionPanel.SetActive (true);

		//no buttons when demolishion (no controlls)
		buttonsSteering.SetActive (false);
		demolishionScore.SetActive (false);
		timerLabel.SetActive (false);

		//stop accel engines not to accelerate when offroad
		BikeControl.Instance.AccelZero ();

		// The best count is stored as a float under "bestDestroyedCars" and shown as an integer.
		if (scoreDemolishionPoints > PlayerPrefs.GetFloat ("bestDestroyedCars")) {
			PlayerPrefs.SetFloat ("bestDestroyedCars", scoreDemolishionPoints);
			bestDistanceLabelDem.SetActive (true); //new record green title

			//gp
			GPautentication.Instance.UpdateLeaderboardsEndDemoLevel();
		}
		scoreDemolishionEndText.GetComponent<Text> ().text = ((int)scoreDemolishionPoints).ToString ();

		//scratch sound
		if (!PlayerPrefs.HasKey ("MusicOff")) {
			musicObject.SetActive (false); //music off
			audioS.PlayOneShot (sound_scratch);
		}


		returnButton.Instance.ImInEndScreen ();

		//analytics track time in level
		if (GoogleAnalyticsV4.instance) { //stop time in level with GA 
			GoogleAnalyticsV4.instance.LogScreen ("BMR - Demolishion End Screen");
		}


	}

	IEnumerator blinkTimer ()
	{

		//loop that stops when timer below 1 sec
		while (timerStart) {
			timerText.GetComponent<Text> ().color = Color.red;
			audioS.PlayOneShot (sound_timerTick);
			yield return new WaitForSeconds (1f);
			timerText.GetComponent<Text> ().color = new Color (254f / 255, 1f, 158f / 255, 1f);
			audioS.PlayOneShot (sound_timerTick);
			yield return new WaitForSeconds (1f);
		}
		//loop end here

	}

	IEnumerator timerCountdownSound ()
	{
		audioS.PlayOneShot (sound_timerTick);
		yield return new WaitForSeconds (1f);
		audioS.PlayOneShot (sound_timerTick);
		yield return new WaitForSeconds (1f);
		audioS.PlayOneShot (sound_timerTick);
		yield return new WaitForSeconds (1f);

		audioS.PlayOneShot (sound_slowdown);

	}

//float origin distance only plus, working version
	public void FloatOriginGUIfake ()
	{
	}

	/// <summary>
	/// smart banner hide, show only after level set 0 to 1f
	/// </summary>
	public void Hide_Admob_Banner ()
	{
		if (!PlayerPrefs.HasKey ("UADS")) {
			//hide banner before smartbanner for smartbanner not overlapping with our banners
			smartBannerSeparator.Instance.Separator_OFF ();
			AdmobMIRETRA._hideBanner (); 
		}

	}

	public void Show_Admob_Banner ()
	{
		// The banner shows only without the "UADS" key, on screens larger than 480x320, and while
		// SHOWS_COUNT is below 400.
		if (!PlayerPrefs.HasKey ("UADS") && Screen.width > 480 && Screen.height > 320 && PlayerPrefs.GetInt ("SHOWS_COUNT") < 400) { ////max 1000p landscape so hide if less or more 

			smartBannerSeparator.Instance.Separator_ON ();

			AdmobMIRETRA._showBanner ();
		}		

		}




}
//End of public class
