// The start: a console program that plays the Unity player's part. It loads Title, then reads one
// command a line from stdin until it ends, and prints the engine's log as it happens.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main() {
		Scenes.Register();
		Engine.Logged += line => Console.WriteLine((Engine.frameCount * Time.fixedDeltaTime).ToString("0.00", CultureInfo.InvariantCulture) + " " + line);
		Engine.LoadScene("Title");
		string line;
		while ((line = Console.ReadLine()) != null) Execute(line, Console.Out);
	}

	/// <summary>
	/// One command: mouse X Y, click, rclick, key K, hold K, release K, wait N or look. An unknown
	/// command or a bad number prints one line saying so and is skipped.
	/// </summary>
	public static void Execute(string line, TextWriter output) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string argument = words.Length > 1 ? words[1] : null;
		switch (words[0]) {
			case "mouse" when words.Length == 3 && Number(words[1], out float x) && Number(words[2], out float y):
				Engine.MoveMouse(x, y);
				return;
			case "click":
			case "rclick":
				int button = words[0] == "click" ? 0 : 1;
				Engine.PressMouse(button);
				Engine.Frame();
				Engine.ReleaseMouse(button);
				return;
			case "key" when Enum.TryParse(argument, out KeyCode key):
				Engine.Press(key);
				Engine.Frame();
				Engine.Release(key);
				return;
			case "hold" when Enum.TryParse(argument, out KeyCode key):
				Engine.Press(key);
				return;
			case "release" when Enum.TryParse(argument, out KeyCode key):
				Engine.Release(key);
				return;
			case "wait" when int.TryParse(argument, out int frames) && frames >= 0:
				Engine.Run(frames);
				return;
			case "look":
				foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy)) Look(o, output);
				return;
		}
		output.WriteLine("? " + line.Trim() + ": expected mouse X Y, click, rclick, key K, hold K, release K, wait N or look");
	}

	static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

	/// <summary>An object that shows something: its path, position, scale, sprite and alpha, or text.</summary>
	static void Look(GameObject o, TextWriter output) {
		SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
		Text text = o.GetComponent<Text>();
		if ((sprite == null || !sprite.enabled) && text == null) return;
		string path = o.name;
		for (Transform t = o.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
		Vector3 p = o.transform.position, s = o.transform.localScale;
		string shown = text != null ? "text=\"" + text.text + "\""
			: "sprite=" + (sprite.sprite == null ? "(none)" : sprite.sprite.name) + " alpha=" + Format(sprite.color.a * sprite.material.color.a);
		output.WriteLine(path + " (" + Format(p.x) + ", " + Format(p.y) + ") scale=" + Format(s.x) + "x" + Format(s.y) + " " + shown);
	}

	static string Format(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
}
