/*
 * Checks the race level by loading the level that Program.Start builds and driving it with the
 * same typed lines the console accepts, through Program.Do. Each test then reads the scene's
 * objects, the saved preferences, and the fields of the ad and recorder classes. The constructor
 * clears the static state that outlives a scene load, so each test starts from empty preferences,
 * zero scores and fresh ad and recorder flags. A "wait S" line runs round(S / 0.02) frames, so
 * "wait 1" is 50 frames and "wait 0.02" exactly one. Preferences that a test sets before
 * Program.Start are what the newly loaded level reads.
 */
using System.Linq;
using Record = AppAdvisory.VSGIF.Record;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

//the race level's jobs, run on the start's own level through its typed lines
public class LevelTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every one; these static fields
	/// survive Program.Start's scene load and would otherwise carry one test's run into the next.
	/// </summary>
	public LevelTests ()
	{
		PlayerPrefs.DeleteAll ();
		Manager.distance = 0;
		Manager.scorePoints = 0;
		Manager.scoreDemolishionPoints = 0;
		Manager.count = false;
		Advertisement.videoReady = true;
		Screen.width = 1280;
		Screen.height = 720;
		AdmobMIRETRA.bannerShown = false;
		Record.state = "idle";
		Record.buttonShown = false;
	}

	/// <summary>
	/// Program.Do catches a bad line and prints why instead of throwing, so a mistyped line shows
	/// up only as a failed assert later.
	/// </summary>
	static void Run (params string[] lines)
	{
		foreach (string line in lines) {
			Program.Do (line);
		}
	}

	/// <summary>
	/// Searches every root object, hidden ones too, unlike GameObject.Find, which skips inactive
	/// ones; First throws if no object has that name.
	/// </summary>
	static GameObject Get (string name)
	{
		return SceneManager.GetActiveScene ().GetRootGameObjects ().First (o => o.name == name);
	}

	static bool Shown (string name)
	{
		return Get (name).activeSelf;
	}

	/// <summary>
	/// Only for objects given a Text in Program.BuildLevel; for any other the component is null and
	/// reading it throws.
	/// </summary>
	static string Text (string name)
	{
		return Get (name).GetComponent<Text> ().text;
	}

	[Fact]
	public void LevelStartsInRaceMode ()
	{
		PlayerPrefs.SetFloat ("volume", 0.5f);
		PlayerPrefs.SetString ("MusicOff", "1");
		Program.Start ();

		Assert.True (Shown ("Game UI") && Shown ("Smart banner separator") && AdmobMIRETRA.bannerShown);
		string[] hidden = { "loading", "game_over_panel", "Retry_unityads", "options panel", "Dialog_1KM", "Dialog_SlowDown", "count down text", "MusicObj", "Button_arrows", "ButtonWheelie", "ButtonHandbrake" };
		// Passes only when no name in the list is shown.
		Assert.DoesNotContain (hidden, Shown);
		// The flag is set when an interstitial is loaded and cleared when one is shown, so here
		// one is loaded but not yet shown.
		Assert.True (AdmobMIRETRA_Interstitial.loaded);
		Assert.Equal ("recording", Record.state);
		Assert.Equal (0.5f, AudioListener.volume);
	}

	[Fact]
	public void DrivingCountsDistanceAndScore ()
	{
		Program.Start ();
		// Ten seconds at 100 km/h is 500 frames covering 100 / 3600 × 10 ≈ 0.278 km, which the
		// next assert expects rounded to 0.28.
		Run ("BikeControl.speed 100", "wait 10");

		Assert.Equal ("0.28 KM", Text ("Distance text"));
		Assert.Equal ("10", Text ("Score text"));
	}

	[Fact]
	public void EachDistanceGivesItsPointsAndUnlock ()
	{
		string[,] rewards = {
			{ "1", "+5", "UnlockedWheelie" }, { "2", "+10", "UnlockedHandbrake" }, { "5", "+25", "Skin_Trucker_Unlocked" },
			{ "10", "+50", "Skin_Robber_Unlocked" }, { "15", "+75", "Skin_Prostitute_Unlocked" },
			{ "20", "+100", "Skin_Emo_Unlocked" }, { "50", "+500", "Skin_Firefighter_Unlocked" }
		};
		Program.Start ();
		Run ("BikeControl.speed 100");
		for (int i = 0; i < rewards.GetLength (0); i++) {
			// Starting 0.01 km short, one second at 100 km/h adds about 0.028 km, so each mark is
			// crossed within these 50 frames; for example, 4.99 becomes about 5.018.
			Run ("Manager.distance " + (float.Parse (rewards[i, 0]) - 0.01f), "wait 1");
			Assert.Equal (rewards[i, 0] + "KM!\n" + rewards[i, 1] + " POINTS", Text ("Dialog_1KM"));
			// Four more seconds: the unlock must be saved and the dialog gone again before the
			// next distance is tried.
			Run ("wait 4");
			Assert.True (PlayerPrefs.HasKey (rewards[i, 2]));
			Assert.False (Shown ("Dialog_1KM"));
		}
		// Crossing 1 and 2 km earlier in this same run unlocked both buttons.
		Assert.True (Shown ("ButtonWheelie") && Shown ("ButtonHandbrake"));
	}

	[Fact]
	public void RewardFiresOnceARunAndSkipsAnUnlockAlreadyHad ()
	{
		// Saved before the level loads, so the 1 km reward meets an unlock that is already had.
		PlayerPrefs.SetString ("UnlockedWheelie", "uwh");
		Program.Start ();
		Run ("BikeControl.speed 100", "Manager.distance 0.99", "wait 3");
		Assert.Equal ("1KM!\n+5 POINTS", Text ("Dialog_1KM"));

		// After 4 s in all the dialog has closed; going back under 1 km and crossing again in the
		// same run must not bring it back.
		Run ("wait 1", "Manager.distance 0.99", "wait 1");
		Assert.False (Shown ("Dialog_1KM"));
	}

	[Fact]
	public void PointEventsAddTheirPoints ()
	{
		PlayerPrefs.SetString ("UnlockedWheelie", "uwh");
		Program.Start ();
		Run ("Manager.AddPoints_ClosePass");
		Assert.True (Shown ("ClosePass_Text"));
		// A close pass turns the score text red.
		Assert.Equal (Color.red, Get ("Score text").GetComponent<Text> ().color);
		Run ("Manager.AddPoints_Coins");
		Assert.True (Shown ("ShFX_Pickup4"));
		Run ("Manager.CoolDriverFake");
		Assert.True (Shown ("ImageFlash") && Shown ("Dialog_CoolDriver"));
		// The jump call comes while airborne at 75 km/h; speed drops to 0 straight after so the
		// waits add no driving score to the exact total below, and the landing comes 1 s later.
		Run ("BikeControl.grounded false", "BikeControl.speed 75", "Manager._showDialog_JumpBonus", "BikeControl.speed 0", "wait 1", "BikeControl.grounded true", "wait 0.2");
		Assert.True (Shown ("Dialog_JumpBonus"));
		// The points of the four events above, 95 in all.
		Assert.Equal (20 + 10 + 40 + 25, Manager.scorePoints);

		Run ("Manager._showDialog_SlowDown", "Manager.policeLightsGUI", "Manager.WheelieDisabled");
		Assert.True (Shown ("Dialog_SlowDown"));
		Assert.False (Shown ("ButtonPolice"));
		// A disabled wheelie button is drawn at 0.4 alpha and back at full alpha once enabled.
		Assert.Equal (0.4f, Get ("ButtonWheelie").GetComponent<Image> ().color.a);
		Run ("Manager.WheelieEnabled");
		Assert.Equal (1f, Get ("ButtonWheelie").GetComponent<Image> ().color.a);
	}

	[Fact]
	public void JumpBonusNeedsSpeedRaceModeAndACleanLanding ()
	{
		Program.Start ();
		// 74 km/h is just under the speed the bonus needs, and the second try has crash set, so
		// neither adds points.
		Run ("BikeControl.speed 74", "Manager._showDialog_JumpBonus", "BikeControl.speed 0", "wait 0.5");
		Run ("BikeControl.speed 75", "BikeControl.crash true", "Manager._showDialog_JumpBonus", "BikeControl.speed 0", "wait 0.5");
		Assert.Equal (0, Manager.scorePoints);

		// A second Start reloads the level in demolition mode; the static score is still 0 from
		// above, and even at 75 km/h with no crash the jump must give nothing.
		PlayerPrefs.SetString ("Demolishion_Gameplay", "1");
		Program.Start ();
		Run ("BikeControl.speed 75", "Manager._showDialog_JumpBonus", "wait 0.5");
		Assert.False (Shown ("Dialog_JumpBonus"));
		Assert.Equal (0, Manager.scorePoints);
	}

	[Fact]
	public void CrashEndsTheRunWithARetryOffer ()
	{
		Program.Start ();
		Run ("BikeControl.speed 100", "wait 10", "Manager.Crash", "wait 0.1");

		// Starting from no saved bests, this run's distance and score are both new bests.
		Assert.Equal (Manager.distance, PlayerPrefs.GetFloat ("bestDistance"));
		Assert.Equal (Manager.scorePoints, PlayerPrefs.GetFloat ("bestScore"));
		Assert.True (Shown ("best_distance_l") && Shown ("game_over_panel") && Shown ("Retry_unityads"));
		Assert.False (Shown ("Game UI") || Shown ("MusicObj") || Shown ("buttons"));
		// The end panel repeats the run's figures, the same 0.28 km and 10 points as after ten
		// seconds of driving.
		Assert.Equal ("0.28 KM", Text ("Distance"));
		Assert.Equal ("10", Text ("coin text"));

		// Four more seconds end the retry offer: the end buttons and the GIF button appear and the
		// recording is saved.
		Run ("wait 4");
		Assert.True (Shown ("buttons") && Record.buttonShown);
		Assert.False (Shown ("Retry_unityads"));
		Assert.Equal ("saved", Record.state);
	}

	[Fact]
	public void CrashWithoutNewBestOrVideoShowsTheEndButtonsAtOnce ()
	{
		// A best of 1000 is out of reach with no driving, and no rewarded video is ready, so the
		// crash gives neither a new-best label nor a retry offer, and one frame later the end
		// buttons show.
		PlayerPrefs.SetFloat ("bestScore", 1000);
		Advertisement.videoReady = false;
		Program.Start ();
		Run ("Manager.Crash", "wait 0.02");

		Assert.False (Shown ("best_distance_l") || Shown ("Retry_unityads"));
		Assert.True (Shown ("buttons"));
		Assert.Equal (1000, PlayerPrefs.GetFloat ("bestScore"));
	}

	[Fact]
	public void SkipContinueEndsTheRetryOffer ()
	{
		Program.Start ();
		// Skipping 5 frames after the crash must bring up the end buttons by the next frame.
		Run ("Manager.Crash", "wait 0.1", "Manager.SkipContinue", "wait 0.02");

		Assert.True (Shown ("buttons"));
		Assert.False (Shown ("Retry_unityads"));
	}

	[Fact]
	public void VideoAdContinuesTheRunOnce ()
	{
		Program.Start ();
		// The end buttons stay hidden through the video's 5 s (250 frames).
		Run ("Manager.Crash", "wait 0.1", "Manager.StartWatchingVideoAd", "wait 5");
		Assert.False (Shown ("buttons"));

		Run ("Manager.ContinueAfterWatchVideo", "BikeControl.speed 100", "wait 1");
		Assert.True (Shown ("Game UI") && Shown ("MusicObj"));
		Assert.False (Shown ("game_over_panel") || Shown ("Retry_unityads"));
		// Distance was 0 at the crash, as no speed had been set; one second at 100 km/h adds about
		// 0.028 km, shown as 0.03.
		Assert.Equal ("0.03 KM", Text ("Distance text"));

		// A second crash in the same run goes straight to the end buttons, with no second offer.
		Run ("Manager.Crash", "wait 0.02");
		Assert.True (Shown ("buttons"));
		Assert.False (Shown ("Retry_unityads"));
	}

	[Fact]
	public void DemolitionCountsDestroyedCarsForTwoMinutes ()
	{
		PlayerPrefs.SetString ("Demolishion_Gameplay", "1");
		PlayerPrefs.SetFloat ("bestDestroyedCars", 3);
		Program.Start ();
		// The saved best shows at once, and the countdown starts at 3 with steering hidden.
		Assert.Equal ("BEST SCORE: 3", Text ("best"));
		Assert.Equal ("3", Text ("count down text"));
		Assert.False (Shown ("Buttons_Steering"));

		Run ("wait 3.1");
		Assert.Equal ("SMASH!", Text ("count down text"));
		// One second after SMASH! the two-minute timer reads 1:59 and steering is back.
		Run ("wait 1");
		Assert.Equal ("1:59", Text ("TimeDemolishion text"));
		Assert.True (Shown ("Buttons_Steering") && Shown ("Game UI"));

		// Four destroyed cars, counted on the next frame.
		Run ("BikeControl.speed 60", "Manager.AddPoints_Demolishion", "Manager.AddPoints_Demolishion", "Manager.AddPoints_Demolishion", "Manager.AddPoints_Demolishion", "wait 0.02");
		Assert.Equal ("4", Text ("ScoreDemolishion text"));
		// 120 more seconds outlast the timer; the end panel shows 4, which is saved over the old
		// best of 3, and the bike has been stopped.
		Run ("wait 120");
		Assert.True (Shown ("gameOverDemolishion panel") && Shown ("best_distance_l_dem"));
		Assert.Equal ("4", Text ("ScoreDestroyedCars"));
		Assert.Equal (4, PlayerPrefs.GetFloat ("bestDestroyedCars"));
		Assert.Equal (0, BikeControl.Instance.speed);
	}

	[Fact]
	public void DemolitionTimerBlinksFromTenSecondsAndEndsAtHalfASecond ()
	{
		PlayerPrefs.SetString ("Demolishion_Gameplay", "1");
		Program.Start ();
		// The waits end 113.9, 114.1, 123.4 and 123.6 s after load: the colour turns red between
		// the first two, and the run ends between the last two.
		Run ("wait 113.9");
		Assert.Equal (Color.white, Get ("TimeDemolishion text").GetComponent<Text> ().color);
		Run ("wait 0.2");
		Assert.Equal (Color.red, Get ("TimeDemolishion text").GetComponent<Text> ().color);
		Run ("wait 9.3");
		Assert.False (Shown ("gameOverDemolishion panel"));
		Run ("wait 0.2");
		Assert.True (Shown ("gameOverDemolishion panel"));
	}

	[Fact]
	public void PauseStopsTheRunUntilClosed ()
	{
		PlayerPrefs.SetFloat ("volume", 0.3f);
		Program.Start ();
		// wait counts frames, not scaled time, so these 50 frames still run while paused; the
		// distance staying 0 shows that the pause holds the run.
		Run ("BikeControl.speed 100", "Manager.openOptionsPanel", "wait 1");
		Assert.Equal (0, Manager.distance);
		Assert.Equal (0, AudioListener.volume);
		Assert.True (Shown ("options panel"));
		Assert.False (Shown ("Game UI") || AdmobMIRETRA.bannerShown || BikeControl.Instance.pointEvents);

		Run ("Manager.closeOptionsPanel", "wait 1");
		// Closing restores the saved 0.3 volume, not 1.
		Assert.Equal (0.3f, AudioListener.volume);
		Assert.True (Manager.distance > 0 && Shown ("Game UI") && AdmobMIRETRA.bannerShown);
		Assert.False (Shown ("options panel"));
	}

	[Fact]
	public void PauseAtGameOverOnlySwapsThePanels ()
	{
		Program.Start ();
		// Pausing after the crash leaves the time scale at 1 and only swaps the game-over panel
		// for the options panel.
		Run ("Manager.Crash", "Manager.openOptionsPanel");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Shown ("options panel"));
		Assert.False (Shown ("game_over_panel"));

		Run ("Manager.closeOptionsPanel");
		Assert.True (Shown ("game_over_panel"));
		Assert.False (Shown ("options panel") || Shown ("Game UI"));
	}

	[Fact]
	public void RestartLoadsTheLevelAgainWithAnInterstitial ()
	{
		Program.Start ();
		// Kept to tell the reloaded level's Manager from this one.
		Manager first = Manager.Instance;
		// Restarting from the pause clears the score at once, sets the volume back to 1, hides the
		// GIF canvas and shows the interstitial, which clears its loaded flag.
		Run ("BikeControl.speed 100", "wait 2", "Manager.openOptionsPanel", "Manager.restart");
		Assert.Equal (0, Manager.scorePoints);
		Assert.Equal (1, AudioListener.volume);
		Assert.False (Shown ("GIF canvas") || AdmobMIRETRA_Interstitial.loaded);

		// After 20 frames the old scene is still running; within 10 more the reloaded scene's
		// Manager holds Instance.
		Run ("wait 0.4");
		Assert.Same (first, Manager.Instance);
		Run ("wait 0.2");
		Assert.NotSame (first, Manager.Instance);
		Assert.Equal ("Race", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void InterstitialWaitsForTheRestartCountToPassShowsCount ()
	{
		// With SHOWS_COUNT 1, the first restart leaves the loaded interstitial unshown; the
		// second, after the reload, shows it and sets RESTART_COUNT back to 0.
		PlayerPrefs.SetInt ("SHOWS_COUNT", 1);
		Program.Start ();
		Run ("Manager.restart");
		Assert.True (AdmobMIRETRA_Interstitial.loaded);
		Run ("wait 0.6", "Manager.restart");
		Assert.False (AdmobMIRETRA_Interstitial.loaded);
		Assert.Equal (0, PlayerPrefs.GetInt ("RESTART_COUNT"));

		PlayerPrefs.SetInt ("SHOWS_COUNT", 200);
		Run ("wait 0.6", "Manager.restart");
		Assert.False (AdmobMIRETRA_Interstitial.loaded);
	}

	[Fact]
	public void GarageLoadsTheGarage ()
	{
		Program.Start ();
		Run ("Manager.AddPoints_Coins", "Manager.garage");
		// Coins were added first, so a zero here shows that garage clears the score.
		Assert.Equal (0, Manager.scorePoints);
		Assert.True (Shown ("loading"));
		Assert.False (Shown ("GIF canvas") || AdmobMIRETRA.bannerShown);

		// Program only builds the Race scene, so the Garage scene loaded one frame later is empty.
		Run ("wait 0.02");
		Assert.Equal ("Garage", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void CameraGlidesToTheBetaAngleAndBack ()
	{
		Program.Start ();
		Run ("Manager.changeCameraPosition", "wait 0.5");
		// The target (8, 5, 0) is √168 ≈ 12.96 units from the start; after half a second the
		// camera must be about 5 units along, checked to one decimal place.
		Assert.Equal (5f, Vector3.Distance (new Vector3 (0, 3, -10), Camera.main.transform.position), 1);
		Run ("wait 1");
		// 1.5 s in all reaches the target, compared with Vector3's 0.00001 tolerance.
		Assert.True (Camera.main.transform.position == new Vector3 (8, 5, 0));

		// A second call glides back in another 1.5 s.
		Run ("Manager.changeCameraPosition", "wait 1.5");
		Assert.True (Camera.main.transform.position == new Vector3 (0, 3, -10));
	}

	[Fact]
	public void DeletePlayerPrefsKeepsOnlyTheSliderVolume ()
	{
		Program.Start ();
		PlayerPrefs.SetFloat ("bestScore", 50);
		// The typed Slider line sets the first root Slider, the one on the Manager object; only
		// the volume survives the delete, taken from that slider.
		Run ("Slider.value 0.7", "Manager.DeletePlayerPrefs");

		Assert.False (PlayerPrefs.HasKey ("bestScore"));
		Assert.Equal (0.7f, PlayerPrefs.GetFloat ("volume"));
	}

	[Fact]
	public void BannerShowsOnlyWithoutUadsOnABigScreenUnderShowsCount400 ()
	{
		// 399 is one under the limit of 400 that the test name gives.
		PlayerPrefs.SetInt ("SHOWS_COUNT", 399);
		Program.Start ();
		Assert.True (AdmobMIRETRA.bannerShown);

		PlayerPrefs.SetInt ("SHOWS_COUNT", 400);
		// Hiding and showing again at 400 must leave the banner hidden.
		Run ("Manager.Hide_Admob_Banner", "Manager.Show_Admob_Banner");
		Assert.False (AdmobMIRETRA.bannerShown);

		PlayerPrefs.SetInt ("SHOWS_COUNT", 0);
		// A 480-wide and a 320-high screen are each too small, with the other side kept at its
		// large size.
		Run ("Screen.width 480", "Manager.Show_Admob_Banner", "Screen.width 1280", "Screen.height 320", "Manager.Show_Admob_Banner");
		Assert.False (AdmobMIRETRA.bannerShown);

		// A saved UADS key, set here through a typed static call, keeps the banner hidden even on
		// a large screen with a low count.
		Run ("Screen.height 720", "PlayerPrefs.SetString UADS 1", "Manager.Show_Admob_Banner");
		Assert.False (AdmobMIRETRA.bannerShown);
	}

	[Fact]
	public void BackButtonPausesResumesAndLeavesTheEndScreen ()
	{
		Program.Start ();
		// Input.Press holds Escape for the next frame only; RunFrame clears it after that frame's
		// Update.
		Run ("Input.Press Escape", "wait 0.02");
		Assert.True (Shown ("options panel"));
		Run ("Input.Press Escape", "wait 0.02");
		Assert.False (Shown ("options panel"));

		// Two frames: in the first, the back button at the end screen asks for the garage; the
		// scene loads at the start of the second.
		Run ("Manager.Crash", "Input.Press Escape", "wait 0.04");
		Assert.Equal ("Garage", SceneManager.GetActiveScene ().name);
	}
}
