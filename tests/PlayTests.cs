/*
 * Plays the example game through Player's typed commands and checks what the scene, PlayerPrefs
 * and standard output hold afterwards. Start and Play run Player.Start and Player.Do inside
 * Printed, which captures console output so ad and link lines can be searched, and Find and TextOf
 * read the live scene. Each test opens with Start, which through Host.Start resets time, keys, the
 * quit flag and saved prefs, so no test sees another's state. Host, Time and PlayerPrefs are
 * static, so the assembly attribute runs the tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// What a player does, played with the example's scenes and commands.
public class PlayTests
{
	/// <summary>
	/// Closes the popup, then drives the car to three spots at z 20: the first raises the count to
	/// 1 of 3, and the other two bring up the park message. On a scene without these objects, the
	/// clicks and moves only print that no object was found.
	/// </summary>
	internal static readonly string[] CollectAll = { "Popup Close", "move Car(Clone) -10 0 20", "move Car(Clone) 0 0 20", "move Car(Clone) 10 0 20" };

	// a new run at that build index; what it printed
	internal static string Start (int level)
	{
		return Printed (() => Player.Start (level));
	}

	/// <summary>
	/// Runs the commands in order, each stepping as many frames as it needs, and returns all their
	/// output as one string.
	/// </summary>
	internal static string Play (params string[] commands)
	{
		return Printed (() => Array.ForEach (commands, Player.Do));
	}

	/// <summary>
	/// Only standard output is captured: Debug.Log writes to standard error, so a script exception
	/// that Host.Call logs never shows up in the returned string.
	/// </summary>
	static string Printed (Action play)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		play ();
		Console.SetOut (console);
		return output.ToString ();
	}

	/// <summary>
	/// Unlike Player.Found, this prints nothing, so tests can quietly assert Null for objects the
	/// scene no longer has.
	/// </summary>
	internal static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	internal static string TextOf (string name)
	{
		return Find (name).GetComponentInChildren<Text> ().text;
	}

	[Fact]
	public void MainMenuShowsTheBannerOpensTheStoreLoadsTheLevelMenuAndQuits ()
	{
		Assert.Contains ("ad: StartApp banner, AUTOMATIC, BOTTOM", Start (0));
		Assert.Contains ("store/search?q=examplestudio", Play ("MainMenu MoreGames"));
		Assert.Contains ("details?id=com.examplestudio", Play ("MainMenu VoteGames"));
		Assert.Contains ("details?id=com.examplestudio", Play ("MainMenu btn_OtherGame"));
		// Only Player.Main stops reading on QuitAsked; Play ignores the flag, so the next command
		// still runs.
		Play ("key Escape");
		Assert.True (Host.QuitAsked);
		Play ("MainMenu PlayGame");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void LevelMenuSumsTheStarsAndPagesThroughTheLevels ()
	{
		Start (0);
		// Saved after Start, because Host.Start clears PlayerPrefs, and before PlayGame, so the
		// level menu reads them when it builds; 3 plus 2 gives the asserted 5.
		PlayerPrefs.SetInt ("Level_1_StarsCount", 3);
		PlayerPrefs.SetInt ("Level_2_StarsCount", 2);
		Play ("MainMenu PlayGame");
		Assert.Equal (5, PlayerPrefs.GetInt ("TotalStarsCount"));
		Assert.Equal ("1", TextOf ("LevelButton1"));
		Assert.Null (Find ("LeftButton"));
		Play ("LevelMenu btn_Right");
		Assert.Equal ("11", TextOf ("LevelButton1"));
		Assert.Null (Find ("RightButton"));
		Play ("LevelMenu btn_Left");
		Assert.Equal ("10", TextOf ("LevelButton10"));
		Play ("key Escape");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void LevelButtonLocksAboveTheReachedLevelShowsItsStarsAndLoadsItsLevel ()
	{
		Start (0);
		PlayerPrefs.SetInt ("Level_1_StarsCount", 2);
		Play ("MainMenu PlayGame");
		Assert.Equal (new[] { "star", "star", "star-empty" }, Find ("LevelButton1").GetComponent<ButtonSystem> ().Stars.Select (s => s.sprite.name));
		Assert.False (Find ("LevelButton2").GetComponent<Button> ().interactable);
		Assert.Equal ("level-locked", Find ("LevelButton2").GetComponent<Image> ().sprite.name);
		Assert.All (Find ("LevelButton2").GetComponent<ButtonSystem> ().Stars, s => Assert.False (s.enabled));
		Play ("LevelButton1 GoLevel");
		Assert.Equal ("Level_1", Host.Scenes [Application.loadedLevel]);
	}

	[Fact]
	public void LevelStartPlacesTheCarSetsTheTimerAndGivesTheInstructions ()
	{
		// Builds build index 3 directly, without the menus; Player.Start steps until no load is
		// pending, so the banner lines printed at that start are captured.
		string printed = Start (3);
		Assert.Equal (Find ("StartPoint").transform.position, Find ("Car(Clone)").transform.position);
		Assert.Equal ("150", TextOf ("TimeText"));
		Assert.Equal ("Cars: 0 / 3", TextOf ("StudentsCount"));
		Assert.Equal ("* Collect all the Cars.\n * Go to Park Area", TextOf ("Popup"));
		Assert.Contains ("ad: Chartboost banner shown", printed);
		Assert.Contains ("ad: Chartboost banner removed", printed);
	}

	[Fact]
	public void HudShowsTheTimeLeftAndTheCarsAndEscapeGoesToTheLevelMenu ()
	{
		Start (2);
		// wait 10 runs Math.Round(10 * 10) = 100 frames of 0.1 s, which brings the level's 120 s
		// timer (see RunningOutOfTimeShowsGameOver) to the shown 110.
		Play ("Popup Close", "move Car(Clone) 0 0 20", "wait 10");
		Assert.Equal ("110", TextOf ("TimeText"));
		Assert.Equal ("Cars: 1 / 3", TextOf ("StudentsCount"));
		Play ("move Car(Clone) -10 0 20", "move Car(Clone) 10 0 20", "wait 0.1");
		Assert.Equal ("Go to Park Area!", TextOf ("StudentsCount"));
		Assert.Equal (Color.green, Find ("StudentsCount").GetComponent<Image> ().color);
		Play ("GameSettings btn_Pause", "key Escape");
		Assert.Equal (1, Application.loadedLevel);
		Assert.False (AudioListener.pause);
	}

	[Fact]
	public void CarTouchingAStudentCollectsIt ()
	{
		Start (2);
		Play ("Popup Close", "move Car(Clone) 0 0 20");
		Assert.Null (Find ("Student2"));
	}

	[Fact]
	public void ParkingWithEveryCarCollectedWinsAndOpensTheNextLevel ()
	{
		Start (2);
		Play (CollectAll);
		// RestartGame reloads the scene through Host.Load, which keeps PlayerPrefs, so the prefs
		// asserted below hold what both runs saved.
		Play ("move Car(Clone) 0 0 60", "GameSettings btn_RestartGame");
		Play (CollectAll);
		Play ("wait 110", "move Car(Clone) 0 0 60");
		Assert.NotNull (Find ("WinPanel"));
		Assert.Null (Find ("HUD"));
		Assert.True (Time.timeScale < 0.001f);
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelCount"));
		Assert.Equal ("1,", PlayerPrefs.GetString ("PlayedLevel"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Level_1_StarsCount"));
	}

	[Fact]
	public void HittingTrafficFailsTheLevel ()
	{
		Start (2);
		Play ("Popup Close");
		Vector3 at = Find ("Traffic").transform.position;
		// Player.Start set the invariant culture, so these floats print with a dot that
		// float.TryParse in Player.Do reads back.
		string printed = Play ("move Car(Clone) " + at.x + " " + at.y + " " + at.z);
		Assert.NotNull (Find ("GameOverPanel"));
		Assert.Null (Find ("HUD"));
		Assert.True (Time.timeScale < 0.001f);
		Assert.Contains ("ad: Chartboost banner shown", printed);
	}

	[Fact]
	public void InGameButtonsPauseResumeMuteTurnTheCameraRestartAndLeave ()
	{
		Start (2);
		Play ("Popup Close", "GameSettings btn_Pause");
		Assert.NotNull (Find ("PausePanel"));
		Assert.True (AudioListener.pause && Time.timeScale < 0.001f);
		Play ("GameSettings btn_Resume");
		Assert.Null (Find ("PausePanel"));
		Assert.False (AudioListener.pause);
		Assert.Equal (1, Time.timeScale);
		Play ("GameSettings btn_Music");
		Assert.Equal (0, Find ("BG_Music").GetComponent<AudioSource> ().volume);
		Play ("GameSettings btn_Music");
		Assert.Equal (1, Find ("BG_Music").GetComponent<AudioSource> ().volume);
		foreach (int camera in new[] { 1, 2, 0 }) {
			Play ("GameSettings btn_Camera");
			Assert.Equal (camera, PlayerPrefs.GetInt ("MainCamera"));
		}
		Assert.Contains ("developer?id=examplestudio", Play ("GameSettings btn_MoreGames"));
		GameObject settings = Find ("GameSettings");
		Play ("GameSettings btn_Pause", "GameSettings btn_RestartGame");
		// When a level loads, Host.Frame marks every object of the old scene destroyed, so the
		// reference kept from before the restart tests false.
		Assert.False (settings || AudioListener.pause);
		Assert.Equal (2, Application.loadedLevel);
		Play ("GameSettings btn_LevelMenu");
		Assert.Equal (1, Application.loadedLevel);
		Start (2);
		Play ("GameSettings btn_MainMenu");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void DistanceBarFillsAsTheCarNearsTheFinish ()
	{
		Start (2);
		Slider bar = Find ("DistanceBar").GetComponent<Slider> ();
		Assert.Equal (65, bar.maxValue);
		Play ("Popup Close", "move Car(Clone) 0 0 30");
		Assert.Equal (35, bar.value, 3);
	}

	[Fact]
	public void TrafficDrivesRoundItsWaypointsFacingTheNextOne ()
	{
		Start (2);
		Play ("Popup Close", "wait 4");
		Transform traffic = Find ("Traffic").transform;
		Assert.Equal (-36, traffic.position.x, 2);
		Assert.Equal (45, traffic.position.z);
		// wait 4 is 40 frames. A turn of -90 degrees about y has quaternion y = sin(-45°) = -√0.5,
		// which Player.Show prints as facing (-1, 0, 0).
		Assert.Equal (-Math.Sqrt (0.5), traffic.rotation.y, 3);
	}

	[Fact]
	public void BusStopHoldsTheCarWhileItsAnimationPlaysThenGoes ()
	{
		Start (2);
		Play ("Popup Close", "move Car(Clone) 30 0 30");
		Rigidbody car = Find ("Car(Clone)").rigidbody;
		Assert.Null (Find ("Controls"));
		Assert.Equal (2, Find ("Anim1").GetComponent<AnimControl_1> ().carCount);
		Assert.Equal (RigidbodyConstraints.FreezePositionZ, car.constraints);
		// 3.5 s is 35 frames, after which the stop releases the car: controls are back, Anim1 and
		// BusStop1 are gone, and the constraints are cleared.
		Play ("wait 3.5");
		Assert.NotNull (Find ("Controls"));
		Assert.Null (Find ("Anim1"));
		Assert.Null (Find ("BusStop1"));
		Assert.Equal (RigidbodyConstraints.None, car.constraints);
	}

	[Fact]
	public void PopupPausesTheGameUntilClosed ()
	{
		Start (2);
		Assert.True (Time.timeScale < 0.001f);
		Play ("Popup Close");
		Assert.Null (Find ("Popup"));
		Assert.Equal (1, Time.timeScale);
		Start (2);
		// With Duration set, the popup closes by itself while timeScale stays near zero;
		// Host.Frame still gives each frame a full 0.1 s of unscaledDeltaTime.
		Find ("Popup").GetComponent<DurationClose> ().Duration = true;
		Play ("wait 6");
		Assert.Null (Find ("Popup"));
	}
}
