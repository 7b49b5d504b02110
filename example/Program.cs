/*
 * Splits each line on spaces and switches on its first word; a missing word, a bad number or a
 * name that GameObject.Find does not resolve throws, and the catch prints the line so the loop
 * reads on.
 */
using System;
using System.Globalization;
using UnityEngine;

// The start: builds the game and runs frames from typed commands, one a line, until the input
// ends or the game quits.
Scenes.Boot();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	try {
	switch (words[0]) {
		case "tap": Scenes.Tap(words[1]); break;
		case "key": Input.keyDown = KeyCode.Escape; Engine.Frame(); break;
		// Run takes Math.Round(seconds / 0.02) frames, so wait 1.5 runs 75; the invariant culture
		// keeps the decimal point a dot.
		case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
		case "send": GameObject.Find(words[1]).BroadcastMessage(words[2], words.Length > 3 ? int.Parse(words[3]) : null); break;
		case "show":
			Console.WriteLine("level " + Application.loadedLevelName);
			foreach (GameObject o in Engine.Active()) {
				TextMesh text = o.GetComponent<TextMesh>();
				Console.WriteLine("  " + o.name + " " + o.transform.position + (text ? " \"" + ("" + text.text).Replace("\n", "\\n") + "\"" : ""));
			}
			break;
		default: Console.WriteLine("commands: tap NAME | key escape | wait SECONDS | send NAME METHOD [NUMBER] | show"); break;
	}
	} catch (Exception) {
		Console.WriteLine("no such active object, or a word missing: " + line);
	}
}
