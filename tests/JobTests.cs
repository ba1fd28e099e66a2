/*
 * Checks the game end to end, one test per player-facing job. Each test opens a Play session in a
 * using block, so it is disposed at the end. The test drives it with text commands such as
 * "click", "hold", "touch", "tilt", "key" and "wait" through Do, or steps Engine.Frame itself
 * after setting Input fields. It then reads scene objects by slash path, PlayerPrefs values, and
 * the printed output, where sound and native-bridge lines appear. Most tests start from Play.Menu;
 * tests of single scripts register a small scene with Engine.AddScene and load it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, started where a player starts.</summary>
public class JobTests
{
	static GameObject Find(string name) => GameObject.Find(name);
	/// <summary>
	/// Reads sharedMaterials rather than material, because the material getter makes the renderer's
	/// own copies on first use and would change what later reads see.
	/// </summary>
	static string Paint(string body) => Find(body).GetComponent<Renderer>().sharedMaterials[0].mainTexture.name;
	static string Text(string name) => Find(name).GetComponent<Text>().text;
	/// <summary>
	/// Lists every scene object with exactly that name, so tests can count duplicate clones where
	/// Find returns only one.
	/// </summary>
	static IEnumerable<GameObject> All(string name) => Engine.sceneObjects.Where(o => o.name == name);
	/// <summary>
	/// Prefix of the line printed for each native request; the three values after it are the
	/// request code and two optional arguments, printed as null when absent (Send of eSUBMIT_SCORE
	/// with "2" and "75" prints "4, 2, 75)").
	/// </summary>
	const string Native = "native: com.welnetra.unityandroid.Interactor.Send(currentActivity, ";

	[Fact]
	public void Job01_SplashFadesInAndPartlyOutThenTheGameSceneLoads()
	{
		using var play = new Play();
		play.Do("wait 4");
		float alpha = Find("Splash").GetComponent<SpriteRenderer>().color.a;
		// After four seconds the splash must have faded in to 240/255, about 0.941, compared to
		// three decimals.
		Assert.Equal(240 / 255f, alpha, 3);
		play.Do("wait 3");
		// Three seconds later the alpha must have dropped by at least 0.01 but not below 100/255,
		// so the scene switch comes before a full fade-out.
		Assert.InRange(Find("Splash").GetComponent<SpriteRenderer>().color.a, 100 / 255f, alpha - 0.01f);
		play.Do("wait 3");
		Assert.Null(Find("Splash"));
		Assert.NotNull(Find("UnityInteractor"));
		Assert.Equal("MenuScreen(Clone)", Play.Screen);
	}

	[Fact]
	public void Job02_GameStartShowsTheMenuWithDefaultsMusicAndMenuTraffic()
	{
		using var play = Play.Menu();
		Assert.Equal(30, Application.targetFrameRate);
		Assert.NotNull(Find("SoundHandler(Clone)"));
		Assert.Equal("MenuScreen(Clone)", Play.Screen);
		// Sound, CarClr, RateCount and FirstTime must hold 1, 4, 3 and 1 once the menu has
		// started.
		Assert.Equal(new[] { 1, 4, 3, 1 }, new[] { "Sound", "CarClr", "RateCount", "FirstTime" }.Select(PlayerPrefs.GetInt));
		Assert.Contains("sound: MenuMusic", play.Output);
		Assert.Contains(Native + "0, null, null)", play.Output);
		// CarClr 4 paints Yellow; Job03 pins 2 to Green and Job14 pins 3 to Blue.
		Assert.Equal("Yellow", Paint("MenuBackground(Clone)/MenuCar/Body"));
		play.Do("wait 3.5");
		var traffic = All("MenuTraffic(Clone)").ToList();
		// By 3.5 seconds exactly one menu traffic car has appeared, with a texture whose name
		// starts with Traffic.
		Assert.Single(traffic);
		Assert.StartsWith("Traffic", traffic[0].GetComponent<Renderer>().sharedMaterials[0].mainTexture.name);
		play.Do("wait 7");
		Assert.DoesNotContain(traffic[0], Engine.sceneObjects);
		// Seven seconds later that first car is gone, and no remaining one lies behind z = -10.5.
		Assert.All(All("MenuTraffic(Clone)"), o => Assert.True(o.transform.position.z >= -10.5f));
	}

	[Fact]
	public void Job03_ModeButtonsStartARunInTheSavedColour()
	{
		using var play = Play.Menu();
		string output = play.Do("click Mode1");
		Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
		foreach (var name in new[] { "Player1(Clone)", "accelator(Clone)", "Brake(Clone)", "Horn(Clone)", "PathGenarator(Clone)/Road1(Clone)", "PathGenarator(Clone)/Road2(Clone)", "ObstacleManager(Clone)", "Chace_CAr(Clone)" })
			Assert.NotNull(Find(name));
		// Mode 1 builds its road without a Divider and with the chase car; Mode 2 below has a
		// Divider and no chase car.
		Assert.Null(Find("PathGenarator(Clone)/Road1(Clone)/Divider"));
		Assert.Equal("HUDmanager(Clone)", Play.Screen);
		Assert.Contains("sound: GameMusic", output);
		Assert.Contains(Native + "1, null, null)", output);
		Assert.Equal("Yellow", Paint("Player1(Clone)/Body"));

		// Going through pause, Option and Back before changing CarClr shows that Mode2 reads the
		// colour at start and leaves a single player car.
		play.Do("click pause", "click Option", "click Back");
		PlayerPrefs.SetInt("CarClr", 2);
		play.Do("click Mode2");
		Assert.Single(All("Player1(Clone)"));
		Assert.Null(Find("Chace_CAr(Clone)"));
		Assert.NotNull(Find("PathGenarator(Clone)/Road2(Clone)/Divider"));
		Assert.Equal("Green", Paint("Player1(Clone)/Body"));
	}

	[Fact]
	public void Job04_PedalsKeysAndTiltDriveTheCar()
	{
		using var play = Play.Menu();
		play.Do("click Mode1", "hold UpArrow 3");
		// Three seconds on UpArrow must bring the speed to 40, with the camera kept 5.5 units
		// behind the car.
		Assert.Equal(40f, Play.Move._fCarSpeed, 1);
		Assert.Equal(Play.Car.transform.position.z - 5.5f, Camera.main.transform.position.z, 3);
		// The key is held through Input.held directly, because Input.Clear without its flag keeps
		// held keys from frame to frame.
		Input.held.Add(KeyCode.DownArrow);
		play.Game.Frames(2);
		Assert.True(Play.Move.goBrakelight1.activeSelf && Play.Move._goSmockTrail2.activeSelf);
		play.Game.Frames(28);
		Input.held.Clear();
		// Thirty frames, one second at the 1/30 s step, take the speed from 40 to exactly 10.
		Assert.Equal(10f, Play.Move._fCarSpeed);
		Assert.Contains("sound: Brake", play.Do("touch accelator 2", "touch Brake 0.5", "wait 0.1"));
		Assert.False(Play.Move.goBrakelight1.activeSelf);
		float speed = Play.Move._fCarSpeed;
		// With the accelerator and horn touched together for one second, the speed must still rise
		// by more than 9.
		play.Do("touch accelator Horn 1");
		Assert.True(Play.Move._fCarSpeed > speed + 9);
		Vector3 pedal = Find("HUD camara").GetComponent<Camera>().WorldToScreenPoint(Find("accelator(Clone)").transform.position);
		foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended })
		{
			// The touch begins on the pedal's screen point and then moves to and ends at (0, 0),
			// off the pedal; the z depth from WorldToScreenPoint is dropped.
			Input.touches = new[] { new Touch { position = phase == TouchPhase.Began ? new Vector2(pedal.x, pedal.y) : new Vector2(0, 0), phase = phase } };
			// One frame per phase, so the game sees Began, Moved and Ended in separate frames.
			Engine.Frame();
		}
		speed = Play.Move._fCarSpeed;
		play.Do("wait 0.5");
		// The speed must fall after that touch ends away from the pedal.
		Assert.True(Play.Move._fCarSpeed < speed);
		var wheel = Find("Player1(Clone)/WheelFL").transform;
		Vector3 spin = wheel.localEulerAngles;
		// Tilting 0.5 for one second must move the car right past x = 1, steer the front wheel
		// over 5 degrees, turn the car between 10 and 90 degrees and keep the wheel spinning.
		play.Do("tilt 0.5", "wait 1");
		Assert.True(Play.Car.transform.position.x > 1f);
		Assert.True(Play.Move.wheelFL.steerAngle > 5f);
		Assert.InRange(Play.Car.transform.eulerAngles.y, 10f, 90f);
		Assert.NotEqual(spin.z, wheel.localEulerAngles.z);
		Assert.DoesNotContain("sound: Skid", play.Output);
		// A skid sound is absent at the lower speed and must appear once ten more seconds of
		// acceleration precede the same tilt.
		Assert.Contains("sound: Skid", play.Do("tilt 0", "hold UpArrow 10", "tilt 0.5", "wait 1"));
	}

	[Fact]
	public void Job05_HudShowsSpeedDistanceAndAScoreThatGrowsAbove50()
	{
		using var play = Play.Menu();
		play.Do("click Mode1", "wait 1");
		// By the formula checked below, " 20 km/h" means a speed of 10, since (int)(10 * 2) is 20.
		Assert.Equal(" 20 km/h", Text("HUDmanager(Clone)/Speed"));
		Assert.Equal(" 0", Find("Player1(Clone)/Score").GetComponent<TextMesh>().text);
		play.Do("hold UpArrow 3");
		Assert.Equal($" {(int)(Play.Move._fCarSpeed * 2)} km/h", Text("HUDmanager(Clone)/Speed"));
		// Distance is z divided by 1000 with one decimal after two spaces: at z = 345 it reads "
		// 0.3 km".
		Assert.Equal($"  {Play.Car.transform.position.z / 1000:0.0} km", Text("HUDmanager(Clone)/Distance"));
		Assert.Equal(" 9", Find("Player1(Clone)/Score").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void Job06_RoadPiecesLeapfrogAheadOfTheCar()
	{
		using var play = Play.Menu();
		play.Do("click Mode1");
		// Traffic is switched off so nothing can crash the car during the long drives.
		Find("ObstacleManager(Clone)").GetComponent<ObstacleManager>().enabled = false;
		var road1 = Find("PathGenarator(Clone)/Road1(Clone)").transform;
		var road2 = Find("PathGenarator(Clone)/Road2(Clone)").transform;
		play.Do("hold UpArrow 14");
		// Road pieces are 198.4 long in z: after 14 seconds Road1 has leapt to 294.3894 + 198.4 =
		// 492.7894 while Road2 stays at 294.3894.
		Assert.Equal(294.3894f + 198.4f, road1.position.z, 2);
		Assert.Equal(294.3894f, road2.position.z, 2);
		Assert.True(Find("PathGenarator(Clone)/Road1(Clone)/Terrain1").GetComponent<Terrain>().enabled);
		play.Do("hold UpArrow 24");
		Assert.True(Play.Car.transform.position.z > 1008f);
		// After 38 seconds in all, Road1 sits at 294.3894 + 5 * 198.4 = 1286.3894, and its terrain
		// is off.
		Assert.Equal(294.3894f + 5 * 198.4f, road1.position.z, 1);
		Assert.False(Find("PathGenarator(Clone)/Road1(Clone)/Terrain1").GetComponent<Terrain>().enabled);
	}

	[Fact]
	public void Job07_TrafficAppearsAheadInALaneAndGoesWhenBehindOrCrashed()
	{
		using var play = Play.Menu();
		play.Do("click Mode1");
		var manager = Find("ObstacleManager(Clone)").GetComponent<ObstacleManager>();
		// Steps frame by frame until the manager lists its first vehicle.
		while (manager.Vehiclelist.Count == 0)
			Engine.Frame();
		var car = manager.Vehiclelist[0];
		// The first vehicle appears when the car is near z = 30, exactly 100 units ahead of it.
		Assert.Equal(30f, Play.Car.transform.position.z, 0);
		Assert.Equal(Play.Car.transform.position.z + 100, car.transform.position.z, 3);
		Assert.Contains(car.transform.position.x, new[] { -4f, 4f, -0.9f, 1.5f });
		// The vehicle rests its bottom on y = -2, so a body 1 unit tall sits at y = -1.5.
		Assert.Equal(-2f + car.GetComponent<Renderer>().size.y / 2, car.transform.position.y, 3);
		Assert.Equal(manager.transform, car.transform.parent);

		var behind = Play.PlaceTraffic(4, -10.5f);
		Engine.Frame();
		// Compared with == rather than Assert.Null, so that the engine's destroyed object counts
		// as null although the reference is still held.
		Assert.True(behind == null);
		Assert.DoesNotContain(behind, manager.Vehiclelist);

		var a = Play.PlaceTraffic(-4, 40);
		var b = Play.PlaceTraffic(-4, 41);
		play.Do("wait 0.6");
		// Two cars one unit apart in one lane must lose at least one within 0.6 seconds, no
		// removed car may stay listed, and the first spawned car must survive.
		Assert.True(a == null || b == null);
		Assert.All(new[] { a, b }, v => Assert.True(v != null || !manager.Vehiclelist.Contains(v)));
		Assert.Contains(car, manager.Vehiclelist);
	}

	[Fact]
	public void Job08_RivalStartsBesideTheRoadSpeedsUpAndStaysOnIt()
	{
		using var play = Play.Menu();
		play.Do("click Mode1", "wait 0.1");
		var rival = Find("Chace_CAr(Clone)");
		Assert.InRange(System.Math.Abs(rival.transform.position.x), 1.7f, 3.5f);
		var xs = new List<float>();
		float top = 0;
		// 900 frames are 30 seconds at the 1/30 s step; the rival must top out between 39 and 40.1
		// and keep |x| within 3.5 on every frame.
		for (int i = 0; i < 900; i++)
		{
			Engine.Frame();
			xs.Add(rival.transform.position.x);
			top = System.Math.Max(top, rival.GetComponent<Rigidbody>().velocity.magnitude);
		}
		Assert.InRange(top, 39f, 40.1f);
		Assert.All(xs, x => Assert.InRange(x, -3.5f, 3.5f));
	}

	[Fact]
	public void Job09_NearMissSoundsSparksAndAddsAComboPopup()
	{
		using var play = Play.Menu();
		play.Do("click Mode1", "hold UpArrow 3");
		// Traffic beside the car at x 1.8 must trigger a near miss within 0.1 seconds: a sound, a
		// spark one unit right of the car and a "+100" popup.
		Play.PlaceTraffic(1.8f, 0);
		string output = play.Do("wait 0.1");
		Assert.Contains("sound: NearMiss", output);
		var spark = Find("Spark(Clone)");
		Assert.Equal(Play.Car.transform.position.x + 1f, spark.transform.position.x, 3);
		var popup = Find("NearMiss(Clone)");
		Assert.Equal("+100", popup.GetComponent<TextMesh>().text);
		Vector3 start = popup.transform.position;
		play.Do("wait 0.6");
		Assert.NotEqual(start.y, popup.transform.position.y);
		play.Do("wait 0.3");
		// The popup rises during 0.6 seconds and is destroyed by 0.9 seconds.
		Assert.True(popup == null);
	}

	[Fact]
	public void Job10_HornLightsUpAndMovesTrafficAsideWithItsIndicator()
	{
		using var play = Play.Menu();
		play.Do("click Mode1", "wait 0.1");
		var traffic = Play.PlaceTraffic(1f, 8);
		Engine.Frame();
		float x = traffic.transform.position.x;
		var camera = Find("HUD camara").GetComponent<Camera>();
		Vector3 horn = camera.WorldToScreenPoint(Find("Horn(Clone)").transform.position);
		// A single Began touch on the horn's screen point, held for one frame, must light both
		// headlights and show the HornDown texture.
		Input.touches = new[] { new Touch { position = new Vector2(horn.x, horn.y), phase = TouchPhase.Began } };
		Engine.Frame();
		Assert.True(Play.Move._goheadlight1.activeSelf && Play.Move._goheadlight2.activeSelf);
		Assert.Equal("HornDown", Find("Horn(Clone)").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Contains("sound: Horn", play.Output);
		Assert.Contains("sound: Horn", play.Do("touch Horn 1"));
		// Holding the horn for a second must move the traffic car at least 0.2 units right and
		// turn its left indicator red.
		Assert.True(traffic.transform.position.x > x + 0.2f);
		// Holds the renderer's own material copy, so the later read sees the colour the game sets
		// on that same instance a second later.
		var indicator = traffic.GetComponent<AiCar>()._goLefindicator.GetComponent<Renderer>().material;
		Assert.Equal(Color.red, indicator.color);
		Assert.False(Play.Move._goheadlight1.activeSelf);
		Assert.Equal("HornUp", Find("Horn(Clone)").GetComponent<Renderer>().material.mainTexture.name);
		play.Do("wait 1");
		Assert.Equal(Color.black, indicator.color);
	}

	[Fact]
	public void Job11_HardCrashFreezesTheWorldSavesTheScoreAndShowsGameOver()
	{
		using var play = Play.Menu();
		play.Do("click Mode1", "hold UpArrow 5");
		// A car placed right ahead after five seconds of acceleration gives a hard crash: sound,
		// pause, and the score saved under the mode-1 keys.
		Play.PlaceTraffic(0, 3);
		string output = play.Do("wait 0.1");
		Assert.Contains("sound: Crash", output);
		Assert.True(Play.Paused);
		int score = int.Parse(Find("Player1(Clone)/Score").GetComponent<TextMesh>().text);
		Assert.True(score > 0);
		Assert.Equal(score, PlayerPrefs.GetInt("YourScore1"));
		Assert.Equal(score, PlayerPrefs.GetInt("HighScore1"));
		Assert.Null(Find("accelator(Clone)"));
		Assert.Null(Find("Brake(Clone)"));
		Assert.Equal("GameOver(Clone)", Play.Screen);
		float z = Play.Car.transform.position.z;
		play.Do("wait 1");
		// The car must stay at the same z for a second while the game is frozen.
		Assert.Equal(z, Play.Car.transform.position.z);
	}

	[Fact]
	public void Job12_GameOverShowsScoresAndItsButtonsWork()
	{
		using var play = Play.Menu();
		// Presetting a high score of 500 checks that this run's lower score leaves Best Score at
		// 500.
		PlayerPrefs.SetInt("HighScore1", 500);
		play.Do("click Mode1", "hold UpArrow 5");
		Play.PlaceTraffic(0, 3);
		string output = play.Do("wait 0.1");
		int score = PlayerPrefs.GetInt("YourScore1");
		Assert.Equal("Your Score:" + score, Text("GameOver(Clone)/YourScore"));
		Assert.Equal("Best Score:500", Text("GameOver(Clone)/BestScore"));
		// The three native lines must be consecutive: code 0, then code 4 with mode 1 and the
		// score, then code 2.
		Assert.Contains(Native + $"0, null, null)\n{Native}4, 1, {score})\n{Native}2, null, null)", output);
		Assert.Contains(Native + $"5, null, {score})", play.Do("click Share"));
		// Playagain must give a new unpaused run with one player car back at z 0 and its pedals
		// restored.
		play.Do("click Playagain");
		Assert.Equal("HUDmanager(Clone)", Play.Screen);
		Assert.False(Play.Paused);
		Assert.Single(All("Player1(Clone)"));
		Assert.Equal(0f, Play.Car.transform.position.z, 0);
		Assert.NotNull(Find("accelator(Clone)"));

		play.Do("hold UpArrow 5");
		Play.PlaceTraffic(0, 3);
		// Escape on the game-over screen acts as Playagain; Mainmenu and Exit are checked in later
		// runs.
		play.Do("wait 0.1", "key Escape", "wait 0.1");
		Assert.Equal("HUDmanager(Clone)", Play.Screen);
		Assert.Equal(0f, Play.Car.transform.position.z, 0);
		play.Do("hold UpArrow 5");
		Play.PlaceTraffic(0, 3);
		play.Do("wait 0.1", "click Mainmenu");
		Assert.Equal("MenuScreen(Clone)", Play.Screen);
		Assert.Null(Play.Car);
		play.Do("click Mode1", "hold UpArrow 5");
		Play.PlaceTraffic(0, 3);
		play.Do("wait 0.1", "click Exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Job13_PauseFreezesTheRunAndContinueResumesIt()
	{
		using var play = Play.Menu();
		play.Do("click Mode1", "hold UpArrow 2");
		var rival = Find("Chace_CAr(Clone)").transform;
		var camera = Camera.main.transform;
		var wheel = Find("Player1(Clone)/WheelFL").transform;
		string output = play.Do("click pause");
		Assert.Equal("Pause(Clone)", Play.Screen);
		Assert.Contains(Native + "0, null, null)\n" + Native + "2, null, null)", output);
		// Pausing must disable the pedal colliders so touches cannot reach them.
		Assert.False(Find("accelator(Clone)").GetComponent<BoxCollider>().enabled);
		Assert.False(Find("Brake(Clone)").GetComponent<BoxCollider>().enabled);
		var before = new[] { Play.Car.transform.position, rival.position, camera.position, wheel.localEulerAngles };
		play.Do("hold UpArrow 1");
		// Compares each vector exactly: holding UpArrow for a second while paused must move
		// nothing.
		Assert.Equal(before, new[] { Play.Car.transform.position, rival.position, camera.position, wheel.localEulerAngles });
		Assert.Equal(Vector3.zero, Play.Car.GetComponent<Rigidbody>().velocity);
		play.Do("click Continue");
		Assert.Equal("HUDmanager(Clone)", Play.Screen);
		Assert.True(Find("accelator(Clone)").GetComponent<BoxCollider>().enabled);
		play.Do("wait 0.5");
		// After Continue the car must advance within half a second.
		Assert.True(Play.Car.transform.position.z > before[0].z);
	}

	[Fact]
	public void Job14_CarSelectionSpinsPaintsAndSetsSound()
	{
		using var play = Play.Menu();
		play.Do("click Option");
		Assert.Equal("CarSelection(Clone)", Play.Screen);
		Assert.Equal("Yellow", Paint("CarStand(Clone)/Model/ShowCar/Body"));
		Assert.Null(Find("Directional light"));
		var dust = Engine.sceneObjects.First(o => o.name == "Dust Storm").GetComponent<ParticleEmitter>();
		Assert.False(dust.enabled);
		var stand = Find("CarStand(Clone)").transform;
		float angle = stand.eulerAngles.z;
		play.Do("wait 1");
		// The stand turns 30 degrees a second about z, wrapped at 360.
		Assert.Equal((angle + 30) % 360, stand.eulerAngles.z, 1);
		angle = stand.eulerAngles.z;
		play.Do("drag 100");
		// Dragging 100 turns it back 100 degrees; the +1 matches one frame of the 30
		// degree-a-second spin at the 1/30 s step, and +360 keeps the value non-negative before
		// the %.
		Assert.Equal((angle + 1 - 100 + 360) % 360, stand.eulerAngles.z, 1);
		play.Do("click Blue");
		Assert.Equal(3, PlayerPrefs.GetInt("CarClr"));
		Assert.Equal("Blue", Paint("CarStand(Clone)/Model/ShowCar/Body"));
		// SoundOff must pause the music, store 0 and swap the SoundOff button for SoundOn.
		Assert.Contains("sound paused", play.Do("click SoundOff"));
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.NotNull(Find("CarSelection(Clone)/SoundOn"));
		Assert.Null(Find("CarSelection(Clone)/SoundOff"));
		Assert.Contains("sound: GameMusic", play.Do("click SoundOn"));
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		play.Do("click Back");
		Assert.Equal("MenuScreen(Clone)", Play.Screen);
		Assert.Null(Find("CarStand(Clone)"));
		Assert.NotNull(Find("Directional light"));
		Assert.True(dust.enabled);
		// Back must restore the light and dust and repaint the menu car in the chosen Blue.
		Assert.Equal("Blue", Paint("MenuBackground(Clone)/MenuCar/Body"));
		play.Do("click Option", "key Escape");
		Assert.Equal("MenuScreen(Clone)", Play.Screen);
	}

	[Fact]
	public void Job15_MenuAsksForTheLeaderboardAndMoreGamesAndEscapeQuits()
	{
		using var play = Play.Menu();
		// LeaderBoard sends code 6 and MoreGames code 7; only Escape on the menu quits.
		Assert.Contains(Native + "6, null, null)", play.Do("click LeaderBoard"));
		Assert.Contains(Native + "7, null, null)", play.Do("click MoreGames"));
		Assert.False(Engine.quit);
		play.Do("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Job16_WithSoundOffNothingIsHeard()
	{
		using var play = Play.Menu();
		PlayerPrefs.SetInt("Sound", 0);
		// Only output after this point is checked, so sounds played before Sound is set to 0 don't
		// count.
		int mark = play.Output.Length;
		play.Do("click Mode1", "touch Horn 0.5", "touch Brake 0.5", "hold UpArrow 10", "tilt 0.5", "wait 1", "tilt 0");
		Play.PlaceTraffic(1.8f, 0);
		play.Do("wait 0.1");
		Play.PlaceTraffic(0, 3);
		string output = play.Do("wait 0.1", "click Mainmenu", "click Option", "click Back");
		Assert.Equal("MenuScreen(Clone)", Play.Screen);
		Assert.NotNull(Find("Spark(Clone)"));
		Assert.DoesNotContain("sound:", play.Output.Substring(mark));
		// With Sound 0 every event stays silent, yet stopping the music still prints a line.
		Assert.Contains("sound stopped", play.Output.Substring(mark));
	}

	[Fact]
	public void Job17_NativeBridgeSendsRequestsAndHandsBackTheAnswer()
	{
		using var play = Play.Menu();
		string answer = null;
		UnityInteractor.Send(eInteractionType.eSUBMIT_SCORE, "2", "75", s => answer = s);
		// eSUBMIT_SCORE is sent as code 4, followed by the two strings as given.
		Assert.EndsWith(Native + "4, 2, 75)\n", play.Output);
		UnityInteractor.Send(eInteractionType.eSHOW_BANNER_BOTTOM_AD);
		// A second request without a callback comes first, then the answer sent to
		// CallBackReceiver must still reach the first callback.
		Find("UnityInteractor").SendMessage("CallBackReceiver", "ok");
		Assert.Equal("ok", answer);
	}

	[Fact]
	public void Job18_UiHandlerSwitchesScreensByName()
	{
		using var play = new Play();
		Engine.AddScene("UI", () =>
		{
			var mainMenu = Engine.Prefab("MainMenu");
			mainMenu.AddComponent<MainMenu>();
			var option = Engine.Prefab("Option");
			option.AddComponent<Option>();
			var screens = new[] { mainMenu, Engine.Prefab("SecondScreen"), option, Engine.Prefab("GameplayHandler"), Engine.Prefab("MenuScreen") };
			new GameObject("UIHandler").AddComponent<UIHandler>()._lsUIList = screens.ToList();
			new GameObject("UITest").AddComponent<UITest>();
		});
		Engine.LoadScene("UI");
		Engine.Frame();
		// After one frame the handler shows only MainMenu, the first of its five screens.
		Assert.Single(Engine.sceneObjects, o => o.name.EndsWith("(Clone)"));
		Assert.NotNull(Find("MainMenu(Clone)"));
		play.Do("key Space");
		Assert.NotNull(Find("SecondScreen(Clone)"));
		Assert.Null(Find("MainMenu(Clone)"));
		play.Do("key Escape");
		Assert.NotNull(Find("MainMenu(Clone)"));
		var log = new StringWriter();
		// Debug.Log writes to standard error here, so redirecting it captures the button log.
		System.Console.SetError(log);
		Find("MainMenu(Clone)").GetComponent<MainMenu>().OnBtnClicked("Play");
		Assert.Contains("BtnClickedPlay", log.ToString());
		foreach (var (button, shown) in new[] { ("Sound", "GameplayHandler"), ("Accelrometer", "GameplayHandler"), ("Home", "MenuScreen") })
		{
			UIHandler.ShowScreen("Option");
			// ShowScreen takes effect over a frame, so each button is pressed only once the Option
			// screen exists.
			Engine.Frame();
			Find("Option(Clone)").GetComponent<Option>().OnButtonClick(new GameObject(button));
			Engine.Frame();
			Assert.NotNull(Find(shown + "(Clone)"));
			Assert.Null(Find("Option(Clone)"));
		}
	}

	[Fact]
	public void Job19_UiParentIsScaledAndMovedByTheScreenRatio()
	{
		using var play = new Play();
		Screen.width = 1280;
		Screen.height = 720;
		Engine.AddScene("UI", () =>
		{
			var onlyX = new GameObject("OnlyX").AddComponent<AdjustSizeandPositionUI>();
			onlyX._bAdjustSizeAccordingToScreenOnlyInX = onlyX._bAdjustPositionAccordingToScreen = true;
			onlyX.transform.position = new Vector3(3, 1, 0);
			new GameObject("Both").AddComponent<AdjustSizeandPositionUI>()._bAdjustSizeAccordingToScreen = true;
		});
		Engine.LoadScene("UI");
		Engine.Frame();
		// (1280 / 720) / 1.3334 is about 1.3333; OnlyX scales and moves x by it, Both scales x and
		// y.
		float factor = (1280f / 720f) / 1.3334f;
		Assert.Equal(new Vector3(factor, 1, 1), Find("OnlyX").transform.localScale);
		Assert.Equal(new Vector3(3 * factor, 1, 0), Find("OnlyX").transform.position);
		Assert.Equal(new Vector3(factor, factor, 1), Find("Both").transform.localScale);
	}

	[Fact]
	public void Job20_CubeMovesOneUnitASecondAlongItsFacing()
	{
		using var play = new Play();
		Engine.AddScene("Cube", () =>
		{
			var cube = new GameObject("Cube");
			cube.AddComponent<Rigidbody>();
			cube.AddComponent<CubeMove>();
			cube.transform.rotation = Quaternion.Euler(0, 90, 0);
		});
		Engine.LoadScene("Cube");
		// Thirty-one frames at 1/30 s would give 1.033, so one unit to three decimals means thirty
		// frames of motion; the 90 degree turn makes forward +x.
		play.Game.Frames(31);
		Assert.Equal(1f, Find("Cube").transform.position.x, 3);
		Assert.Equal(0f, Find("Cube").transform.position.z, 3);
	}

	[Fact]
	public void Job21_ScoringAddsOnePointEvery31Calls()
	{
		using var play = new Play();
		var scoring = new GameObject("Scoring").AddComponent<Scoring>();
		for (int i = 0; i < 30; i++)
			scoring.ScoreAddition();
		// Thirty calls leave the score at 0, the 31st adds a point, and 31 more add the next.
		Assert.Equal(0, scoring.Score);
		scoring.ScoreAddition();
		Assert.Equal(1, scoring.Score);
		for (int i = 0; i < 31; i++)
			scoring.ScoreAddition();
		Assert.Equal(2, scoring.Score);
	}
}
