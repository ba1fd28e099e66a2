/*
 * Drives a fresh game through text commands (click, hold, key, wait) and checks what the rules
 * leave behind: car speed, saved scores, the shown screen's name, the pause flag and printed lines
 * such as sounds and native calls. Each test opens with Play.Menu, which clears PlayerPrefs and
 * seeds the random generator, and disposes it through using so the console writers come back.
 * Steps inside a test run in order on shared engine state, so an assertion reads whatever the
 * commands before it left.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests
{
	/// <summary>
	/// Prefix of a printed native call; tests append the first argument, so Native + "2," matches
	/// only calls whose first argument is exactly 2.
	/// </summary>
	const string Native = "native: com.welnetra.unityandroid.Interactor.Send(currentActivity, ";

	/// <summary>
	/// Used only after a mode click, once the run has created the obstacle manager, so the car can
	/// run without traffic in the way.
	/// </summary>
	static void NoTraffic() => GameObject.Find("ObstacleManager(Clone)").GetComponent<ObstacleManager>().enabled = false;

	/// <summary>Hits a traffic car placed just ahead and runs on until the screen has changed.</summary>
	static string Hit(Play play, float seconds = 0.6f)
	{
		// Same lane, three units ahead, so the next frames bring contact.
		Play.PlaceTraffic(0, 3);
		// Invariant culture keeps the command as "0.6" rather than "0,6" under a comma-decimal
		// locale.
		return play.Do("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	[Fact]
	public void SpeedTopsOutAt150AndBrakingStopsAt10()
	{
		using var play = Play.Menu();
		play.Do("click Mode1");
		NoTraffic();
		play.Do("hold UpArrow 20");
		// Twenty seconds of throttle give about 122; twenty more reach the cap near 150.
		Assert.InRange(Play.Move._fCarSpeed, 121f, 123f);
		play.Do("hold UpArrow 20");
		Assert.InRange(Play.Move._fCarSpeed, 149.9f, 151.6f);
		play.Do("hold DownArrow 4");
		// Four seconds of braking bottom out at 10, and two idle seconds keep it there; one second
		// of throttle then two of coasting gives 16.
		Assert.Equal(10f, Play.Move._fCarSpeed);
		play.Do("wait 2");
		Assert.Equal(10f, Play.Move._fCarSpeed);
		play.Do("hold UpArrow 1", "wait 2");
		Assert.Equal(16f, Play.Move._fCarSpeed, 1);
	}

	[Fact]
	public void HighScoreIsKeptOnlyWhenHigherAndPerMode()
	{
		using var play = Play.Menu();
		// The first run has to beat 5 for its score to be saved as the high score.
		PlayerPrefs.SetInt("HighScore1", 5);
		play.Do("click Mode1", "hold UpArrow 5");
		Hit(play);
		int first = PlayerPrefs.GetInt("YourScore1");
		Assert.True(first > 5);
		Assert.Equal(first, PlayerPrefs.GetInt("HighScore1"));
		// A high score no run can reach shows that a lower score leaves it untouched.
		PlayerPrefs.SetInt("HighScore1", 100000);
		play.Do("click Playagain", "hold UpArrow 4");
		Hit(play);
		Assert.NotEqual(first, PlayerPrefs.GetInt("YourScore1"));
		Assert.Equal(100000, PlayerPrefs.GetInt("HighScore1"));
		// Mode 1 runs never write the mode 2 key.
		Assert.Equal(0, PlayerPrefs.GetInt("HighScore2"));
		play.Do("click Mainmenu", "click Mode2", "hold UpArrow 4");
		Hit(play);
		Assert.Equal(PlayerPrefs.GetInt("YourScore2"), PlayerPrefs.GetInt("HighScore2"));
		Assert.Equal(100000, PlayerPrefs.GetInt("HighScore1"));
	}

	[Fact]
	public void SoftHitsSlowAndBlinkTheCarButMode2EndsTheRunLeftOfX1()
	{
		using var play = Play.Menu();
		play.Do("click Mode1", "hold UpArrow 2");
		// The body's renderer is sampled every frame to catch the blink.
		var body = GameObject.Find("Player1(Clone)/Body").GetComponent<Renderer>();
		Play.PlaceTraffic(0, 3);
		var shown = new List<bool>();
		for (int i = 0; i < 50; i++)
		{
			Engine.Frame();
			shown.Add(body.enabled);
		}
		Assert.Equal(10f, Play.Move._fCarSpeed, 0);
		Assert.Contains(false, shown);
		// Hidden on some frame but shown again by the fiftieth.
		Assert.True(shown[^1]);
		Assert.False(Play.Paused);
		Assert.Equal("HUDmanager(Clone)", Play.Screen);

		play.Do("hold UpArrow 2");
		// Contact after two seconds of throttle only slows the car; after four more seconds the
		// same contact crashes and ends the run.
		var rival = GameObject.Find("Chace_CAr(Clone)");
		rival.transform.position = Play.Car.transform.position + new Vector3(0, 0, 1.5f);
		play.Do("wait 0.1");
		Assert.Equal(10f, Play.Move._fCarSpeed, 0);
		play.Do("hold UpArrow 4");
		rival.transform.position = Play.Car.transform.position + new Vector3(0, 0, 1.5f);
		Assert.Contains("sound: Crash", play.Do("wait 0.1"));
		Assert.Equal("GameOver(Clone)", Play.Screen);

		play.Do("click Mainmenu", "click Mode2", "wait 0.1");
		// Two units to the right the hit only slows the car; back at the starting x it crashes and
		// pauses at once, yet the game-over screen comes half a second later.
		Play.Car.transform.position += new Vector3(2, 0, 0);
		Hit(play, 0.1f);
		Assert.False(Play.Paused);
		Play.Car.transform.position -= new Vector3(2, 0, 0);
		Assert.Contains("sound: Crash", Hit(play, 0.1f));
		Assert.True(Play.Paused);
		Assert.Equal("HUDmanager(Clone)", Play.Screen);
		play.Do("wait 0.5");
		Assert.Equal("GameOver(Clone)", Play.Screen);
	}

	[Fact]
	public void Mode2ScoresMoreLeftOfCentre()
	{
		using var play = Play.Menu();
		var scores = new List<int>();
		play.Do("click Mode2");
		foreach (var x in new[] { -2f, 2f })
		{
			// Called inside the loop so it also covers the run restarted by Playagain.
			NoTraffic();
			Play.Car.transform.position += new Vector3(x, 0, 0);
			play.Do("hold UpArrow 5");
			scores.Add(int.Parse(GameObject.Find("Player1(Clone)/Score").GetComponent<TextMesh>().text));
			play.Do("click pause", "click Playagain");
		}
		// Five seconds at x -2 against x 2 must score about 4.5 times as much, say 450 against
		// 100.
		Assert.InRange(scores[0] / (float)scores[1], 4.3f, 4.7f);
	}

	[Fact]
	public void NearMissComboClimbsBy100To1000AndResetsAfter5Seconds()
	{
		using var play = Play.Menu();
		play.Do("click Mode1", "hold UpArrow 5");
		var seen = new List<string>();
		for (int i = 0; i < 12; i++)
		{
			// Level with the car and 1.8 to the side; one pass every 0.6 seconds stays inside the
			// combo window.
			Play.PlaceTraffic(1.8f, 0);
			play.Do("wait 0.1");
			// Last picks the newest popup when older ones are still in the scene.
			seen.Add(Engine.sceneObjects.Where(o => o.name == "NearMiss(Clone)").Last().GetComponent<TextMesh>().text);
			play.Do("wait 0.5");
		}
		Assert.Equal(new[] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1000, 1000 }.Select(n => "+" + n), seen);
		// After 5.1 quiet seconds the combo starts again at +100.
		play.Do("wait 5.1");
		Play.PlaceTraffic(1.8f, 0);
		play.Do("wait 0.1");
		Assert.Equal("+100", GameObject.Find("NearMiss(Clone)").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void NearMissBelow50KmhSoundsButScoresNothing()
	{
		using var play = Play.Menu();
		// Half a second without throttle keeps the car slow.
		play.Do("click Mode1", "wait 0.5");
		Play.PlaceTraffic(1.8f, 0);
		Assert.Contains("sound: NearMiss", play.Do("wait 0.1"));
		Assert.Null(GameObject.Find("NearMiss(Clone)"));
		Assert.Equal(" 0", GameObject.Find("Player1(Clone)/Score").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void RatePopupComesOnEveryFifthGameOverFromTheFirstLaunchCount()
	{
		using var play = Play.Menu();
		play.Do("click Mode2");
		var popups = new List<bool>();
		for (int i = 0; i < 7; i++)
		{
			// Seven game overs show the popup on the second and seventh, five apart.
			popups.Add(Hit(play).Contains(Native + "3, null, null)"));
			play.Do("click Playagain");
		}
		Assert.Equal(new[] { false, true, false, false, false, false, true }, popups);
	}

	[Fact]
	public void RemoveAdsDropsAdRequestsButNotTheScore()
	{
		using var play = Play.Menu();
		PlayerPrefs.SetInt("RemoveAds", 1);
		// Covers pause, continue, a crash and share so every path that could request an ad runs.
		string output = play.Do("click Mode2", "click pause", "click Continue");
		output += Hit(play) + play.Do("click Share");
		Assert.DoesNotContain(Native + "0,", output);
		Assert.DoesNotContain(Native + "1,", output);
		Assert.DoesNotContain(Native + "2,", output);
		Assert.Contains(Native + "4, 2, 0)", output);
		Assert.Contains(Native + "5, null, 0)", output);
	}

	[Fact]
	public void FullScreenAdIsHeldBackInsideTheGap()
	{
		using var play = Play.Menu();
		play.Do("click Mode1");
		Assert.Contains(Native + "2, null, null)", play.Do("click pause"));
		// Pausing 28 seconds after the first ad prints none; 2 seconds later one prints again.
		Assert.DoesNotContain(Native + "2,", play.Do("click Continue", "wait 28", "click pause"));
		Assert.Contains(Native + "2, null, null)", play.Do("click Continue", "wait 2", "click pause"));
	}

	[Fact]
	public void PauseButtonsAndEscape()
	{
		using var play = Play.Menu();
		play.Do("click Mode1", "hold UpArrow 2", "key Escape");
		Assert.Equal("Pause(Clone)", Play.Screen);
		Assert.True(Play.Paused);
		play.Do("click Playagain");
		Assert.Equal("HUDmanager(Clone)", Play.Screen);
		Assert.False(Play.Paused);
		// Playagain puts the car back at the start.
		Assert.Equal(0f, Play.Car.transform.position.z, 0);
		play.Do("click pause", "click Home");
		Assert.Equal("MenuScreen(Clone)", Play.Screen);
		Assert.Null(Play.Car);
		Assert.Equal(new Vector3(0, 4, -9.5f), Camera.main.transform.position);
		// Escape on the pause screen goes to the menu, as Home does.
		play.Do("click Mode1", "click pause", "key Escape");
		Assert.Equal("MenuScreen(Clone)", Play.Screen);
		Assert.Null(Play.Car);
		play.Do("click Mode1", "click pause", "click Option");
		Assert.Equal("CarSelection(Clone)", Play.Screen);
	}

	[Fact]
	public void Mode2TrafficLeftOfCentreFacesThePlayerAndTrafficBrakesBehindACar()
	{
		using var play = Play.Menu();
		play.Do("click Mode2", "wait 0.1");
		var left = Play.PlaceTraffic(-4, 60);
		var right = Play.PlaceTraffic(4, 60);
		// Four units behind the right-hand car, so it has to brake.
		var behind = Play.PlaceTraffic(4, 56);
		Engine.Frame();
		Assert.Equal(180f, left.transform.eulerAngles.y, 1);
		Assert.True(left.GetComponent<Rigidbody>().velocity.z < 0);
		Assert.Equal(0f, right.transform.eulerAngles.y, 1);
		float speed = behind.GetComponent<Rigidbody>().velocity.z;
		play.Game.Frames(3);
		// It loses one unit of velocity per frame, 3 over three frames.
		Assert.Equal(speed - 3, behind.GetComponent<Rigidbody>().velocity.z, 3);
	}

	[Fact]
	public void UnknownScreenNameLeavesTheScreenShown()
	{
		using var play = Play.Menu();
		var menu = Game.Screen;
		UIHandler.ShowScreen("Leaderboard");
		play.Do("wait 0.1");
		// An unknown name keeps the same screen object instead of clearing it.
		Assert.Same(menu, Game.Screen);
		Assert.True(menu != null);
	}
}
