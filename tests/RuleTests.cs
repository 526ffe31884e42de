/*
 * Checks the win, lose and gating rules with PlayTests' helpers, imported through using static, so
 * each test starts a level, plays commands and reads the scene or PlayerPrefs.
 */
using UnityEngine;
using Xunit;
using static PlayTests;

// The rules and error paths that play rests on.
public class RuleTests
{
	[Fact]
	public void ParkingTooFastOrWithCarsLeftDoesNotWin ()
	{
		Start (2);
		Play (CollectAll);
		// At 1.5 the car does not win, but at 1.3 it wins on the next plain wait, so the speed
		// check repeats on every frame the car stays parked.
		Find ("Car(Clone)").rigidbody.velocity = new Vector3 (0, 0, 1.5f);
		Play ("move Car(Clone) 0 0 60");
		Assert.Null (Find ("WinPanel"));
		Find ("Car(Clone)").rigidbody.velocity = new Vector3 (0, 0, 1.3f);
		Play ("wait 0.1");
		Assert.NotNull (Find ("WinPanel"));
		Start (2);
		Play ("Popup Close", "move Car(Clone) 0 0 60");
		Assert.Null (Find ("WinPanel"));
		Play (CollectAll);
		Play ("move Car(Clone) 0 0 60");
		Assert.NotNull (Find ("WinPanel"));
	}

	[Theory]
	[InlineData (60, 3)]
	[InlineData (86, 2)]
	[InlineData (98, 1)]
	[InlineData (110, 0)]
	public void StarsFollowTheTimeLeft (int seconds, int stars)
	{
		Start (1);
		// Only Host.Start resets Time.time, not a level load, so the 100 s spent on the level menu
		// must not count against the level's stars.
		Play ("wait 100", "LevelButton1 GoLevel");
		Play (CollectAll);
		Play ("wait " + seconds, "move Car(Clone) 0 0 60");
		Assert.NotNull (Find ("WinPanel"));
		Assert.Equal (stars, PlayerPrefs.GetInt ("Level_1_StarsCount"));
	}

	[Fact]
	public void GoLevelShortOfStarsOpensThePopupAndLoadsNothing ()
	{
		Start (0);
		PlayerPrefs.SetInt ("LevelCount", 6);
		// With LevelCount 6 saved but 0 of the 13 stars it asks for, the popup opens and level 1
		// stays loaded.
		Play ("MainMenu PlayGame", "LevelButton6 GoLevel");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal ("Your total stars: 0\nWin 13 stars for this level.", TextOf ("Popup"));
		Assert.True (Time.timeScale < 0.001f);
	}

	[Fact]
	public void BumpingIntoWhatIsNotTrafficChangesNothing ()
	{
		Start (2);
		Play ("Popup Close", "move Car(Clone) 20 0 0");
		Assert.Null (Find ("GameOverPanel"));
		Assert.NotNull (Find ("HUD"));
	}

	[Fact]
	public void RunningOutOfTimeShowsGameOver ()
	{
		Start (2);
		Play ("Popup Close", "wait 119");
		Assert.Null (Find ("GameOverPanel"));
		Play ("wait 1");
		Assert.NotNull (Find ("GameOverPanel"));
		Assert.True (Time.timeScale < 0.001f);
	}

	[Fact]
	public void SecondBusStopPlaysTheSecondAnimationWithBothCounts ()
	{
		Start (2);
		Play ("Popup Close", "move Car(Clone) 30 0 30", "wait 3.5", "move Car(Clone) 30 0 45");
		Assert.NotNull (Find ("Anim2"));
		Assert.Null (Find ("Anim1"));
		Assert.Equal (2, Find ("Anim2").GetComponent<AnimControl_2> ().carCount1);
		Assert.Equal (3, Find ("Anim2").GetComponent<AnimControl_2> ().carCount2);
	}
}
