/*
 * Drives one level-select button. It reads its level number from its child label, enables the
 * button only up to the unlocked LevelCount and shows the saved stars for that level. On press it
 * loads scene Level_N, unless the player's total stars fall short of the level's threshold, in
 * which case a popup explains. The checks rerun every LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSystem : MonoBehaviour
{
	private const string ID_LMS_NEXT_LEVEL = "LMS_NEXT_LEVEL";
	private const string ID_LMS_LEVEL_COUNT = "LevelCount";

	private const string ID_LMS_PRE_SCENE_FOLDER = "_MyResources/_Scenes/Levels/";
	private const string ID_LMS_PRE_SCENE_TAG = "Level_";

	public GameObject RootLMS;
	public AudioClip audioClip;
	public GameObject Popup;

	private int LevelNumber;

	public Image[] Stars;

	public Sprite DisabledStar;
	public Sprite ActiveEmptyStar;
	public Sprite ActiveStar;

	private int OpenStarsCount;
	private int StarsCount = 3;

	// Use this for initialization
	void Start ()
	{
		// read level value
		LevelNumber = IntParseFast(GetComponentInChildren<Text>().text);

		// The threshold steps every six levels: integer division gives -2 for levels 1 to 5, 13
		// for 6 to 11 and 28 for 12 to 17.
		OpenStarsCount = ((LevelNumber/6)*15)-2;

		// Initialize level value
		LevelValueInit();

		// Open level
		LevelValueControl();
	}

	void LateUpdate ()
	{
		// Initialize level value
		LevelValueInit();
		
		// Open level
		LevelValueControl();

		if(Stars.Length == StarsCount)
		{
		if(!GetComponent<Button>().interactable)
		{
			foreach(Image x in Stars)
			{
				x.sprite = DisabledStar;
				x.enabled=false;
			}
		}
		else
		{
			// Key matches GameSettings' Level_N_StarsCount; 0 or a missing key shows all stars
			// empty.
			switch(PlayerPrefs.GetInt(ID_LMS_PRE_SCENE_TAG+LevelNumber+"_StarsCount"))
			{
			case 1:
				FillStars(1);
				break;
			case 2:
				FillStars(2);
				break;
			case 3:
				FillStars(3);
				break;
			default:
				foreach(Image x in Stars)
				{
					x.enabled=true;
					x.sprite = ActiveEmptyStar;
				}
				break;
			}
		}
		
	}
	}

	public void GoLevel ()
	{
		// TotalStarsCount is summed by LevelMenuSystem.Awake; the click sound plays in both
		// branches.
		if(PlayerPrefs.GetInt("TotalStarsCount") < OpenStarsCount)
		{
			OpenPopup("Your total stars: " + PlayerPrefs.GetInt("TotalStarsCount") + "\nWin " + OpenStarsCount + " stars for this level.");
			audio.PlayOneShot(audioClip);
			return;
		}

		audio.PlayOneShot(audioClip);
		if(!audio.isPlaying)
		{
			Application.LoadLevel(ID_LMS_PRE_SCENE_TAG+LevelNumber);
		}
	}

	// Initialize level value
	void LevelValueInit ()
	{
		// A fresh install starts with level 1 unlocked.
		if (!PlayerPrefs.HasKey(ID_LMS_LEVEL_COUNT)) {
			PlayerPrefs.SetInt (ID_LMS_LEVEL_COUNT, 1);
		}

		if (!PlayerPrefs.HasKey(ID_LMS_NEXT_LEVEL)) {
			PlayerPrefs.SetInt (ID_LMS_NEXT_LEVEL, 1);
		}
	}

	// Open level
	void LevelValueControl ()
	{
		// Control level
		CheckLevels ();
	}

	void CheckLevels ()
	{
		print ("Gelen Level:" + PlayerPrefs.GetInt (ID_LMS_LEVEL_COUNT));
		// Control level 
		PlayerPrefs.SetInt (ID_LMS_NEXT_LEVEL, PlayerPrefs.GetInt (ID_LMS_LEVEL_COUNT));
		
		// Get next level
		int nextLevel = PlayerPrefs.GetInt (ID_LMS_NEXT_LEVEL);
		
		if (gameObject.activeInHierarchy) {

			// The label is reparsed on every call, so interactivity follows the number currently
			// shown; e.g. LevelCount 3 enables 1 to 3 and disables 4 onward.
			int tempLevel = IntParseFast(GetComponentInChildren<Text>().text);

			print ("tempLevel:" + tempLevel);
			print ("nextLevel:" + nextLevel);

			if (tempLevel > nextLevel) {

				GetComponent<Button>().interactable = false;
				GetComponent<Image> ().sprite = RootLMS.GetComponent<LevelMenuSystem> ().LvlBtnDisableBg;
				
			} else {
				
				GetComponent<Button>().interactable = true;
				GetComponent<Image> ().sprite = RootLMS.GetComponent<LevelMenuSystem> ().LvlBtnActiveBg;
			}
		}
	}

	void FillStars (int Count)
	{
		for(int i=0;i<Count;i++)
		{
			Stars[i].enabled=true;
			Stars[i].sprite = ActiveStar;
		}
	}
	
	void OpenPopup (string t)
	{
		if(!Popup.activeInHierarchy)
		{
			Popup.SetActive(true);
			Popup.GetComponent<DurationClose>().Start();
			Popup.GetComponentInChildren<Text>().text = t;
		}
	}

	// string convert to int
	static int IntParseFast (string value)
	{
		// Expects decimal digits only: each character minus 48 ('0') is appended in base 10, so
		// "12" gives 1, then 12; an empty string gives 0.
		int result = 0;
		for (int i = 0; i < value.Length; i++) {
			char letter = value[i];
			result = 10 * result + (letter - 48);
		}
		return result;
	}
}
