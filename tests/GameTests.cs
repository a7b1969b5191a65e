using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game's jobs, played through the console player's scenes and commands.</summary>
public class GameTests {
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		Console.SetOut(output);
		Program.Start();
		UnityEngine.Random.seed = 1;
	}

	static void Run(params string[] commands) {
		foreach (string command in commands)
			Program.Run(command);
	}

	static Controller Play() {
		Run("click Play");
		return GameObject.Find("Controller").GetComponent<Controller>();
	}

	static Unit[] Units(UnitSpawner spawner) {
		return spawner.unitSet.transform.Cast<Transform>().Select(unit => unit.GetComponent<Unit>()).ToArray();
	}

	int Lines(string start) {
		return output.ToString().Split('\n').Count(line => line.StartsWith(start));
	}

	[Fact]
	public void PlayPlaysItsClipAndLoadsMainScene() {
		Run("click Play");
		Assert.Equal(1, Lines("Sound: click"));
		Assert.Equal(1, Lines("Loading MainScene"));
		Assert.NotNull(GameObject.Find("Controller"));
		Assert.Null(GameObject.Find("Play"));
	}

	[Fact]
	public void UnknownCommandNamesTheCommands() {
		Run("fly");
		Assert.Equal(1, Lines("Commands: wait SECONDS"));
	}

	[Fact]
	public void CreditsSwapTheMenuForTheCreditsAndBackUndoesIt() {
		string[] credits = { "CreditsBox", "CreditsText", "Back" }, menu = { "Play", "Credits" };
		SpriteRenderer background = GameObject.Find("Background").GetComponent<SpriteRenderer>();
		Run("click Credits");
		Assert.All(credits, name => Assert.NotNull(GameObject.Find(name)));
		Assert.All(menu, name => Assert.Null(GameObject.Find(name)));
		Assert.False(background.enabled);
		Run("click Back");
		Assert.All(credits, name => Assert.Null(GameObject.Find(name)));
		Assert.All(menu, name => Assert.NotNull(GameObject.Find(name)));
		Assert.True(background.enabled);
	}

	[Fact]
	public void ALightsButtonOrClickSwitchesItsSignalAndLampsUnlessTheLightsAreOut() {
		Controller controller = Play();
		LightController light = controller.lightController[0];
		Light lamp = light.lightObject.GetComponent<Light>(), roadLamp = light.lightOnRoadObject.GetComponent<Light>();
		Run("button Light1");
		Assert.True(light.signalCollider.stop);
		Assert.Equal(Color.red, lamp.color);
		Assert.Equal(Color.red, roadLamp.color);
		Assert.Equal(light.RedLocalZ, light.lightObject.transform.localPosition.z);
		Run("click Light1");
		Assert.False(light.signalCollider.stop);
		Assert.Equal(Color.green, lamp.color);
		Assert.Equal(Color.green, roadLamp.color);
		Assert.Equal(light.GreenLocalZ, light.lightObject.transform.localPosition.z);
		Assert.Equal(2, Lines("Sound: switch"));
		controller.LightsOut();
		Run("button Light1", "click Light1");
		Assert.False(light.signalCollider.stop);
		Assert.Equal(Color.green, lamp.color);
	}

	[Fact]
	public void ASpawnerPlacesAPooledUnitOnAFreeSpawnPositionAndItMovesAlongItsLane() {
		Controller controller = Play();
		UnitSpawner spawner = controller.us[0];
		spawner.spawnZone[0].empty = false;
		Run("wait 3");
		Unit unit = Units(spawner)[0];
		Assert.True(unit.gameObject.activeSelf);
		Vector3 start = unit.transform.position;
		Assert.Equal(spawner.spawnPos[1].z, start.z);
		Run("wait 1");
		Assert.Equal(start.z, unit.transform.position.z);
		Assert.Equal(start.x + 3, unit.transform.position.x, 2);
	}

	[Fact]
	public void ASpawnZoneStaysTakenUntilTheLastUnitInItLeaves() {
		Controller controller = Play();
		UnitSpawner spawner = controller.us[1];
		PathLimit zone = spawner.spawnZone[0];
		Unit[] cars = Units(spawner);
		cars[0].transform.position = spawner.spawnPos[0] + new Vector3(0, 0, 0.5f);
		cars[1].transform.position = spawner.spawnPos[0] - new Vector3(0, 0, 1.6f);
		cars[0].gameObject.SetActive(true);
		cars[1].gameObject.SetActive(true);
		Run("wait 0.8");
		Assert.False(zone.empty);
		Run("wait 0.5");
		Assert.True(zone.empty);
	}

	[Fact]
	public void AUnitReachingTheFarEndScoresAndGoesBackToThePool() {
		Controller controller = Play();
		Unit car = Units(controller.us[0])[0];
		Run("wait 8.5");
		Assert.True(car.gameObject.activeSelf);
		Assert.Equal(0, controller.playerScore);
		Run("wait 0.5");
		Assert.False(car.gameObject.activeSelf);
		Assert.Equal(new Vector3(0, 0, 0), car.transform.position);
		Assert.Equal(car.score, controller.playerScore);
	}

	[Fact]
	public void ACarWaitsAtARedCarSignalThatAPedestrianWalksThrough() {
		Controller controller = Play();
		controller.us[3].gameObject.SetActive(true);
		Run("button Light1", "button Light4", "wait 4");
		Unit car = Units(controller.us[0])[0], walker = Units(controller.us[3])[0];
		Assert.Equal(0, car.GetSpeed());
		Assert.True(car.transform.position.x < controller.lightController[0].signalCollider.transform.position.x - 2);
		Run("wait 7");
		Assert.True(walker.transform.position.z > 1);
		Assert.Equal(0, car.GetSpeed());
		Run("button Light1", "wait 0.1");
		Assert.Equal(car.maxSpeed, car.GetSpeed());
	}

	[Fact]
	public void AUnitBehindASlowerOneOnItsAxisSlowsToItsSpeed() {
		Controller controller = Play();
		controller.us[0].spawnZone[1].empty = false;
		Unit front = Units(controller.us[0])[0], behind = Units(controller.us[0])[1];
		front.maxSpeed = 1;
		Run("wait 8");
		Assert.True(behind.gameObject.activeSelf);
		Assert.True(behind.transform.position.x < front.transform.position.x);
		Assert.Equal(1, behind.GetSpeed());
	}

	[Fact]
	public void AWaitingUnitGetsABalloonThenComplainsThenDrivesOnThroughRed() {
		Controller controller = Play();
		Run("button Light1", "wait 8");
		Unit car = Units(controller.us[0])[0];
		Balloon balloon = controller.us[0].balloonSpawner.balloonSet.transform.Cast<Transform>()
			.Select(b => b.GetComponent<Balloon>()).Single(b => b.gameObject.activeSelf && b.unit == car);
		Assert.Equal(car.transform.position + balloon.offset, balloon.transform.position);
		Assert.Equal(0, Lines("Sound: mad"));
		Run("wait 3");
		Assert.Equal(0, car.GetSpeed());
		Assert.Equal(1, Lines("Sound: mad"));
		Run("wait 2");
		Assert.Equal(car.maxSpeed, car.GetSpeed());
		Assert.False(balloon.gameObject.activeSelf);
	}

	[Fact]
	public void ACrashSoundsReturnsBothCarsToTheirPoolsAndCostsTwoLifePoints() {
		Controller controller = Play();
		controller.us[1].gameObject.SetActive(true);
		NoisesManager noises = controller.us[0].noisesManager;
		noises.collisionClip = new[] { noises.collisionClip[0] };
		Run("button Light2", "wait 4.5");
		Unit carX = Units(controller.us[0])[0], carZ = Units(controller.us[1])[0];
		Assert.False(carX.gameObject.activeSelf);
		Assert.False(carZ.gameObject.activeSelf);
		Assert.Equal(2, Lines("Sound: crash1"));
		Assert.Equal(8, controller.playerLifePoint);
	}

	[Fact]
	public void TheHudShowsSecondsLivesAndScore() {
		Controller controller = Play();
		controller.UpdateLifePoint(-3);
		controller.UpdateScore(4);
		Run("wait 2.1");
		Assert.Equal(1, Lines("seconds 2, lives 3, score 4, retry hidden"));
	}

	[Fact]
	public void TimedEventsSwitchOnTheSpawnersAndMakeUnitsFaster() {
		Controller controller = Play();
		controller.playerLifePoint = 1000;
		Run("wait 14.9");
		Assert.False(controller.us[1].gameObject.activeSelf);
		Run("wait 0.2");
		Assert.True(controller.us[1].gameObject.activeSelf);
		Assert.False(controller.us[2].gameObject.activeSelf);
		Run("wait 15");
		Assert.True(controller.us[2].gameObject.activeSelf);
		Assert.False(controller.us[3].gameObject.activeSelf);
		Run("wait 30");
		Assert.True(controller.us[3].gameObject.activeSelf);
		Unit unit = Units(controller.us[3])[0];
		float speed = unit.maxSpeed;
		Run("wait 40");
		Assert.Equal(speed + 0.2f, unit.maxSpeed);
	}

	[Fact]
	public void AtZeroLifePointsTheGameIsOver() {
		Controller controller = Play();
		Run("wait 1");
		controller.playerScore = 4321;
		controller.playerLifePoint = 0;
		Run("wait 1");
		Assert.Equal(1, Lines("Sound: pause song"));
		Assert.Equal(1, Lines("Kongregate: score = 4321"));
		Assert.Equal(1, Lines("Sound: gameover"));
		Assert.All(controller.lightController, light => Assert.False(light.isEnabled));
		Assert.NotNull(GameObject.Find("Retry"));
		Assert.True(controller.RetryText.enabled);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("1", controller.seconds.text);
	}

	[Fact]
	public void Surviving275SecondsEarnsTheFirstBadge() {
		Controller controller = Play();
		controller.playerLifePoint = 100000;
		Run("wait 274");
		Assert.Equal(0, Lines("Kongregate: badge1"));
		Run("wait 2");
		Assert.Equal(1, Lines("Kongregate: badge1 = 1"));
	}

	[Fact]
	public void RetryStartsTheGameAgain() {
		Controller controller = Play();
		controller.UpdateScore(7);
		controller.playerLifePoint = 0;
		Run("wait 1", "click Retry", "wait 1.1");
		Controller again = GameObject.Find("Controller").GetComponent<Controller>();
		Assert.NotSame(controller, again);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Lines("seconds 1, lives 5, score 0, retry hidden"));
	}

	[Fact]
	public void SpaceOrThePauseButtonFreezesTheGameAndAgainResumesIt() {
		Controller controller = Play();
		Run("wait 1.1", "key Space", "wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.All(controller.lightController, light => Assert.False(light.isEnabled));
		Assert.Equal(1, Lines("Sound: pause song"));
		Assert.Equal(2, Lines("seconds 1,"));
		Run("click Pause");
		Assert.Equal(1, Time.timeScale);
		Assert.All(controller.lightController, light => Assert.True(light.isEnabled));
		Assert.Equal(2, Lines("Sound: play song"));
	}

	[Fact]
	public void TheNextSongStartsWhenOneEnds() {
		Controller controller = Play();
		controller.playerLifePoint = 1000;
		Run("wait 0.1");
		AudioClip song = controller.audio.clip;
		Run("wait " + (song.length - 0.2f));
		Assert.Equal(1, Lines("Sound: play song"));
		Run("wait 0.2");
		Assert.Equal(2, Lines("Sound: play song"));
	}

	[Fact]
	public void PGlidesTheCameraToItsOtherViewAndOGlidesItBackSlower() {
		Play();
		Transform camera = GameObject.Find("Camera").transform;
		Run("key P", "wait 9");
		Assert.Equal(new Vector3(-7, 9, -7), camera.position);
		Run("key O", "wait 1");
		Vector3 moved = camera.position - new Vector3(-7, 9, -7);
		Assert.Equal(0.1, Math.Sqrt(moved.x * moved.x + moved.y * moved.y + moved.z * moved.z), 2);
		Assert.True(moved.y > 0);
	}

	[Fact]
	public void APedestriansAnimatorFollowsItsSpeed() {
		Controller controller = Play();
		controller.us[2].gameObject.SetActive(true);
		Run("wait 1");
		Unit walker = Units(controller.us[2])[0];
		Animator animator = walker.GetComponent<Animator>();
		Assert.Equal(walker.maxSpeed, animator.GetFloat("speed"));
		Run("button Light3", "wait 10");
		Assert.Equal(0, walker.GetSpeed());
		Assert.Equal(0, animator.GetFloat("speed"));
	}
}
