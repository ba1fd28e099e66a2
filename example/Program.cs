using System;
using UnityEngine;

// Reads one command a line from standard input until Application.Quit or the end of input.
var game = new Game();
Console.WriteLine(Game.Status());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
	game.Do(line);
