// The scenes of the build settings, made in code with the names, tags, components and inspector fields that the
// scripts look up; engine scenes are not written. Art is a blank placeholder: a Sprite or AudioClip with a name.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	// 0 main menu, 1 level menu, then Level_1 ... Level_20
	public static readonly string[] Names = new[] { "MainMenu", "LevelMenu" }.Concat (Enumerable.Range (1, 20).Select (n => "Level_" + n)).ToArray ();

	/// <summary>
	/// Index 0 builds the main menu and 1 the level menu. Every other index builds the same Level
	/// layout, so all twenty levels share one scene: Level_20 is index 21, which also ends in Level
	/// ().
	/// </summary>
	public static void Build (int index)
	{
		if (index == 0) {
			MainMenu ();
		} else if (index == 1) {
			LevelMenu ();
		} else {
			Level ();
		}
	}

	/// <summary>
	/// The x and z given are world coordinates on the y = 0 ground. Position is set after
	/// parenting, so under a parent they become an offset from it. The sensor at (-0.9, -1.9) under
	/// the car at the origin keeps that offset as its local position.
	/// </summary>
	static GameObject Make (string name, float x = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject (name) { tag = tag };
		if (parent) {
			g.transform.parent = parent.transform;
		}
		g.transform.position = new Vector3 (x, 0, z);
		return g;
	}

	static Sprite Art (string name)
	{
		return new Sprite { name = name };
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	static Text Label (GameObject parent, string name = "Text")
	{
		return Make (name, parent: parent).AddComponent<Text> ();
	}

	/// <summary>
	/// Every box is 2 high and centred at y = 0, so any two boxes always overlap in height. Whether
	/// they meet depends only on x and z.
	/// </summary>
	static Collider Box (GameObject g, float width, float length, bool trigger)
	{
		Collider box = g.AddComponent<Collider> ();
		box.size = new Vector3 (width, 2, length);
		box.isTrigger = trigger;
		return box;
	}

	static Button UIButton (string name)
	{
		GameObject g = Make (name);
		g.AddComponent<Image> ();
		return g.AddComponent<Button> ();
	}

	static GameObject Inactive (GameObject g)
	{
		g.SetActive (false);
		return g;
	}

	/// <summary>
	/// The popup starts inactive with its label as a child. In the level menu the one popup is
	/// handed to all ten level buttons.
	/// </summary>
	static GameObject Popup ()
	{
		GameObject popup = Make ("Popup");
		popup.AddComponent<DurationClose> ();
		Label (popup);
		return Inactive (popup);
	}

	static void MainMenu ()
	{
		GameObject menu = Make ("MainMenu");
		menu.AddComponent<AudioSource> ();
		menu.AddComponent<MainMenuSystem> ().audioClip = Clip ("click");
		Make ("BG_Music").AddComponent<AudioSource> ();
	}

	static void LevelMenu ()
	{
		GameObject menu = Make ("LevelMenu");
		menu.AddComponent<AudioSource> ();
		LevelMenuSystem lms = menu.AddComponent<LevelMenuSystem> ();
		lms.audioClip = Clip ("click");
		// This matches the twenty Level_ names in Names.
		lms.TotalLevelCount = 20;
		lms.LevelPanel = Make ("LevelPanel");
		lms.LevelPanel.AddComponent<Image> ();
		lms.LvlPanelBg = Art ("panel");
		lms.LvlBtnActiveBg = Art ("level");
		lms.LvlBtnPlayedBg = Art ("level-played");
		lms.LvlBtnDisableBg = Art ("level-locked");
		lms.btnLeft = Art ("left");
		lms.btnRight = Art ("right");
		GameObject popup = Popup ();
		// Ten buttons for twenty levels. Each button gets the menu object and the shared popup.
		lms.LevelButtons = Enumerable.Range (1, 10).Select (n => LevelButton (n, menu, popup)).ToArray ();
		lms.LeftButton = UIButton ("LeftButton");
		lms.RightButton = UIButton ("RightButton");
		Make ("BG_Music").AddComponent<AudioSource> ();
	}

	static Button LevelButton (int n, GameObject menu, GameObject popup)
	{
		Button button = UIButton ("LevelButton" + n);
		button.gameObject.AddComponent<AudioSource> ();
		ButtonSystem system = button.gameObject.AddComponent<ButtonSystem> ();
		system.RootLMS = menu;
		system.Popup = popup;
		system.audioClip = Clip ("click");
		system.DisabledStar = Art ("star-disabled");
		system.ActiveEmptyStar = Art ("star-empty");
		system.ActiveStar = Art ("star");
		system.Stars = Enumerable.Range (1, 3).Select (i => Make ("Star" + i, parent: button.gameObject).AddComponent<Image> ()).ToArray ();
		// Every star starts with the empty sprite rather than the disabled one.
		foreach (Image star in system.Stars) {
			star.sprite = system.ActiveEmptyStar;
		}
		Label (button.gameObject);
		return button;
	}

	// a level: the car to collect the cars (Students) with, to stop at the bus stops and to park; traffic to avoid
	static void Level ()
	{
		GameSettings settings = Make ("GameSettings").AddComponent<GameSettings> ();
		settings.GUI_object = Make ("HUD");
		settings.UI_TimeText = Label (settings.GUI_object, "TimeText");
		settings.StudentsCount = UIButton ("StudentsCount");
		// Both objects sit at the origin, so reparenting here moves nothing.
		settings.StudentsCount.transform.parent = settings.GUI_object.transform;
		Label (settings.StudentsCount.gameObject);
		settings.UI_GameOverPanel = Inactive (Make ("GameOverPanel"));
		settings.UI_GameWinPanel = Inactive (Make ("WinPanel"));
		settings.UI_Pause = Inactive (Make ("PausePanel"));
		settings.Popup = Popup ();
		// The single car is the prefab that Car () keeps out of the scene.
		settings.PlayCars = new[] { Car () };
		Make ("StartPoint", 0, -5);
		Make ("AdChartboost").AddComponent<AdChartboost> ();
		Make ("BG_Music").AddComponent<AudioSource> ();
		for (int i = 1; i <= 3; i++) {
			// For i = 1, 2, 3, x = 10i - 20 gives Students at x -10, 0 and 10, all at z = 20. Each
			// is a 1 by 1 trigger tagged Student.
			Box (Make ("Student" + i, 10 * i - 20, 20, tag: "Student"), 1, 1, true).gameObject.AddComponent<Student> ();
		}
		// The 6 by 8 parking trigger and the Finish object both stand at z = 60. The distance bar
		// looks both ends up by the Car and Finish tags.
		Box (Make ("ParkArea", 0, 60), 6, 8, true).gameObject.AddComponent<CarParkingControl> ();
		Make ("Finish", 0, 60, tag: "Finish");
		CalculateDistance distance = Make ("DistanceBar").AddComponent<CalculateDistance> ();
		distance.gameObject.AddComponent<Slider> ();
		distance.CarTag = "Car";
		distance.FinishTag = "Finish";
		Box (Make ("Building", 20, 0), 4, 4, false);
		GameObject waypoints = Make ("Waypoints");
		// The four waypoints make a 15 by 15 square between x -30 and -45 and z 30 and 45. Traffic
		// starts at the origin as a solid 2 by 4 box tagged crashedItem.
		Make ("WP1", -30, 30, waypoints);
		Make ("WP2", -30, 45, waypoints);
		Make ("WP3", -45, 45, waypoints);
		Make ("WP4", -45, 30, waypoints);
		FollowWayPoints traffic = Box (Make ("Traffic", tag: "crashedItem"), 2, 4, false).gameObject.AddComponent<FollowWayPoints> ();
		traffic.WayPoints = waypoints.transform;
		traffic.speed = 5;
		// The stops stand at x = 30 and z = 30 and 45, with 2 and 3 cars.
		BusStop ("BusStop1", 30, 2);
		BusStop ("BusStop2", 45, 3);
		gameBusStop game = Make ("Game").AddComponent<gameBusStop> ();
		game._gui = new[] { Make ("Controls") };
		game._anim = new[] { Make ("Anim1"), Make ("Anim2") };
		game._anim [0].AddComponent<AnimControl_1> ();
		game._anim [1].AddComponent<AnimControl_2> ();
		foreach (GameObject anim in game._anim) {
			// Each animation lasts 3 seconds of game time.
			anim.AddComponent<Animation> ().length = 3;
		}
	}

	// the player's car, a prefab kept out of the scene, with a sensor at each corner
	static GameObject Car ()
	{
		// The corner sensors sit at ±0.9 and ±1.9, just inside the car's 2 by 4 box, whose
		// half-extents are 1 and 2.
		GameObject car = Make ("Car", tag: "Car");
		car.AddComponent<Rigidbody> ();
		Box (car, 2, 4, false);
		car.AddComponent<CrashControl> ().impact = Clip ("impact");
		foreach (Vector3 corner in new[] { new Vector3 (-0.9f, 0, -1.9f), new Vector3 (0.9f, 0, -1.9f), new Vector3 (-0.9f, 0, 1.9f), new Vector3 (0.9f, 0, 1.9f) }) {
			Make ("Sensor", corner.x, corner.z, car, "carSensor");
		}
		Host.KeepOut (car);
		return car;
	}

	static void BusStop (string name, float z, int cars)
	{
		// The child Stop is placed at its parent's own point, so its local offset is zero. It
		// carries the 4 by 4 trigger and the car count.
		GameObject stop = Make ("Stop", 30, z, Make (name, 30, z));
		Box (stop, 4, 4, true);
		stop.AddComponent<WalkToTarget> ().carCount = cars;
	}
}
