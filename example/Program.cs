// Starts the game at scene 0 and reads one command a line until Quit (Yes) or the end of input.
using System;
using UnityEngine;

Host.Start ();
string line;
while (!Engine.Quitting && (line = Console.ReadLine ()) != null)
	try {
		Host.Do (line);
	} catch (FormatException) {
		Console.WriteLine ("Not a number: " + line);
	}
