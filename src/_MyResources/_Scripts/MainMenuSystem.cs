/*
 * Main menu buttons each play the click clip, then load scene LoadLevelCount or open a store page
 * in the browser. Start adds an automatic bottom banner, and Escape quits the application.
 */
using UnityEngine;

public class MainMenuSystem : MonoBehaviour
{
	public AudioClip audioClip;
	
	public int LoadLevelCount = 1;
	
	public string MoreGamesString = "";
	public string VoteGameIDString = "com.";

	void Start () {
		// for start app
		StartApp.StartAppWrapper.addBanner (StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.BOTTOM);
	}

	public void PlayGame ()
	{
		audio.PlayOneShot (audioClip);
		
		
		// LoadLevelCount defaults to 1, the same scene the in-game level-menu button loads.
		Application.LoadLevel (LoadLevelCount);
	}
	
	public void MoreGames ()
	{
		audio.PlayOneShot (audioClip);

			Application.OpenURL ("https://play.google.com/store/search?q=examplestudio&c=apps");

	}
	
	public void VoteGames ()
	{
		audio.PlayOneShot (audioClip);
		
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplestudio.cartransporttrailertruck");
	}

	public void btn_OtherGame ()
	{
		audio.PlayOneShot (audioClip);

		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplestudio.cartransporttrailertruck");
	}
	

	
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
