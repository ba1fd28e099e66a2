/*
 * Builds the game's two scenes for the engine. Register binds "Loading" and "GamePlay" to builders
 * that Engine.LoadScene runs with its building flag set, so scripts added along the way wake only
 * once the whole scene exists. Objects made with new GameObject belong to the scene at once. Those
 * made with Engine.Prefab stay outside it, get no Awake, and are stored in script fields as the
 * originals to copy. The helpers at the end nest children at given local positions, give them
 * renderers of a set size and make named assets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the game: the scenes and prefabs the Unity editor holds, each object named as the
/// scripts look it up and each field set as the inspector would. The art is blank named placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>Where the HUD camera looks: the pedals sit here, apart from the road.</summary>
	public static readonly Vector3 HudCamera = new Vector3(1000, 0, -10);

	public static void Register()
	{
		Engine.AddScene("Loading", Loading);
		Engine.AddScene("GamePlay", GamePlay);
	}

	static void Loading()
	{
		// The splash carries the SpriteRenderer whose alpha Game.Status prints while an object
		// named Splash is found.
		var splash = new GameObject("Splash");
		splash.AddComponent<SpriteRenderer>();
		splash.AddComponent<LoadingScreen>();
		new GameObject("UnityInteractor").AddComponent<UnityInteractor>()._fTimeGapForEachAd = 30;
	}

	static void GamePlay()
	{
		Texture2D red = Asset<Texture2D>("Red"), green = Asset<Texture2D>("Green"), blue = Asset<Texture2D>("Blue"), yellow = Asset<Texture2D>("Yellow");
		// One Material object is handed to the player, menu-car and car-stand bodies alike, so
		// each of those Body renderers starts with this same instance.
		var ferrari = new Material { name = "Ferrari", mainTexture = yellow };
		Texture[] traffic = { Asset<Texture2D>("TrafficWhite"), Asset<Texture2D>("TrafficGrey"), Asset<Texture2D>("TrafficBlue") };

		var mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<AudioSource>();
		mainCamera.AddComponent<CamarFollowing>();
		// Game.Touch finds this camera by this exact name and projects the pedals' positions
		// through it.
		var hudCamera = new GameObject("HUD camara");
		hudCamera.AddComponent<Camera>();
		hudCamera.transform.position = HudCamera;
		new GameObject("Directional light");
		new GameObject("Dust Storm").AddComponent<ParticleEmitter>();

		// GameManager is built straight into the scene. Everything handed to its fields,
		// GameplayHandler included, is a prefab that stays out of the scene and gets no Awake
		// until it is copied.
		var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
		gameManager._goSoundHandler = SoundHandlerPrefab();
		var gameplay = Engine.Prefab("GameplayHandler").AddComponent<GameplayHandler>();
		gameplay._goCar = PlayerPrefab(ferrari);
		gameplay._goPathGenarator = PathPrefab();
		gameplay._goObstacleManager = TrafficPrefab(traffic);
		gameplay._goRevalCar = RivalPrefab();
		gameplay.mtFerrai = ferrari;
		gameplay.Colors = new[] { red, green, blue, yellow };
		gameManager._goGameplayHandler = gameplay.gameObject;

		// Each screen is a Canvas prefab with one empty child per button. Once a copy sits in the
		// scene as a root, it becomes Game.Screen. Game.Click searches only that screen for these
		// names, so "Option" or "Playagain" on two screens do not clash.
		var menu = ScreenPrefab<MenuScreen>("MenuScreen", "Mode1", "Mode2", "Option", "LeaderBoard", "MoreGames");
		menu.GetComponent<MenuScreen>()._goMenuBg = MenuBackgroundPrefab(ferrari, traffic, new[] { red, blue, green, yellow });

		var carSelection = ScreenPrefab<CarSelection>("CarSelection", "Red", "Green", "Blue", "Yellow", "Back", "SoundOn", "SoundOff");
		var selection = carSelection.GetComponent<CarSelection>();
		selection._goStage = CarStandPrefab(ferrari);
		selection.Colors = new[] { red, blue, green, yellow };
		selection._goSoundOn = carSelection.transform.Find("SoundOn").gameObject;
		selection._goSoundOff = carSelection.transform.Find("SoundOff").gameObject;

		var hud = ScreenPrefab<HUDmanager>("HUDmanager", "pause", "horn");
		hud.GetComponent<HUDmanager>()._goSpeed = Label(hud, "Speed").gameObject;
		hud.GetComponent<HUDmanager>()._goDistance = Label(hud, "Distance").gameObject;

		var pause = ScreenPrefab<Pause>("Pause", "Playagain", "Home", "Option", "Continue");

		var gameOver = ScreenPrefab<GameOver>("GameOver", "Playagain", "Mainmenu", "Exit", "Share");
		gameOver.GetComponent<GameOver>().HighScore = Label(gameOver, "YourScore");
		gameOver.GetComponent<GameOver>()._HighScore = Label(gameOver, "BestScore");

		new GameObject("UIHandler").AddComponent<UIHandler>()._lsUIList = new List<GameObject> { menu, carSelection, hud, pause, gameOver };
	}

	static GameObject SoundHandlerPrefab()
	{
		var sound = Engine.Prefab("SoundHandler").AddComponent<SoundHandler>();
		sound._AudMenuBGsound = Asset<AudioClip>("MenuMusic");
		sound._AudGameBGM = Asset<AudioClip>("GameMusic");
		sound._AudHorn = Asset<AudioClip>("Horn");
		sound._AudNearMiss = Asset<AudioClip>("NearMiss");
		sound._AudBrake = Asset<AudioClip>("Brake");
		sound._AudCrash = Asset<AudioClip>("Crash");
		sound._AudButton = Asset<AudioClip>("Button");
		sound._AudSkid = Asset<AudioClip>("Skid");
		return sound.gameObject;
	}

	static GameObject PlayerPrefab(Material ferrari)
	{
		// The car starts at (0, −1.5, 0), and a copy made without a place keeps that position,
		// since CopyTree copies the local position of the root.
		var car = Engine.Prefab("Player1");
		car.tag = "Player";
		car.transform.position = new Vector3(0, -1.5f, 0);
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>().size = new Vector3(1.4f, 1, 3.6f);
		var move = car.AddComponent<Carmove>();
		// The pedals are prefabs of their own, not children of the car; Game.Touch looks for their
		// "(Clone)" copies.
		move._goAccelarator = Pedal("accelator", 6);
		move._goBrake = Pedal("Brake", -6);
		move._goHorn = Pedal("Horn", 0);
		// The lights sit at z ±1.8, half the car's 3.6 length: the brake lights at the back (−1.8)
		// and the headlights at the front (+1.8), since z points forward.
		move.goBrakelight1 = Child(car, "BrakeLight1", new Vector3(-0.5f, 0, -1.8f));
		move.goBrakelight2 = Child(car, "BrakeLight2", new Vector3(0.5f, 0, -1.8f));
		move._goheadlight1 = Child(car, "HeadLight1", new Vector3(-0.5f, 0, 1.8f));
		move._goheadlight2 = Child(car, "HeadLight2", new Vector3(0.5f, 0, 1.8f));
		move._goSmockTrail1 = Child(car, "SmokeTrail1", new Vector3(-0.5f, -0.5f, -1.8f));
		move._goSmockTrail2 = Child(car, "SmokeTrail2", new Vector3(0.5f, -0.5f, -1.8f));
		// The wheels sit 0.7 to each side, half the 1.4 width, and 1.2 ahead of or behind the
		// centre; the out argument fills each matching Transform field.
		move.wheelFL = Wheel(car, "WheelFL", -0.7f, 1.2f, out move.wheelFLTrans);
		move.wheelFR = Wheel(car, "WheelFR", 0.7f, 1.2f, out move.wheelFRTrans);
		move.wheelRL = Wheel(car, "WheelRL", -0.7f, -1.2f, out move.wheelRLTrans);
		move.wheelRR = Wheel(car, "WheelRR", 0.7f, -1.2f, out move.wheelRRTrans);
		Look(Child(car, "Body"), new Vector3(1.4f, 1, 3.6f), ferrari);
		var nearpass = Child(car, "Nearpass");
		var trigger = nearpass.AddComponent<BoxCollider>();
		// The trigger is 2 wider than the car's 1.4, so it reaches 1 unit out on each side, and it
		// is as long as the car.
		trigger.size = new Vector3(3.4f, 1, 3.6f);
		trigger.isTrigger = true;
		nearpass.AddComponent<NearPass>()._goSpark = Engine.Prefab("Spark");
		move._ScoreText = Child(car, "Score", new Vector3(0, 1.5f, 0)).AddComponent<TextMesh>();
		var popup = Engine.Prefab("NearMiss");
		popup.AddComponent<TextMesh>();
		popup.AddComponent<NearMiss>();
		move._goNearMiss = popup;
		move.Texture1 = Asset<Texture2D>("HornUp");
		move.Texture2 = Asset<Texture2D>("HornDown");
		return car;
	}

	static GameObject Pedal(string name, float x)
	{
		var pedal = Engine.Prefab(name);
		// Each pedal sits 10 in front of the HUD camera and 3 below it: the accelator at (1006,
		// −3, 0), the brake at (994, −3, 0) and the horn at (1000, −3, 0).
		pedal.transform.position = HudCamera + new Vector3(x, -3, 10);
		pedal.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		pedal.AddComponent<Renderer>();
		return pedal;
	}

	static WheelCollider Wheel(GameObject car, string name, float x, float z, out Transform wheelTransform)
	{
		var wheel = Child(car, name, new Vector3(x, -0.3f, z));
		wheel.AddComponent<TyreRotation>();
		wheelTransform = wheel.transform;
		return wheel.AddComponent<WheelCollider>();
	}

	static GameObject PathPrefab()
	{
		var path = Engine.Prefab("PathGenarator");
		var creation = path.AddComponent<Pathcreation>();
		creation._goGround1 = RoadPrefab("Road1", "Terrain1");
		creation._goGround2 = RoadPrefab("Road2", "Terrain2");
		return path;
	}

	/// <summary>One road length is 198.4, the gap between the two pieces' start positions.</summary>
	static GameObject RoadPrefab(string name, string terrain)
	{
		var road = Engine.Prefab(name);
		Look(road, new Vector3(12, 0.2f, 198.4f));
		Child(road, "Divider");
		Child(road, terrain).AddComponent<Terrain>();
		return road;
	}

	static GameObject TrafficPrefab(Texture[] textures)
	{
		var manager = Engine.Prefab("ObstacleManager").AddComponent<ObstacleManager>();
		manager.Obstacles = new[]
		{
			TrafficCar("Sedan", new Vector3(1.4f, 1.2f, 3.6f), textures),
			TrafficCar("Van", new Vector3(1.6f, 1.6f, 4.4f), textures),
			TrafficCar("Truck", new Vector3(1.8f, 1.6f, 6f), textures),
		};
		return manager.gameObject;
	}

	static GameObject TrafficCar(string name, Vector3 size, Texture[] textures)
	{
		var car = Engine.Prefab(name);
		car.tag = "Obstacles";
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>().size = size;
		Look(car, size);
		var ai = car.AddComponent<AiCar>();
		// The indicators sit at the rear corners, half the size out on x and back on z: a Sedan's
		// left indicator is at (−0.7, 0, −1.8) and a Truck's at (−0.9, 0, −3).
		ai._goLefindicator = Look(Child(car, "IndicatorLeft", new Vector3(-size.x / 2, 0, -size.z / 2)), new Vector3(0.1f, 0.1f, 0.1f)).gameObject;
		ai._goRightindicator = Look(Child(car, "IndicatorRight", new Vector3(size.x / 2, 0, -size.z / 2)), new Vector3(0.1f, 0.1f, 0.1f)).gameObject;
		ai._goBody = Look(Child(car, "Body"), size).gameObject;
		ai._texArray = textures;
		return car;
	}

	static GameObject RivalPrefab()
	{
		var rival = Engine.Prefab("Chace_CAr");
		// The rival starts 20 behind the player's start, at the same height.
		rival.transform.position = new Vector3(0, -1.5f, -20);
		rival.AddComponent<Rigidbody>();
		rival.AddComponent<BoxCollider>().size = new Vector3(1.4f, 1, 3.6f);
		Look(rival, new Vector3(1.4f, 1, 3.6f));
		rival.AddComponent<RevalCar2>();
		return rival;
	}

	static GameObject MenuBackgroundPrefab(Material ferrari, Texture[] traffic, Texture2D[] colors)
	{
		var background = Engine.Prefab("MenuBackground");
		var manager = background.AddComponent<MenuCarmanager>();
		manager._ferrari = ferrari;
		manager.Colors = colors;
		var menuTraffic = Engine.Prefab("MenuTraffic");
		menuTraffic.AddComponent<Rigidbody>();
		Look(menuTraffic, new Vector3(1.4f, 1.2f, 3.6f));
		var ai = menuTraffic.AddComponent<MainmenuAI>();
		// The menu traffic's own object is its body, unlike the gameplay traffic cars, whose Body
		// is a child.
		ai._goBody = menuTraffic;
		ai._texArray = traffic;
		manager.Obstacles = new[] { menuTraffic };
		Look(Child(Child(background, "MenuCar", new Vector3(0, -1.5f, 0)), "Body"), new Vector3(1.4f, 1, 3.6f), ferrari);
		return background;
	}

	static GameObject CarStandPrefab(Material ferrari)
	{
		var stand = Engine.Prefab("CarStand");
		Look(Child(Child(Child(stand, "Model"), "ShowCar"), "Body"), new Vector3(1.4f, 1, 3.6f), ferrari);
		return stand;
	}

	static GameObject ScreenPrefab<T>(string name, params string[] buttons) where T : MonoBehaviour, new()
	{
		var screen = Engine.Prefab(name);
		screen.AddComponent<Canvas>();
		screen.AddComponent<T>();
		foreach (var button in buttons)
			Child(screen, button);
		return screen;
	}

	static Text Label(GameObject screen, string name) => Child(screen, name).AddComponent<Text>();

	static Renderer Look(GameObject go, Vector3 size, Material material = null)
	{
		var renderer = go.AddComponent<Renderer>();
		renderer.size = size;
		if (material != null)
			renderer.sharedMaterials = new[] { material };
		return renderer;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition = default)
	{
		var child = new GameObject(name);
		// The parent setter keeps the world position, so the local position is set only after
		// parenting. Set before it, a local (0, 0, 1.8) under the car at (0, −1.5, 0) would end up
		// as local (0, 1.5, 1.8).
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	/// <summary>
	/// Each call makes a new object, so two calls with one name give two different assets.
	/// </summary>
	static T Asset<T>(string name) where T : Object, new() => new T { name = name };
}
