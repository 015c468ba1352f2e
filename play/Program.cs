// Starts the game on the engine stand-in: boots level 0, then takes one command a line from standard
// input and prints one line after each (see the README).
using System;
using System.Globalization;
using UnityEngine;

Levels.Boot();
Console.WriteLine(Levels.Describe());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	switch (words.Length > 0 ? words[0] : "")
	{
		case "up": Levels.Stick("xbox up", -1); break;
		case "down": Levels.Stick("xbox up", 1); break;
		case "left": Levels.Stick("xbox left", -1); break;
		case "right": Levels.Stick("xbox left", 1); break;
		case "select": Levels.Press("Thrust"); break;
		case "oculus": Levels.Press("Oculus"); break;
		case "pause": Levels.Press("Pause"); break;
		case "wait" when words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
			Levels.Run(seconds);
			break;
		case "ring": Levels.EnterRing(); break;
		case "quit": return;
		default:
			Console.WriteLine("commands: up, down, left, right, select, oculus, pause, wait SECONDS, ring, quit");
			continue;
	}
	Console.WriteLine(Levels.Describe());
}
