/*
 * Runs a timed level. Awake resets the time scale, sets a deadline of 90 seconds plus 30 per
 * level, spawns the chosen car and counts Student objects. Update shows the countdown, fails the
 * level at zero and tracks how many students are gone. fnc_LevelCompleted, called by the parking
 * check, acts only once every student is gone and grades stars from the time left. Win, fail and
 * pause freeze play by setting timeScale near zero, and the buttons restore it or reload a scene;
 * progress, stars and camera choice live in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class GameSettings : MonoBehaviour
{
	// Game GUI Object
	public GameObject GUI_object;
	
	// Time Text Object
	public Text UI_TimeText;
	
	// GameOver Panel object
	public GameObject UI_GameOverPanel;
	
	// Game Win Panel object
	public GameObject UI_GameWinPanel;

	public GameObject UI_Pause;
	
	// Total Time
	private float TotalTime;
	/// <summary>
	/// Level length in seconds, kept for the star thresholds while TotalTime becomes an absolute
	/// deadline on Time.time.
	/// </summary>
	float LevelTime;

	GameObject Car;
	int LevelNumber;
	public GameObject[] PlayCars;

	public Button StudentsCount;
	public GameObject Popup;
	int TotalStudentCount;
	int RandNum=0;
	/// <summary>
	/// Number of students removed since Awake, recomputed every Update and compared with
	/// TotalStudentCount by fnc_LevelCompleted.
	/// </summary>
	int ResultCount;

	public GameObject UI_pause;

	public string MoreGamesString;
	
	// Setup player car function
	void SetupCar ()
	{
		GameObject StartPoint = GameObject.Find ("StartPoint");
		
		// Defaults the selection to the first PlayCars entry when none is saved.
		if (!PlayerPrefs.HasKey ("PlayerCar")) PlayerPrefs.SetString ("PlayerCar", PlayCars [0].name); // for easy test
		
		// see select vehicle control in main menu (Select button)
		if (!PlayerPrefs.HasKey ("PlayerCar")) {
			Application.LoadLevel (1);
		} else {
			// Every entry whose name matches the saved name is moved to StartPoint and cloned; the
			// pose is set on the referenced object before Instantiate, so the clone starts there.
			foreach (GameObject _car in PlayCars) {
				if (_car.name == PlayerPrefs.GetString ("PlayerCar")) {
					Car = _car;
					
					Car.transform.position = StartPoint.transform.position;
					Car.transform.rotation = StartPoint.transform.rotation;
					Instantiate (Car);
				}
			}
		}
	}
	
	// Awake game function
	void Awake ()
	{
		// Integer Random.Range excludes the upper bound, so this is 1 to 9; RandAdShow plays only
		// for the matching slot.
		RandNum = UnityEngine.Random.Range (1, 10);
		
		// see mainscene control in camera prefabs
		PlayerPrefs.SetInt ("MainCamera", 0);
		
		// Build index minus one; e.g. build index 3 gives level 2, a 150-second limit (90 + 2 ×
		// 30) and the key Level_2_StarsCount.
		LevelNumber = Application.loadedLevel - 1;
		
		TotalTime = LevelTime = 90 + (LevelNumber*30);
		
		// Win, fail and pause leave timeScale near zero and it carries across scene loads, so it
		// is reset before the deadline is taken from Time.time.
		Time.timeScale = 1;
		
		TotalTime = Time.time + TotalTime;
		
		SetupCar ();

		TotalStudentCount = GameObject.FindGameObjectsWithTag ("Student").Length;

		// The popup's DurationClose freezes time again until it closes, so the scaled-time
		// countdown barely moves while it is shown.
		OpenPopup ("* Collect all the Cars.\n * Go to Park Area");
	}
	
	// Use this for initialization
	void Start ()
	{
		GameObject.Find ("AdChartboost").GetComponent<AdChartboost> ().ShowBanner ();
		GameObject.Find ("AdChartboost").GetComponent<AdChartboost> ().removeBanner ();

		// for start app
		RandAdShow(0);
		RandAdShow(1);
		RandAdShow(2);
		RandAdShow(3);
		RandAdShow(4);
		RandAdShow(5);
		RandAdShow(6);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			AudioListener.pause = false;
			Application.LoadLevel(1);
		}

		// Shown rounded to whole seconds, only while time remains.
		if (TotalTime - Time.time > 0) {
			UI_TimeText.text = string.Empty + Math.Round (TotalTime - Time.time, 0);
		}
		
		// GUI_object being active acts as a guard: fail, win and pause all hide it, so this fires
		// once and never after a win.
		if (TotalTime - Time.time <= 0 && GUI_object.activeInHierarchy) {
			fnc_LevelFailed ();
			
			Debug.Log ("GameOver.");
		}

		// Collected count is the drop in Student-tagged objects; e.g. 5 at start with 2 left shows
		// "Cars: 3 / 5". With none at start, 0 equals 0 and the park prompt shows at once.
		ResultCount = TotalStudentCount - GameObject.FindGameObjectsWithTag ("Student").Length;
		
		if (ResultCount == TotalStudentCount) {
			StudentsCount.GetComponentInChildren<Image>().color = Color.green;
			StudentsCount.GetComponentInChildren<Text>().text = "Go to Park Area!";
		} else {
			StudentsCount.GetComponentInChildren<Text>().text = "Cars: " + ResultCount +" / "+ TotalStudentCount;
		}
	}
	
	// Load Levels
	IEnumerator coLoadLevel (int level, float delay)
	{
		yield return new WaitForSeconds (delay);
		Application.LoadLevel (level);
	}
	
	
	void LevelMenuControl ()
	{
		Debug.Log (PlayerPrefs.GetInt ("LevelCount") + " ::: " + LevelNumber);

		// LevelCount holds the highest unlocked level; finishing level N raises it to N + 1 and
		// never lowers it, and ButtonSystem enables buttons up to it.
		if (PlayerPrefs.GetInt ("LevelCount") < (LevelNumber + 1)) {
			PlayerPrefs.SetInt ("LevelCount", LevelNumber + 1);
			Debug.Log (LevelNumber + 1);
		} 
		
		// PlayedLevel is a comma-separated list; the current level is appended when the string
		// does not already contain it.
		if(!PlayerPrefs.HasKey("PlayedLevel"))
		{
			Debug.Log("Yeni Oluşturuldu");
			
			PlayerPrefs.SetString("PlayedLevel", LevelNumber+",");
		}else{
			Debug.Log("asdasd");
			if(PlayerPrefs.GetString("PlayedLevel").IndexOf(LevelNumber.ToString()) <0)
			{
				Debug.Log("Ustune eklendi: "+ PlayerPrefs.GetString("PlayedLevel"));
				PlayerPrefs.SetString("PlayedLevel", PlayerPrefs.GetString("PlayedLevel")+LevelNumber+",");
			}
			
		}
		
		// see levelmenusystem in LevelMenu!!
	}
	
	// Level Completed function
	public void fnc_LevelCompleted ()
	{
		// Does nothing until every student is gone, so the parking check keeps calling it each
		// frame until this holds.
		if (ResultCount == TotalStudentCount)
				{
			GUI_object.SetActive (false);
			LevelMenuControl ();
			
			// The previous best is read before the key is deleted and rewritten, then restored via
			// Math.Max, so a slower finish never lowers it.
			int bestStars = PlayerPrefs.GetInt ("Level_" + LevelNumber + "_StarsCount");
			PlayerPrefs.DeleteKey ("Level_" + LevelNumber + "_StarsCount");

			float timeLeft = TotalTime - Time.time;

			// Stars by share of LevelTime left: over 30% gives three, over 20% two, over 10% one,
			// else none; e.g. with 150 s, 50 s left gives 3 and 25 s gives 1.
			if (timeLeft > (LevelTime * 30)/100)
				{
					print("Level_" + LevelNumber + "_StarsCount"+":3");
					PlayerPrefs.SetInt ("Level_" + LevelNumber + "_StarsCount", 3);
				}
				else if (((LevelTime * 30)/100) >= timeLeft && timeLeft > ((LevelTime * 20)/100))
				{
					print("Level_" + LevelNumber + "_StarsCount"+":2");
					PlayerPrefs.SetInt ("Level_" + LevelNumber + "_StarsCount", 2);
				}
				else if (((LevelTime * 20)/100) >= timeLeft && timeLeft > ((LevelTime * 10)/100))
				{
					print("Level_" + LevelNumber + "_StarsCount"+":1");
					PlayerPrefs.SetInt ("Level_" + LevelNumber + "_StarsCount", 1);
				}
				else
				{
					print("Level_" + LevelNumber + "_StarsCount"+":0");
					PlayerPrefs.SetInt ("Level_" + LevelNumber + "_StarsCount", 0);
				}
			PlayerPrefs.SetInt ("Level_" + LevelNumber + "_StarsCount", Math.Max (bestStars, PlayerPrefs.GetInt ("Level_" + LevelNumber + "_StarsCount")));
			
			Time.timeScale = 0.00001f;
			UI_GameWinPanel.SetActive (true);
			RandAdShow (9);

			}
	}
	
		// Level Failed function
		public void fnc_LevelFailed ()
		{
			RandAdShow (7);
			RandAdShow (8);

			GUI_object.SetActive (false);
			Time.timeScale = 0.00001f;
			UI_GameOverPanel.SetActive (true);
			GameObject.Find ("AdChartboost").GetComponent<AdChartboost> ().ShowBanner ();
		}

		public void btn_Music() {
				if (GameObject.Find ("BG_Music").activeInHierarchy) {
						// Toggles between silent and full volume; any nonzero volume counts as on.
						if (GameObject.Find ("BG_Music").GetComponent<AudioSource> ().volume == 0) {
								GameObject.Find ("BG_Music").GetComponent<AudioSource> ().volume = 1;
						} else {
								GameObject.Find ("BG_Music").GetComponent<AudioSource> ().volume = 0;
						}
				}
		}	

		public void btn_Resume(){

				AudioListener.pause = false;
				// Restores normal speed after the near-zero scale set by btn_Pause.
				Time.timeScale = 1;
				GUI_object.SetActive (true);
				UI_Pause.SetActive (false);
				GameObject.Find ("AdChartboost").GetComponent<AdChartboost> ().removeBanner ();
		}
	
	public void btn_LevelMenu ()
	{
			AudioListener.pause = false;
		Application.LoadLevel (1);
	}

	public void btn_MainMenu(){
			AudioListener.pause = false;
			Application.LoadLevel (0);
	}

	public void btn_RestartGame(){
			AudioListener.pause = false;
			Application.LoadLevel(Application.loadedLevel);
	}

	public void btn_Pause(){
			AudioListener.pause = true;
			Time.timeScale = 0.00000001f;
			GUI_object.SetActive (false);	
		UI_Pause.SetActive(true);
			GameObject.Find ("AdChartboost").GetComponent<AdChartboost> ().ShowBanner ();
	}

	public void btn_Camera () {
				// Cycles 0, 1, 2 and back to 0; any other stored value is left unchanged.
				int camNumber = PlayerPrefs.GetInt ("MainCamera");

				if (camNumber == 0) {
						print ("a");
						PlayerPrefs.SetInt ("MainCamera", 1);
				} else if (camNumber == 1) {
						print ("b");
						PlayerPrefs.SetInt ("MainCamera", 2);
				} else if (camNumber == 2) {
						print ("c");
						PlayerPrefs.SetInt ("MainCamera", 0);
				}
	}

	public void btn_MoreGames(){
			Application.OpenURL("https://play.google.com/store/apps/developer?id=examplestudio");
	}
	
	private void RandAdShow(int adNumber)
	{
		// Start checks slots 0 to 6, a failure 7 and 8, and a win 9; only the slot equal to
		// RandNum % 10 plays.
		if ((RandNum % 10) == adNumber) {
			GameObject.Find("AdChartboost").GetComponent<AdChartboost>().Play();
		}
	}
	
	void OpenPopup (string t)
	{
		// Ignored while the popup is already open, so an earlier message is not replaced.
		if(!Popup.activeInHierarchy)
		{
			Popup.SetActive(true);
			Popup.GetComponent<DurationClose>().Start();
			Popup.GetComponentInChildren<Text>().text = t;
		}
	}
}
