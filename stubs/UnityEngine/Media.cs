// Stand-in for the Unity engine: sound, lights, animation and what is drawn; the console stands in for
// the speakers, with one line for each sound played or paused.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip {
		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}

		public string name { get; }
		public float length { get; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play() {
			Console.WriteLine("Sound: play " + clip.name);
		}

		public void Pause() {
			Console.WriteLine("Sound: pause " + clip.name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) {
			Console.WriteLine("Sound: " + clip.name);
		}
	}

	public class Light : Behaviour {
		public Color color;
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value) {
			floats[name] = value;
		}

		public float GetFloat(string name) {
			return floats.TryGetValue(name, out float value) ? value : 0;
		}
	}

	public class SpriteRenderer : Behaviour {
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}
