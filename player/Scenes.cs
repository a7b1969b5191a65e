// Does the Unity player's loading of the game's two scenes: each is built in code as Unity would load
// it from its scene file, with the objects, the project's scripts on them and their inspector values.
// Art and sounds are blank placeholders: an AudioClip is only a name and a length.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>The UI buttons of the loaded scene by name, with the method that each one's onClick names.</summary>
	public static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

	/// <summary>Where the lanes begin and end, either side of the junction at the origin.</summary>
	const float RoadEnd = 14;

	public static void Menu() {
		buttons.Clear();
		AudioClip click = new AudioClip("click", 0.2f);
		GameObject background = Make("Background", new Vector3(0, 0, 1));
		background.AddComponent<SpriteRenderer>();
		GameObject play = Make("Play", new Vector3(0, 1, 0));
		PlayButton playButton = play.AddComponent<PlayButton>();
		playButton.clip = click;
		buttons["Play"] = playButton.PlayGame;
		GameObject creditsObject = Make("Credits", new Vector3(0, -1, 0));
		CreditsButton credits = creditsObject.AddComponent<CreditsButton>();
		buttons["Credits"] = credits.ShowCredits;
		credits.playButton = play;
		credits.creditsButton = creditsObject;
		credits.background = background;
		credits.clip = click;
		credits.creditsBox = Make("CreditsBox", new Vector3());
		credits.creditsText = Make("CreditsText", new Vector3());
		credits.creditsText.AddComponent<Text>().text = "Credits";
		credits.backButton = Make("Back", new Vector3(0, -2, 0));
		buttons["Back"] = credits.Return;
		credits.creditsBox.SetActive(false);
		credits.creditsText.SetActive(false);
		credits.backButton.SetActive(false);
	}

	/// <summary>
	/// A road along x and one along z cross at the origin; pedestrians walk beside each road and cross
	/// the other one. Cars stop at the crosswalk before the junction, pedestrians at the kerb.
	/// </summary>
	public static void MainScene() {
		buttons.Clear();
		GameObject controllerObject = Make("Controller", new Vector3());
		controllerObject.AddComponent<AudioSource>();
		BackgroundSound songs = controllerObject.AddComponent<BackgroundSound>();
		songs.clip = new[] { new AudioClip("song1", 20), new AudioClip("song2", 25), new AudioClip("song3", 30) };
		Controller controller = controllerObject.AddComponent<Controller>();
		controller.playerLifePoint = 10;
		controller.seconds = Label("Seconds", "0");
		controller.lifePointText = Label("Lives", "5");
		controller.scoreText = Label("Score", "0");
		controller.RetryText = Label("RetryText", "Retry?");
		controller.RetryText.enabled = false;
		controller.gameOverClip = new AudioClip("gameover", 2);
		controller.playButton = Make("Retry", new Vector3());
		PlayButton retry = controller.playButton.AddComponent<PlayButton>();
		retry.clip = new AudioClip("click", 0.2f);
		buttons["Retry"] = retry.PlayGame;
		controller.playButton.SetActive(false);

		BalloonSpawner balloons = Make("BalloonSpawner", new Vector3()).AddComponent<BalloonSpawner>();
		balloons.balloonSet = Make("Balloons", new Vector3());
		for (int i = 0; i < 6; i++) {
			GameObject balloon = Make("Balloon", new Vector3(), balloons.balloonSet.transform, "Balloon");
			balloon.SetActive(false);
			balloon.AddComponent<Balloon>().spawner = balloons;
		}
		NoisesManager noises = Make("NoisesManager", new Vector3()).AddComponent<NoisesManager>();
		noises.madClip = new[] { new AudioClip("mad1", 1), new AudioClip("mad2", 1) };
		noises.collisionClip = new[] { new AudioClip("crash1", 1), new AudioClip("crash2", 1) };
		noises.madClipVolume = noises.collisionClipVolume = 1;

		controller.us = new[] { Spawner("CarsX", true, 0), Spawner("CarsZ", false, 0), Spawner("PedestriansX", true, 1), Spawner("PedestriansZ", false, 1) };
		controller.lightController = new[] { TrafficLight(1, true, 0, false), TrafficLight(2, false, 0, true), TrafficLight(3, true, 1, false), TrafficLight(4, false, 1, true) };
		foreach (UnitSpawner spawner in controller.us) {
			spawner.controller = controller;
			spawner.balloonSpawner = balloons;
			spawner.noisesManager = noises;
			spawner.gameObject.SetActive(spawner == controller.us[0]);
		}

		GameObject pauseObject = Make("Pause", new Vector3());
		PauseButton pause = pauseObject.AddComponent<PauseButton>();
		pause.controller = controller;
		pause.songController = songs;
		buttons["Pause"] = pause.PauseGame;
		Make("Camera", new Vector3(-9.22f, 11.9f, -9.22f)).AddComponent<CameraScript>();
	}

	/// <summary>
	/// A spawner at the far end of its lanes, where its trigger takes the units back, with its pool of
	/// units and a PathLimit on each spawn position. Type 0 is cars, type 1 pedestrians.
	/// </summary>
	static UnitSpawner Spawner(string name, bool xDirection, int unitType) {
		bool car = unitType == 0;
		float[] lanes = car ? new[] { -0.5f, 0.5f } : new[] { -3f };
		Vector3 unitSize = car ? new Vector3(0.8f, 1, 2) : new Vector3(0.5f, 1, 0.5f);
		GameObject spawnerObject = Make(name, At(xDirection, RoadEnd, lanes.Average()));
		Box(spawnerObject, xDirection, 1, car ? 2 : 1);
		UnitSpawner spawner = spawnerObject.AddComponent<UnitSpawner>();
		spawner.unitsTag = car ? "Car" : "Pedestrian";
		spawner.minSpawnRate = 1;
		spawner.maxSpawnRate = car ? 3.5f : 2;
		spawner.alternativeSpawnRate = 0.5f;
		spawner.minRay = car ? 2 : 0.5f;
		spawner.maxRay = car ? 3 : 1;
		spawner.spawnPos = lanes.Select(lane => At(xDirection, -RoadEnd, lane)).ToArray();
		spawner.spawnZone = spawner.spawnPos.Select(position => {
			GameObject zone = Make(name + "Start", position);
			Box(zone, xDirection, unitSize.z, unitSize.x);
			PathLimit limit = zone.AddComponent<PathLimit>();
			limit.unitsTag = spawner.unitsTag;
			return limit;
		}).ToArray();
		spawner.unitSet = Make(name + "Pool", new Vector3());
		for (int i = 0; i < (car ? 6 : 4); i++) {
			GameObject unitObject = Make(spawner.unitsTag, new Vector3(), spawner.unitSet.transform, spawner.unitsTag);
			unitObject.layer = LayerMask.NameToLayer("Hit");
			unitObject.SetActive(false);
			unitObject.AddComponent<BoxCollider>().size = unitSize;
			Unit unit = unitObject.AddComponent<Unit>();
			unit.spawner = spawner;
			unit.unitType = unitType;
			unit.xDirection = xDirection;
			unit.maxSpeed = car ? 3 : 1.5f;
			unit.maxPatience = 10;
			unit.score = 1;
			unit.endPoint = Make("EndPoint", new Vector3(0, 0, unitSize.z / 2), unitObject.transform).transform;
			if (car) {
				unitObject.AddComponent<CarTrigger>();
			}
			else {
				unitObject.AddComponent<PedestrianTrigger>();
				unitObject.AddComponent<Animator>();
				unitObject.AddComponent<PedestrianAnimator>();
			}
		}
		return spawner;
	}

	/// <summary>
	/// The light for lane type 0 (cars) or 1 (pedestrians) on one axis: its post, lamp and input button,
	/// and its signal collider across the lanes, before the crosswalk for cars and at the kerb for pedestrians.
	/// </summary>
	static LightController TrafficLight(int number, bool xDirection, int unitType, bool stop) {
		bool car = unitType == 0;
		Color color = stop ? Color.red : Color.green;
		GameObject signalObject = Make("Signal" + number, At(xDirection, car ? -3 : -1.5f, car ? 0 : -3), null, "SignalCollider");
		signalObject.layer = LayerMask.NameToLayer("Hit");
		Box(signalObject, xDirection, 0.2f, car ? 2 : 1);
		SignalCollider signal = signalObject.AddComponent<SignalCollider>();
		signal.unitType = unitType;
		signal.stop = stop;
		GameObject post = Make("Light" + number, At(xDirection, car ? -4 : -1.5f, car ? 2 : -4));
		post.AddComponent<BoxCollider>().size = new Vector3(0.5f, 3, 0.5f);
		LightController light = post.AddComponent<LightController>();
		light.signalCollider = signal;
		light.button = "Light" + number;
		light.clip = new AudioClip("switch", 0.2f);
		light.RedLocalZ = 0.2f;
		light.GreenLocalZ = -0.2f;
		light.lightObject = Make("Lamp" + number, new Vector3(0, 2, stop ? light.RedLocalZ : light.GreenLocalZ), post.transform);
		light.lightObject.AddComponent<Light>().color = color;
		light.lightOnRoadObject = Make("RoadLamp" + number, new Vector3(0, 0.1f, 0), signalObject.transform);
		light.lightOnRoadObject.AddComponent<Light>().color = color;
		return light;
	}

	static GameObject Make(string name, Vector3 localPosition, Transform parent = null, string tag = "Untagged") {
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.localPosition = localPosition;
		made.tag = tag;
		return made;
	}

	static Text Label(string name, string text) {
		Text label = Make(name, new Vector3()).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>A point given by its distance along the axis of travel and across it.</summary>
	static Vector3 At(bool xDirection, float along, float across) {
		return xDirection ? new Vector3(along, 0, across) : new Vector3(across, 0, along);
	}

	static void Box(GameObject boxed, bool xDirection, float along, float across) {
		boxed.AddComponent<BoxCollider>().size = At(xDirection, along, across) + new Vector3(0, 1, 0);
	}
}
