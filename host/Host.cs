// The start: plays Unity's part. Builds the scenes, loads 0-Splash, runs frames and turns typed
// lines into input, one command a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main ()
	{
		// Start must come first: it registers the scenes and builds the splash. The loop then runs
		// until quit is set or input ends.
		Start ();
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) Do (line);
	}

	public static void Start ()
	{
		// Makes float.Parse and all number printing use a dot on any machine, so "tilt 0.5" parses
		// the same everywhere.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register ();
		Application.LoadLevel ("0-Splash");
		// LoadLevel only records the name, and Engine.Load builds that scene at once, so Register
		// must have filled the table before this.
		Engine.Load ();
	}

	public static GameObject Find (string name) { return GameObject.all.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }

	public static void Do (string line)
	{
		// Splitting into at most two parts keeps names with spaces whole, so "tap Button Play"
		// gives the command tap and the name Button Play.
		var words = line.Trim ().Split (' ', 2);
		string arg = words.Length > 1 ? words [1] : "";
		switch (words [0]) {
		case "tap":
			var target = Find (arg);
			if (target == null) { Console.WriteLine ("no active object named " + arg); return; }
			// A tap is a press, a release, then one frame, so any level the tap requests is loaded
			// before the next command is read.
			Engine.Send (target, "OnPress", true);
			Engine.Send (target, "OnPress", false);
			Engine.Frame ();
			break;
		case "key":
			if (arg != "escape") goto default;
			Input.keysUp.Add (KeyCode.Escape);
			Engine.Frame ();
			break;
		case "tilt":
			Input.acceleration.x = float.Parse (arg);
			break;
		case "wait":
			// The frame count comes from the fixed step, so wait 2.5 runs round(2.5 / 0.02) = 125
			// frames and wait 0.26 runs 13.
			for (int i = (int)Math.Round (float.Parse (arg) / Time.fixedDeltaTime); i > 0; i--) Engine.Frame ();
			break;
		case "show":
			Console.WriteLine ("scene: " + Application.loadedLevelName);
			foreach (var g in GameObject.all.Where (g => g.activeInHierarchy)) {
				var label = g.GetComponent<UILabel> ();
				var sprite = g.GetComponent<UISprite> ();
				if (label != null) Console.WriteLine (g.name + ": " + label.text);
				if (sprite != null) Console.WriteLine (g.name + ": " + sprite.spriteName + ", " + sprite.color.a.ToString ("0.00"));
				if (g.rigidbody != null) Console.WriteLine (g.name + ": " + g.transform.position);
			}
			break;
		default:
			Console.WriteLine ("commands: tap NAME, key escape, tilt X, wait S, show");
			break;
		}
	}
}
