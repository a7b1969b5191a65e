// The console player: it does the Unity player's part. It loads the game's scenes, runs their frames
// at 50 a second and turns the commands typed on standard input into the player's input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	const float Frame = 0.02f;

	static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.levels["Menu"] = Scenes.Menu;
		Engine.levels["MainScene"] = Scenes.MainScene;
		Engine.Load("Menu");
	}

	/// <summary>Runs one command; all but wait and look take one frame.</summary>
	public static void Run(string line) {
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
		case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
			for (int frame = 0; frame < Math.Round(seconds / Frame); frame++)
				Engine.Step(Frame);
			Hud();
			return;
		case "key" when Enum.TryParse(argument, true, out KeyCode key):
			Input.Press(key);
			break;
		case "button" when argument != "":
			Input.Press(argument);
			break;
		case "click" when argument != "":
			Click(argument);
			break;
		case "look":
			Look();
			return;
		default:
			Console.WriteLine("Commands: wait SECONDS, key P|O|Space, button Light1..Light4, click NAME, look");
			return;
		}
		Engine.Step(Frame);
	}

	/// <summary>A UI button calls its onClick while it is shown; a scene object is clicked through its collider.</summary>
	static void Click(string name) {
		GameObject target = GameObject.Find(name);
		if (Scenes.buttons.TryGetValue(name, out Action onClick) && target != null)
			onClick();
		else if (target != null && target.GetComponent<Collider>() != null)
			Input.Click(target);
		else
			Console.WriteLine("Nothing to click: " + name);
	}

	static void Hud() {
		Controller controller = GameObject.Find("Controller")?.GetComponent<Controller>();
		if (controller == null)
			Console.WriteLine("Menu");
		else
			Console.WriteLine("seconds " + controller.seconds.text + ", lives " + controller.lifePointText.text + ", score "
				+ controller.scoreText.text + ", retry " + (controller.RetryText.enabled ? "shown" : "hidden"));
	}

	static void Look() {
		foreach (GameObject shown in Engine.objects.Where(o => o.activeInHierarchy)) {
			string line = shown.name + " " + shown.transform.position;
			Text text = shown.GetComponent<Text>();
			if (text != null && text.enabled)
				line += " \"" + text.text + "\"";
			Light light = shown.GetComponent<Light>();
			if (light != null)
				line += light.color == Color.red ? " red" : " green";
			SpriteRenderer sprite = shown.GetComponent<SpriteRenderer>();
			if (sprite != null)
				line += sprite.enabled ? " shown" : " hidden";
			Unit unit = shown.GetComponent<Unit>();
			if (unit != null)
				line += " speed " + unit.GetSpeed().ToString("F1") + " patience " + unit.GetPatience().ToString("F1");
			Console.WriteLine(line);
		}
	}
}
