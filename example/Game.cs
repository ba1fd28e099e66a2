/*
 * Runs the game without a screen, driven by typed commands. The constructor clears the engine,
 * registers the scenes and builds "Loading". Do splits a line into a verb and its arguments, sets
 * the matching input state (held and pressed keys, touches, tilt or mouse) and runs Engine.Frame
 * one or more times, then prints Status. Status finds the current screen, which is the root scene
 * object with a Canvas. Its report joins that screen's active Text labels, every active TextMesh,
 * the splash alpha, the car's speed and the paint texture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game on the engine stand-in and turns typed commands into taps, keys and tilt; after each
/// command it prints what the screen shows.
/// </summary>
public class Game
{
	public Game()
	{
		// Reset clears the scene table, so it has to run before Register; LoadScene can then find
		// the builders.
		Engine.Reset();
		Scenes.Register();
		Engine.LoadScene("Loading");
	}

	public static GameObject Car => GameObject.Find("Player1(Clone)");

	/// <summary>The screen shown now: the scene's root object with a Canvas.</summary>
	public static GameObject Screen => Engine.sceneObjects.FirstOrDefault(o => o.transform.parent == null && o.GetComponent<Canvas>() != null);

	public void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Converts seconds to frames at 30 frames a second, the rate Engine.Frame uses when no target
	/// frame rate is set: "1.5" gives 45 frames.
	/// </summary>
	static int FramesIn(string seconds) => (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) * 30);

	public void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string[] args = words.Skip(1).ToArray();
		try
		{
			switch (words[0])
			{
				case "wait": Frames(FramesIn(args[0])); break;
				case "click": Click(args[0]); break;
				case "key": Hold(args[0], 1); break;
				case "hold": Hold(args[0], FramesIn(args[1])); break;
				// The last argument is the time and the rest name objects: "touch accelator Brake
				// 1" holds two fingers for 30 frames.
				case "touch": Touch(args.Take(args.Length - 1).ToArray(), FramesIn(args[^1])); break;
				case "tilt": Input.acceleration = new Vector3(float.Parse(args[0], CultureInfo.InvariantCulture), 0, 0); break;
				case "drag": Drag(float.Parse(args[0], CultureInfo.InvariantCulture)); break;
				case "look": Look(); break;
				default: Console.WriteLine("unknown command: " + line); return;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			// A missing argument or a bad number ends up here, and no Status is printed.
			Console.WriteLine("cannot read: " + line);
			return;
		}
		Console.WriteLine(Status());
	}

	/// <summary>As the engine's UI does, the press comes in a frame after the screen has started, after Update.</summary>
	void Click(string name)
	{
		// This frame lets a screen made by the last command start before its buttons are searched.
		Frames(1);
		var screen = Screen;
		var button = screen == null ? null : Descendants(screen).FirstOrDefault(o => o.name == name && o.activeInHierarchy && o != screen);
		if (button == null)
		{
			Console.WriteLine($"no button {name} on the screen");
			return;
		}
		// The press reaches every script on the screen object, after Update, with the button
		// object as the argument.
		Engine.Frame(() => screen.SendMessage("OnButtonClick", button));
		Frames(1);
	}

	void Hold(string keyName, int frames)
	{
		// The parse is case-sensitive, and a number string parses even if no key has that value.
		if (!Enum.TryParse(keyName, out KeyCode key))
		{
			Console.WriteLine("unknown key: " + keyName);
			return;
		}
		Input.held.Add(key);
		// A zero time still runs one frame, and the key counts as pressed only in the first frame.
		for (int i = 0; i < Math.Max(frames, 1) && !Engine.quit; i++)
		{
			if (i == 0)
				Input.pressed.Add(key);
			Engine.Frame();
		}
		Input.held.Remove(key);
	}

	/// <summary>A finger on each named object at its point on the HUD camera: Began, then Stationary, then Ended.</summary>
	void Touch(string[] names, int frames)
	{
		var camera = GameObject.Find("HUD camara")?.GetComponent<Camera>();
		var points = new List<Vector2>();
		foreach (var name in names)
		{
			var target = GameObject.Find(name + "(Clone)");
			if (target == null)
			{
				Console.WriteLine($"no {name} on the screen");
				return;
			}
			Vector3 p = camera.WorldToScreenPoint(target.transform.position);
			points.Add(new Vector2(p.x, p.y));
		}
		// At least two frames run, so Began and Ended never share a frame: for 30 frames, frame 0
		// is Began, 1 to 28 are Stationary and 29 is Ended.
		frames = Math.Max(frames, 2);
		for (int f = 0; f < frames && !Engine.quit; f++)
		{
			var phase = f == 0 ? TouchPhase.Began : f == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary;
			Input.touches = points.Select((p, i) => new UnityEngine.Touch { fingerId = i, position = p, phase = phase }).ToArray();
			Engine.Frame();
		}
	}

	/// <summary>A mouse drag started just below mid-screen, moved over ten frames.</summary>
	void Drag(float dx)
	{
		// The pointer stays 75 pixels below the centre; "drag 200" reports 20 per move over ten
		// frames, 12 frames in all.
		Input.mousePosition = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f - 75, 0);
		Input.mouseDown = true;
		Engine.Frame();
		for (int i = 0; i < 10; i++)
		{
			Input.mouseMoveX = dx / 10;
			Engine.Frame();
		}
		Input.mouseUp = true;
		Engine.Frame();
	}

	void Look()
	{
		foreach (var o in Engine.sceneObjects.Where(o => o.activeInHierarchy))
			Console.WriteLine($"  {o.name} {o.transform.position}");
	}

	static IEnumerable<GameObject> Descendants(GameObject root)
	{
		yield return root;
		for (int i = 0; i < root.transform.childCount; i++)
			foreach (var o in Descendants(root.transform.GetChild(i).gameObject))
				yield return o;
	}

	public static string Status()
	{
		var screen = Screen;
		var texts = new List<string>();
		if (screen != null)
			foreach (var o in Descendants(screen))
				if (o.activeInHierarchy && o.GetComponent<Text>() is Text text)
					texts.Add($"{o.name} \"{text.text}\"");
		// Text labels count only under the screen, but TextMesh labels count anywhere in the
		// scene.
		foreach (var o in Engine.sceneObjects)
			if (o.activeInHierarchy && o.GetComponent<TextMesh>() is TextMesh mesh)
				texts.Add($"{o.name} \"{mesh.text}\"");
		string shown = screen == null ? "none" : screen.name.Replace("(Clone)", "");
		string status = $"screen: {shown}" + string.Concat(texts.Select(t => " | " + t));
		if (GameObject.Find("Splash") is GameObject splash)
			status += $"\nsplash: alpha {splash.GetComponent<SpriteRenderer>().color.a:0.00}";
		var car = Car;
		if (car != null)
			status += $"\ncar: speed {car.GetComponent<Carmove>()._fCarSpeed:0.0} at {car.transform.position}";
		// The first body found wins, and Find skips inactive objects.
		var body = GameObject.Find("CarStand(Clone)/Model/ShowCar/Body") ?? GameObject.Find("Player1(Clone)/Body") ?? GameObject.Find("MenuBackground(Clone)/MenuCar/Body");
		if (body != null)
			status += "\npaint: " + (body.GetComponent<Renderer>().sharedMaterials[0].mainTexture?.name ?? "none");
		return status;
	}
}
