// The start: plays the game from typed commands, one a line, doing the engine's part (Scenes.cs builds the scenes).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	public static void Main ()
	{
		Start (0);
		string line;
		while (!Host.QuitAsked && (line = Console.ReadLine ()) != null) {
			Do (line);
		}
	}

	// a new run of the game at that build index, and its first frame
	public static void Start (int level)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.Scenes = Scenes.Names;
		Host.BuildScene = Scenes.Build;
		Host.Start (level);
		Step ();
	}

	// a frame of 0.1 s, and the next one too when a level was loaded, so that its objects are awake
	static void Step ()
	{
		while (Host.Frame (0.1f)) {
		}
	}

	public static void Do (string line)
	{
		string[] w = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float[] p = new float[3];
		KeyCode key;
		if (w.Length == 1 && w [0] == "show") {
			Show ();
		} else if (w.Length == 2 && w [0] == "wait" && float.TryParse (w [1], out p [0])) {
			for (int i = 0; i < Math.Round (p [0] * 10); i++) {
				Step ();
			}
		} else if (w.Length == 2 && w [0] == "key" && Enum.TryParse (w [1], out key)) {
			Host.Press (key);
			Step ();
		} else if (w.Length == 5 && w [0] == "move" && float.TryParse (w [2], out p [0]) && float.TryParse (w [3], out p [1]) && float.TryParse (w [4], out p [2])) {
			GameObject g = Found (w [1]);
			if (g) {
				g.transform.position = new Vector3 (p [0], p [1], p [2]);
				Step ();
			}
		} else if (w.Length == 2 && w [0] != "wait" && w [0] != "key") {
			Click (w [0], w [1]);
		} else if (w.Length > 0) {
			Console.WriteLine ("not a command: " + line);
		}
	}

	static GameObject Found (string name)
	{
		GameObject g = GameObject.Find (name);
		if (!g) {
			Console.WriteLine ("no active object named " + name);
		}
		return g;
	}

	// what a UI button's click does: the message, unless the button is locked
	static void Click (string name, string message)
	{
		GameObject g = Found (name);
		if (!g) {
			return;
		}
		Button button = g.GetComponent<Button> ();
		if (button && !button.interactable) {
			Console.WriteLine (name + " is locked");
		} else {
			g.SendMessage (message);
			Step ();
		}
	}

	// the level, then each active object with what a player sees of it
	static void Show ()
	{
		Console.WriteLine (Host.Scenes [Application.loadedLevel] + ", time " + Time.time.ToString ("0.#") + " s, time scale " + Time.timeScale + (AudioListener.pause ? ", sound paused" : ""));
		foreach (GameObject g in Host.Objects) {
			Transform t = g.transform;
			string s = g.name;
			for (Transform up = t.parent; up != null; up = up.parent) {
				s = "  " + s;
			}
			if (g.collider || t.position.magnitude > 0) {
				s += " at " + t.position;
			}
			if (t.rotation.w != 1) {
				double turn = 2 * Math.Atan2 (t.rotation.y, t.rotation.w);
				s += " facing " + new Vector3 ((float)Math.Sin (turn), 0, (float)Math.Cos (turn));
			}
			if (g.GetComponent<Text> () is Text text) {
				s += " \"" + text.text.Replace ("\n", "\\n") + "\"";
			}
			if (g.GetComponent<Button> () is Button button) {
				s += " interactable " + button.interactable;
			}
			if (g.GetComponent<Image> () is Image image) {
				s += " sprite " + (image.sprite ? image.sprite.name : "none") + " color " + image.color + (image.enabled ? "" : " hidden");
			}
			if (g.GetComponent<Slider> () is Slider slider) {
				s += " slider " + slider.value.ToString ("0.#") + " of " + slider.maxValue.ToString ("0.#");
			}
			if (g.GetComponent<AudioSource> () is AudioSource audio && audio.volume == 0) {
				s += " muted";
			}
			if (g.rigidbody is Rigidbody body && body.constraints != RigidbodyConstraints.None) {
				s += " held " + body.constraints;
			}
			if (g.animation) {
				s += g.animation.isPlaying ? " playing" : " stopped";
			}
			if (g.GetComponent<AnimControl_1> () is AnimControl_1 first) {
				s += " cars " + first.carCount;
			}
			if (g.GetComponent<AnimControl_2> () is AnimControl_2 second) {
				s += " cars " + second.carCount1 + " and " + second.carCount2;
			}
			Console.WriteLine (s);
		}
	}
}
