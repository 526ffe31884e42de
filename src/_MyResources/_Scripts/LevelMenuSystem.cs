/*
 * Pages level-select buttons: the same LevelButtons are relabeled per page, numbered from page ×
 * button count + 1, with trailing buttons hidden on a short last page. Update hides the left arrow
 * on the first page and the right arrow on the last. Awake also sums saved stars into
 * TotalStarsCount for ButtonSystem, and since Awake runs before Start, labels are set before
 * ButtonSystem parses them.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMenuSystem : MonoBehaviour
{
	public AudioClip audioClip;
	int PanelLevelButtonCount;
	public int TotalLevelCount = 20;
	
	// Level panel
	public GameObject LevelPanel;
	public Sprite LvlPanelBg;
	public Sprite LvlBtnActiveBg;
	public Sprite LvlBtnPlayedBg;
	public Sprite LvlBtnDisableBg;

	public Button[] LevelButtons;
	int PanelPageCount;
	int LastButtonCount;
	int CurrentPanelPage;
	
	// Right-Left buttons
	public Sprite btnLeft;
	public Button LeftButton;
	
	public Sprite btnRight;
	public Button RightButton;
	
	void Awake ()
	{
		SpriteInit();
		
		PanelLevelButtonCount = LevelButtons.Length;
		
		// Page count is the ceiling of levels over buttons; e.g. 25 levels with 10 buttons gives 2
		// pages, plus one for the 5 left over.
		PanelPageCount = TotalLevelCount / PanelLevelButtonCount;
		
		LastButtonCount = TotalLevelCount % PanelLevelButtonCount;

		if (LastButtonCount > 0) {
			PanelPageCount++;
		}

		CurrentPanelPage = 0;

		ShowButtons (10, 0);

		TotalStarsCount ();
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel(0);
			Destroy(GameObject.Find("BG_Music"));
		}

		if (CurrentPanelPage == 0) {
			LeftButton.gameObject.SetActive (false);
		} else {
			LeftButton.gameObject.SetActive (true);
		}

		if (CurrentPanelPage == (PanelPageCount-1)) {
			RightButton.gameObject.SetActive (false);
		} else {
			RightButton.gameObject.SetActive (true);
		}
	}
	
	/*
	 * Level Panel Settings
	 */
	
	void SpriteInit ()
	{
		LevelPanel.GetComponent<Image> ().sprite = LvlPanelBg;
		
		foreach (Button obj in LevelButtons) {
			obj.GetComponent<Image> ().sprite = LvlBtnActiveBg;
		}
		
		LeftButton.GetComponent<Image> ().sprite = btnLeft;
		RightButton.GetComponent<Image> ().sprite = btnRight;
	}

	/*
	 * Show buttons Function
	 */
	void ShowButtons (int ButtonCount, int PageCount)
	{
		// Reset Button
		ResetButtons (PageCount);
		
		// Buttons from index ButtonCount on are hidden after ResetButtons has reactivated all of
		// them.
		for (int i = ButtonCount; i < LevelButtons.Length; i++) {
			LevelButtons [i].gameObject.SetActive (false);
		}
	}
	
	/*
	 * Reset Buttons
	 */
	void ResetButtons (int PageCount)
	{
		int myCount = 1;
		// Labels run from PageCount × button count + 1; e.g. page 1 with 10 buttons shows 11 to
		// 20.
		int ButtonCountIndex = (PageCount * LevelButtons.Length);
		
		foreach (Button obj in LevelButtons) {
			obj.gameObject.SetActive (true);
			
			obj.GetComponentInChildren<Text>().text = (myCount + ButtonCountIndex).ToString();

			myCount++;

		}
	}
	
	/*
	 * Left and Right buttons
	 */
	
	public void btn_Left ()
	{
		audio.PlayOneShot(audioClip);
		int newPanelPage = CurrentPanelPage - 1;
		
		if (newPanelPage >= 0) {
			// Levels remaining from the new page on; a full page shows every button, otherwise
			// only that many.
			int totalButton = TotalLevelCount - (newPanelPage * LevelButtons.Length);
			if (totalButton >= LevelButtons.Length) {
				ShowButtons (LevelButtons.Length, newPanelPage);
				CurrentPanelPage = newPanelPage;
			} else {
				ShowButtons (totalButton, newPanelPage);
				CurrentPanelPage = newPanelPage;
			}
		}
	}
	
	// Right Button
	public void btn_Right ()
	{
		audio.PlayOneShot(audioClip);
		int newPanelPage = CurrentPanelPage + 1;
		
		if (newPanelPage <= PanelPageCount) {
			int totalButton = TotalLevelCount - (newPanelPage * LevelButtons.Length);
			
			if (totalButton >= LevelButtons.Length) {
				ShowButtons (LevelButtons.Length, newPanelPage);
				CurrentPanelPage = newPanelPage;
			} else {
				ShowButtons (totalButton, newPanelPage);
				CurrentPanelPage = newPanelPage;
			}
		}
	}

	void TotalStarsCount ()
	{
		int TotalStarsCount = 0;

		// Missing star keys are skipped, so unplayed levels add nothing.
		for (int i=1; i<=TotalLevelCount; i++) {
			if(PlayerPrefs.HasKey("Level_" + i + "_StarsCount"))
			{
				TotalStarsCount = TotalStarsCount + PlayerPrefs.GetInt("Level_" + i + "_StarsCount");
			}
		}

		PlayerPrefs.SetInt ("TotalStarsCount", TotalStarsCount);
	}

}
