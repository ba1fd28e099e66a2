// Stand-in for the Unity engine's platform classes: Input, Screen, Time, Application, Debug and PlayerPrefs.
// The host sets the input and the screen size; PlayerPrefs are kept in a file in the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum KeyCode { Space, Escape, UpArrow, DownArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The host sets the input for the next frame; what is pressed is cleared after it.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		public static bool mouseDown, mouseUp;
		public static float mouseMoveX;
		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static Vector3 acceleration { get; set; }
		public static bool multiTouchEnabled { get; set; }

		public static bool GetKey(KeyCode key) => held.Contains(key) || pressed.Contains(key);
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseMoveX : 0f;

		internal static void Clear(bool all = false)
		{
			pressed.Clear();
			mouseDown = mouseUp = false;
			mouseMoveX = 0;
			touches = new Touch[0];
			if (all)
			{
				held.Clear();
				acceleration = Vector3.zero;
			}
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 1f / 30;
		/// <summary>
		/// Fixed at 1 with no setter, unlike Unity, where scripts can set timeScale.
		/// </summary>
		public static float timeScale => 1f;
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Quit only sets a flag here for the host to read, while Unity's Quit ends the player.
		/// </summary>
		public static void Quit() => Engine.quit = true;
		public static void LoadLevel(string name) => SceneManager.LoadScene(name);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values()
		{
			if (values is null)
			{
				values = new Dictionary<string, int>();
				if (System.IO.File.Exists(File))
					foreach (var line in System.IO.File.ReadAllLines(File))
						if (line.Split('=') is var kv && kv.Length == 2 && int.TryParse(kv[1], out int v))
							values[kv[0]] = v;
			}
			return values;
		}

		static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in values)
				lines.Add(kv.Key + "=" + kv.Value);
			System.IO.File.WriteAllLines(File, lines);
		}

		public static int GetInt(string key) => Values().TryGetValue(key, out int v) ? v : 0;

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values().Clear();
			Save();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
	}
}
