/*
 * Drives the game through Player's command lines and checks what the run leaves behind: captured
 * console lines, PlayerPrefs values and the objects of the loaded scene. Each test builds its
 * Player lazily in Play, so any PlayerPrefs set before the first Play are in place when the main
 * menu starts. Scene indices follow Player's build order: 0 MainMenu, 1 help, 2 ModeSelection, 3
 * LevelSelection, 4 to 8 Level1 to Level5, 9 FreeDrive. Printed lines from the stubs, such as
 * audio, ad and java calls, show which game code ran.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in holds static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test a job, played through the player's scenes with its commands, then the rules the jobs rest on.
public class GameTests {
	/// <summary>
	/// Tapping PlayButton loads help (scene 1), and waiting 5 s lets help move on to ModeSelection
	/// (scene 2); the next two paths go on to LevelSelection (3) and Level1 (4).
	/// </summary>
	static readonly string[] ToModes = { "tap PlayButton", "wait 5" };
	static readonly string[] ToLevels = { "tap PlayButton", "wait 5", "tap careerMode" };
	static readonly string[] ToLevel1 = { "tap PlayButton", "wait 5", "tap careerMode", "tap Level1" };
	/// <summary>
	/// xUnit makes a new instance for each test, so each test starts with empty output and no
	/// player.
	/// </summary>
	StringWriter output = new StringWriter ();
	Player player;

	public GameTests () {
		Console.SetOut (output);
	}

	// Starts the game at the main menu where it isn't running yet, then types the commands.
	void Play (params string[] commands) {
		if (player == null) player = new Player ();
		foreach (string command in commands) player.Run (command);
	}

	GameObject Find (string name) { return player.Find (name); }
	string Sprite (string name) { return Find (name).GetComponent<SpriteRenderer> ().sprite.name; }
	float TruckZ () { return Find ("truck").transform.position.z; }
	/// <summary>
	/// Splitting on the line gives one more piece than it has matches: "a x b x" split on "x" gives
	/// 3 pieces, so a count of 2.
	/// </summary>
	int Count (string line) { return output.ToString ().Split (line).Length - 1; }

	// A level button is open with its collider on and its lock off, locked the other way round.
	bool Open (string level) {
		GameObject button = Find (level);
		// A locked button must have its collider off and its sprite renderer on, an open one the
		// reverse, so the two flags must never match.
		Assert.NotEqual (button.GetComponent<BoxCollider> ().enabled, button.GetComponent<SpriteRenderer> ().enabled);
		return button.GetComponent<BoxCollider> ().enabled;
	}

	void AssertView (double degrees) {
		Quaternion view = Find ("camra_rotate").transform.rotation;
		// A turn of d degrees about y is the quaternion (0, sin(d/2), 0, cos(d/2)), and d·π/360 is
		// that half angle in radians; for 314 that is sin 157° ≈ 0.391 and cos 157° ≈ -0.921,
		// checked to 3 decimals.
		Assert.Equal (Math.Sin (degrees * Math.PI / 360), view.y, 3);
		Assert.Equal (Math.Cos (degrees * Math.PI / 360), view.w, 3);
	}

	[Fact]
	public void MainMenuStartClearsProgressStartsAdsMusicAndExitDialog () {
		// Set before the first Play so that starting the main menu can be seen to reset it to 0.
		PlayerPrefs.SetInt ("LevelOpen", 3);
		Play ();
		Assert.Equal (0, PlayerPrefs.GetInt ("LevelOpen"));
		foreach (string line in new [] { "AdMob.Initialize()", "AdMob.StartAdMob()", "AdMob.showInterstitial()",
				"AdNetworkID_Android.LoadAdNetworks()", "audio: Menubackground, looping", "MainActivity.CreateExitDialog()" }) {
			Assert.Contains (line, output.ToString ());
		}
	}

	[Fact]
	public void MainMenuMoreFeedbackAndPlay () {
		Play ("tap MoreButton", "tap FeedbackButton", "tap PlayButton");
		Assert.Contains ("open url: https://play.google.com/store/apps/developer?id=Sample+Game+Studio", output.ToString ());
		Assert.Contains ("AdNetwork.SendFeedbackMail()", output.ToString ());
		// Each of the three taps plays the touch sound once.
		Assert.Equal (3, Count ("audio: sound_touch"));
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void HelpMovesOnAfterFiveSeconds () {
		// 4.9 s at 1/60 s a frame is 294 frames, still short of help's 5 s; 0.2 s more adds 12
		// frames and passes it.
		Play ("tap PlayButton", "wait 4.9");
		Assert.Equal (1, Application.loadedLevel);
		Play ("wait 0.2");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void ModeSelectionCareerFreeDriveAndBack () {
		Play (ToLevels);
		// The count covers every scene ToLevels has loaded.
		Assert.Equal (2, Count ("audio: Menubackground, looping"));
		Assert.Equal (2, Count ("AdMob.showInterstitial()"));
		Assert.Equal (3, Application.loadedLevel);
		// backBtn returns to ModeSelection, whose back button returns to the main menu.
		Play ("tap backBtn", "tap back");
		Assert.Equal (0, Application.loadedLevel);
		Play (ToModes);
		Play ("tap freeDriveMode");
		Assert.Equal (9, Application.loadedLevel);
	}

	[Fact]
	public void BackKeyInTheMenusShowsInterstitialAndExitDialog () {
		// The back key is pressed once in each of three menus: MainMenu, ModeSelection and
		// LevelSelection.
		Play ("back", "tap PlayButton", "wait 5", "back", "tap careerMode", "back");
		Assert.Equal (3, Count ("MainActivity.ShowExitDialog()"));
		Assert.Equal (5, Count ("AdMob.showInterstitial()"));
	}

	[Fact]
	public void LevelSelectionOpensTheFirstLevelOpenLevels () {
		Play (ToModes);
		// Set after reaching ModeSelection, because the main menu's start clears LevelOpen.
		PlayerPrefs.SetInt ("LevelOpen", 2);
		Play ("tap careerMode");
		Assert.True (Open ("Level2"));
		Assert.False (Open ("Level3"));
		Play ("tap backBtn");
		Assert.Equal (2, Application.loadedLevel);
		Play ("tap careerMode", "tap Level2");
		Assert.Equal (5, Application.loadedLevel);
	}

	[Fact]
	public void ThrottleDrivesAndSpinsWheelsAndBrakeStops () {
		Play (ToLevel1);
		Play ("tap gar", "wait 1");
		// The expected values fit speed gaining 0.1 a frame over 61 frames (the tap's frame and 60
		// waited), giving 6.1; moving at 0, 0.1, …, 6.0 for 1/60 s each adds up to 183/60 = 3.05.
		Assert.Equal (3.05, TruckZ (), 3);
		Assert.Equal (6.1, Find ("truck").GetComponent<MoveForward> ().speed, 3);
		Quaternion wheel = Find ("wheel8").transform.rotation;
		// The wheel has turned about z only.
		Assert.True (wheel.z != 0 && wheel.x == 0 && wheel.y == 0);
		Assert.Equal ("Controls/btns", Sprite ("gar"));
		Play ("tap Break", "wait 1");
		float z = TruckZ ();
		Play ("wait 1");
		// Compared exactly, since a standing truck adds nothing to z.
		Assert.Equal (z, TruckZ ());
		Assert.Equal ("Controls/btns1", Sprite ("gar"));
		Play ("tap gar", "wait 6");
		// After 6 s of throttle, speed has reached the cap and stays within 30 to 30.1.
		Assert.InRange (Find ("truck").GetComponent<MoveForward> ().speed, 30, 30.1f);
	}

	[Fact]
	public void HornSoundsAndItsSpriteComesBackAfterTwoSeconds () {
		Play (ToLevel1);
		Play ("tap horn");
		Assert.Contains ("audio: hornSound", output.ToString ());
		Assert.Equal ("btns/press/hornp", Sprite ("horn"));
		Play ("wait 2");
		Assert.Equal ("btns/horn", Sprite ("horn"));
	}

	[Fact]
	public void CameraTapTurnsTheViewAndItsSpriteComesBack () {
		Play (ToLevel1);
		Play ("tap camra");
		// One tap leaves the view turned to 314 degrees about y.
		AssertView (314);
		Assert.Equal ("btns/press/camra", Sprite ("camra"));
		Play ("wait 2");
		Assert.Equal ("btns/camra", Sprite ("camra"));
	}

	[Fact]
	public void DiperTurnsTheLightOnAndOff () {
		Play (ToLevel1);
		Play ("tap diper");
		Assert.True (Find ("light").activeInHierarchy);
		Play ("tap diper");
		Assert.False (Find ("light").activeInHierarchy);
	}

	[Fact]
	public void PauseResumeRestartMainAndTheBackKey () {
		Play (ToLevel1);
		Play ("tap gar", "wait 1", "tap paused");
		float z = TruckZ ();
		Play ("wait 1");
		Assert.Equal (z, TruckZ ());
		// Pausing mutes the truck's engine source, and resuming gives it back volume 1.
		Assert.Equal (0, Find ("truck").GetComponent<AudioSource> ().volume);
		Assert.Contains ("LeadBoltWrapper.LoadAlert()", output.ToString ());
		Assert.True (Find ("Dialog_paused").activeInHierarchy);
		// Buttons here is the driving panel under the camera, the only object of that name in a
		// level scene.
		Assert.False (Find ("Buttons").activeInHierarchy);
		Play ("tap Pause_Resume", "wait 1");
		Assert.True (TruckZ () > z);
		Assert.Equal (1, Find ("truck").GetComponent<AudioSource> ().volume);
		Assert.False (Find ("Dialog_paused").activeInHierarchy);
		Assert.True (Find ("Buttons").activeInHierarchy);
		Play ("back");
		Assert.True (Find ("Dialog_paused").activeInHierarchy);
		Play ("tap Pause_Restart");
		// Restart reloads the level, so the truck is back at its built z of 0.
		Assert.Equal (0, TruckZ ());
		Play ("back", "tap Pause_Main");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void ReachingTheStopCompletesTheTaskAndUnlocksTheNextLevelOnce () {
		Play (ToLevel1);
		// 4 s of throttle carry the truck past the stop trigger at z 30.
		Play ("tap gar", "wait 4");
		Assert.True (Find ("Dialog_TaskComplete").activeInHierarchy);
		Assert.False (Find ("Buttons").activeInHierarchy);
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.Contains ("CBExternal.showInterstitial(Default)", output.ToString ());
		Play ("tap TaskComplete_Restart");
		Assert.Equal (0, TruckZ ());
		Play ("tap gar", "wait 4");
		// Replaying Level1 leaves LevelOpen at 2; only finishing the highest open level raises it.
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelOpen"));
		Play ("tap TaskComplete_Next");
		// Next from Level1 loads Level2, scene 5.
		Assert.Equal (5, Application.loadedLevel);
		Play ("tap gar", "wait 4");
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelOpen"));
		Play ("tap TaskComplete_Main");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void HittingTheBarrierFailsTheTaskAndStopsTheTruck () {
		Play (ToLevel1);
		// 8 s of throttle bring the truck to the barrier at z 150.
		Play ("tap gar", "wait 8");
		Assert.True (Find ("Dialog_TaskFialed").activeInHierarchy);
		float z = TruckZ ();
		Play ("wait 1");
		// Compared exactly, because after the failure the truck no longer moves.
		Assert.Equal (z, TruckZ ());
		Play ("tap TaskFailed_Restart");
		Assert.Equal (0, TruckZ ());
		Play ("tap gar", "wait 8", "tap TaskFailed_Main");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void BarrierSwingsAboutZAndBack () {
		Play (ToLevel1);
		Play ("wait 3");
		Assert.True (Find ("polySurface1").transform.rotation.z > 0);
		// The wait spans far enough into the swing that the barrier has turned to negative z, and
		// 4 s later it is on its way back.
		Play ("wait 173");
		float swung = Find ("polySurface1").transform.rotation.z;
		Play ("wait 4");
		Assert.True (swung < 0 && Find ("polySurface1").transform.rotation.z > swung);
	}

	[Fact]
	public void TyreTurnsEveryFrame () {
		Play (ToLevel1);
		Quaternion before = Find ("tyre").transform.rotation;
		Play ("wait 0.02");
		// Even one frame, with 0.02 s rounding to 1 frame, changes the tyre's rotation.
		Assert.NotEqual (before, Find ("tyre").transform.rotation);
	}

	[Fact]
	public void ScreenFitScalesXScaleAndXPosition () {
		Play ();
		Transform buttons = Find ("Buttons").transform;
		// Both values are 480/800 × 1280/720 ≈ 1.0667; Buttons starts at x 1, so its scaled x
		// position equals the factor.
		Assert.Equal (480.0 / 800 * 1280 / 720, buttons.localScale.x, 4);
		Assert.Equal (480.0 / 800 * 1280 / 720, buttons.localPosition.x, 4);
	}

	[Fact]
	public void LevelOpenUnsetOpensOneLevelAndALockedLevelIgnoresATap () {
		Play (ToLevels);
		Assert.True (Open ("Level1"));
		Assert.False (Open ("Level2"));
		// Level2's collider is off, so the raycast misses it and LevelSelection (scene 3) stays
		// loaded.
		Play ("tap Level2");
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void LevelOpenAboveSixStillOpensTheLastLevel () {
		Play (ToModes);
		PlayerPrefs.SetInt ("LevelOpen", 7);
		Play ("tap careerMode", "tap Level5");
		// LevelOpen 7 is beyond the five levels, yet Level5 (scene 8) still opens.
		Assert.Equal (8, Application.loadedLevel);
	}

	[Fact]
	public void FreeDriveUnlocksNoLevel () {
		Play (ToModes);
		Play ("tap freeDriveMode", "tap gar", "wait 4");
		Assert.True (Find ("Dialog_TaskComplete").activeInHierarchy);
		// FreeDrive completes the task but leaves LevelOpen at the 0 that the main menu set.
		Assert.Equal (0, PlayerPrefs.GetInt ("LevelOpen"));
	}

	[Fact]
	public void BrakeDoesNothingOnceTheTruckStands () {
		Play (ToLevel1);
		// 34 gains of 0.1 leave -0.1 once the brake has taken 0.2 a frame.
		Play ("tap gar", "wait 0.55", "tap Break", "wait 1");
		float z = TruckZ ();
		Play ("tap Break", "wait 1");
		// Compared exactly, because a second brake must not move a truck that already stands.
		Assert.Equal (z, TruckZ ());
	}

	[Fact]
	public void ThreeCameraTapsComeBackToTheFirstView () {
		Play (ToLevel1);
		Play ("tap camra", "tap camra");
		// Two taps leave the view at 40 degrees, and a third brings it back to 0.
		AssertView (40);
		Play ("tap camra");
		AssertView (0);
	}

	[Fact]
	public void HiddenDialogButtonsAndEmptyScreenIgnoreTaps () {
		// The MainMenu object has no collider, so the tap hits nothing, loads nothing and plays no
		// sound.
		Play ("tap MainMenu");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (0, Count ("audio: sound_touch"));
		// Pause_Main and TaskComplete_Next lie under inactive dialogs, which Physics.Raycast
		// skips, so Level1 (scene 4) stays loaded.
		Play ("tap PlayButton", "wait 5", "tap careerMode", "tap Level1", "tap Pause_Main", "tap TaskComplete_Next");
		Assert.Equal (4, Application.loadedLevel);
	}
}
