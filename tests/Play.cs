using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the game from the example's scenes, its printed lines captured.</summary>
public sealed class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter stdout = Console.Out, stderr = Console.Error;
	public readonly Game Game;
	public string Output => output.ToString();

	public Play(int seed = 1)
	{
		Console.SetOut(output);
		Console.SetError(TextWriter.Null);
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(seed);
		Game = new Game();
	}

	/// <summary>Past the splash, on the menu.</summary>
	public static Play Menu(int seed = 1)
	{
		var play = new Play(seed);
		play.Do("wait 10");
		return play;
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Do(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach (var command in commands)
			Game.Do(command);
		return output.ToString().Substring(start);
	}

	public static GameObject Car => Game.Car;
	public static Carmove Move => Game.Car.GetComponent<Carmove>();
	public static string Screen => Game.Screen?.name;
	public static bool Paused => Camera.main.GetComponent<CamarFollowing>().mbPause;

	/// <summary>Spawns a traffic car of the run and puts it at a place relative to the player's car.</summary>
	public static GameObject PlaceTraffic(float x, float dz)
	{
		var manager = GameObject.Find("ObstacleManager(Clone)").GetComponent<ObstacleManager>();
		manager.fPreDist = -1000;
		Engine.Frame();
		manager.fPreDist = Car.transform.position.z;
		var traffic = manager.Vehiclelist[manager.Vehiclelist.Count - 1];
		Vector3 p = traffic.transform.position;
		traffic.transform.position = new Vector3(Car.transform.position.x + x, p.y, Car.transform.position.z + dz);
		return traffic;
	}

	public void Dispose()
	{
		Console.SetOut(stdout);
		Console.SetError(stderr);
	}
}
