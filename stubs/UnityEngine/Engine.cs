// Stand-in for the Unity engine: the player loop, scene loading, time, input and random numbers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>The host's side of the engine: the scenes it can load and the frame it runs.</summary>
	public static class Engine {
		/// <summary>Scene builders by scene name; each builds its scene's objects in code.</summary>
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		/// <summary>The loaded scene's objects, in the order they were made.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour script, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static float time;
		internal static string pendingLevel;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Load(string name) {
			Console.WriteLine("Loading " + name);
			objects.Clear();
			invokes.Clear();
			touching.Clear();
			pendingLevel = null;
			levels[name]();
		}

		/// <summary>One frame: Start, Update, due Invokes, triggers, then the frame's input is cleared.</summary>
		public static void Step(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			StartScripts();
			GameObject hovered = Input.mouseOver;
			if (hovered != null && hovered.activeInHierarchy && hovered.GetComponent<Collider>() != null)
				hovered.Send("OnMouseOver");
			foreach (MonoBehaviour script in Scripts())
				if (script.running && script.started)
					script.Call("Update");
			foreach (var invoke in invokes.Where(i => i.due <= time).ToList()) {
				invokes.Remove(invoke);
				invoke.script.Call(invoke.method);
			}
			StartScripts();
			Triggers();
			Input.Clear();
			if (pendingLevel != null)
				Load(pendingLevel);
		}

		static MonoBehaviour[] Scripts() {
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
		}

		/// <summary>Scripts made active during a frame start before its physics, as they would in Unity.</summary>
		static void StartScripts() {
			foreach (MonoBehaviour script in Scripts())
				if (script.running && !script.started) {
					script.started = true;
					script.Call("Start");
				}
		}

		/// <summary>
		/// Both objects of a pair that begins to overlap get OnTriggerEnter, and of one that stops, OnTriggerExit.
		/// A pair whose object was deactivated ends without a message.
		/// </summary>
		static void Triggers() {
			BoxCollider[] colliders = Physics.Active().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++) {
					BoxCollider a = colliders[i], b = colliders[j];
					if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !a.Overlaps(b))
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) {
						a.gameObject.Send("OnTriggerEnter", b);
						b.gameObject.Send("OnTriggerEnter", a);
					}
				}
			foreach (var (a, b) in touching)
				if (!now.Contains((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) {
					a.gameObject.Send("OnTriggerExit", b);
					b.gameObject.Send("OnTriggerExit", a);
				}
			touching = now;
		}
	}

	public static class Application {
		/// <summary>The scene is swapped at the end of the frame.</summary>
		public static void LoadLevel(string name) {
			if (Engine.levels.ContainsKey(name))
				Engine.pendingLevel = name;
			else
				Console.WriteLine("Error: level '" + name + "' is not in the build");
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Space = 32, O = 111, P = 112 }

	/// <summary>What the player pressed holds for the one frame that follows.</summary>
	public static class Input {
		static readonly HashSet<object> pressed = new HashSet<object>();
		internal static GameObject mouseOver;

		public static void Press(KeyCode key) {
			pressed.Add(key);
		}

		public static void Press(string button) {
			pressed.Add(button);
		}

		/// <summary>The mouse is over the target with the left button going down.</summary>
		public static void Click(GameObject target) {
			mouseOver = target;
		}

		public static bool GetKeyDown(KeyCode key) {
			return pressed.Contains(key);
		}

		public static bool GetButtonDown(string buttonName) {
			return pressed.Contains(buttonName);
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseOver != null;
		}

		internal static void Clear() {
			pressed.Clear();
			mouseOver = null;
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static int seed {
			set { generator = new System.Random(value); }
		}

		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) {
			return max > min ? generator.Next(min, max) : min;
		}

		public static float Range(float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public static class Debug {
		public static void DrawLine(Vector3 start, Vector3 end, Color color) {
		}
	}
}
