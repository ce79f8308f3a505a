// Plays the engine's part, sending the trigger messages that collisions would
using System;
using UnityEngine;

public static class Example {

	/// <summary>
	/// Builds the level-selection ring and turns it for ten frames, printing each level's place,
	/// then builds a level and replays a run, printing the prefs and objects the triggers change
	/// after each message.
	/// </summary>
	public static void Main(string[] args) {
		NewLevelSelection ring = Selection();
		// The first frame runs every script's Start before xaxis is set.
		MonoBehaviour.Frame(0);
		PlayerPrefs.SetFloat("xaxis", 2);
		for (int i = 0; i < 10; i++) MonoBehaviour.Frame(0);
		for (int i = 0; i < 4; i++) {
			Transform l = ring.levels.GetChild(i);
			Console.WriteLine($"{l.name} at {l.position.x:F1}, {l.position.z:F1} faces {l.eulerAngles.y:F0}");
		}
		Console.WriteLine($"Ring turned {ring.transform.eulerAngles.y}");

		// The level name comes from the first argument, Level2 by default.
		carTrigger[] t = Level(args.Length > 0 ? args[0] : "Level2");
		// Trigger1 is the one given the ship and car references.
		Transform car = t[0].triggerFor, ship = t[0].player, env = GameObject.Find("Environment").transform;
		// Sends one message, then advances the clock by seconds so that anything scheduled to fall
		// due by then runs before the state is printed.
		void Step(Component to, string trigger, Component other, float seconds) {
			Send(to, trigger, other);
			MonoBehaviour.Frame(seconds);
			Console.WriteLine($"{to.name} OnTrigger{trigger} {other.name}: controls {PlayerPrefs.GetString("controls")}, GameOver {PlayerPrefs.GetString("GameOver")}, arrows {ship.GetChild(1).GetComponent<arrow>().goal.name} {car.GetChild(2).GetComponent<arrow>().goal.name}, car in {car.parent.name}, kinematic {car.rigidbody.isKinematic}, crash {car.GetComponent<carCrash>().crashEffect.gameObject.activeInHierarchy}, Trigger1 up {t[0].gameObject.activeInHierarchy}");
		}
		Step(t[0], "Enter", car, 4);
		Step(car, "Enter", ship, 0);
		Step(t[1], "Enter", ship, 4);
		Step(car, "Exit", ship, 0);
		Step(t[2], "Enter", car, 4);
		Step(car, "Enter", env, 0);
		Step(car, "Stay", env, 0.5f);
	}

	// Delivers OnTriggerEnter, OnTriggerExit or OnTriggerStay
	public static void Send(Component to, string trigger, Component other) => to.gameObject.SendMessage("OnTrigger" + trigger, other.collider);

	/// <summary>
	/// Children are named after the parent plus their index, such as Ship0 to Ship2, and have no
	/// children of their own. A parent made inactive hides its whole subtree.
	/// </summary>
	public static Transform Make(string name, Transform parent = null, int children = 0, bool active = true) {
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		t.gameObject.SetActive(active);
		for (int i = 0; i < children; i++) Make(name + i, t);
		return t;
	}

	public static NewLevelSelection Selection() {
		// Loading empties the scene and the pending waits, so nothing from an earlier level
		// remains.
		Application.LoadLevel("Level Selection");
		NewLevelSelection ring = new GameObject("Ring").AddComponent<NewLevelSelection>();
		// Four children, Levels0 to Levels3, one per level on the ring.
		ring.levels = Make("Levels", null, 4);
		ring.radius = 5;
		ring.camera = Make("Camera");
		ring.camera.position = new Vector3(0, 2, -10);
		return ring;
	}

	public static carTrigger[] Level(string name) {
		Application.LoadLevel(name);
		// The ship's child 2 is where the car rides, and child 1 of the ship and child 2 of the
		// car carry the arrows. The camera's child 19 starts hidden.
		Transform ship = Make("Ship", null, 3), cars = Make("Cars"), car = Make("Car", cars, 3), cnCam = Make("CNControlCamera", null, 20);
		GameObject s = ship.gameObject, c = car.gameObject;
		s.tag = "Player";
		s.AddComponent<Collider>();
		s.AddComponent<Rigidbody>().isKinematic = true;
		ship.GetChild(1).gameObject.AddComponent<arrow>();
		c.AddComponent<Collider>();
		c.AddComponent<Rigidbody>();
		c.AddComponent<JCar>();
		c.AddComponent<JControlledCar>();
		c.AddComponent<AudioSource>();
		car.GetChild(2).gameObject.AddComponent<arrow>();
		carCrash crash = c.AddComponent<carCrash>();
		crash.carsParent = cars;
		// Starts hidden, so the crash test can see it appear.
		crash.crashEffect = Make("Crash Effect", null, 0, false);
		Make("Environment").gameObject.AddComponent<Collider>();
		cnCam.gameObject.AddComponent<touchrace>();
		cnCam.GetChild(19).gameObject.SetActive(false);
		Transform carCams = Make("Car Cameras"), ui = Make("UI");
		ui.gameObject.AddComponent<UIController>();
		// The code destroys a trigger's parent and reads its grandparent's name
		carTrigger Trigger(int n, string group, Transform triggerFor, Transform nextObject, carTrigger next) {
			// Each call makes a new group and Area, so no two triggers share a parent.
			carTrigger t = Make("Trigger" + n, Make("Area", Make(group))).gameObject.AddComponent<carTrigger>();
			t.triggerFor = triggerFor;
			t.nextObject = nextObject;
			t.nextTrigger = next?.transform;
			t.carCams = carCams;
			t.changeController = ui;
			// The next trigger starts hidden, so only Trigger1 is active at first.
			next?.gameObject.SetActive(false);
			return t;
		}
		// Trigger3 is built first so Trigger2 can name it as its next trigger. Trigger2 is for the
		// ship, and its next object is camera 0 under Car Cameras.
		carTrigger t3 = Trigger(3, "Finish", car, null, null), t2 = Trigger(2, "Ship Destinations", ship, Make("0", carCams), t3);
		carTrigger t1 = Trigger(1, "Initial Destinations", car, Make("Main Camera", null, 0, false), t2);
		// Only Trigger1 gets these references.
		t1.player = ship;
		t1.cars = cars;
		t1.bridges = Make("Bridges", null, 2);
		t1.steering = Make("Steering");
		t1.steering.gameObject.AddComponent<Rotation>();
		t1.sterrShip = new Texture2D();
		// Ship controls start hidden and car controls shown, the reverse of what CarToShip expects
		// after Trigger1.
		t1.shipControls = new[] { Make("Ship Controls", null, 0, false) };
		t1.carControls = new[] { Make("Car Controls") };
		t1.destinations = Make("Destinations", null, 2);
		t1.cnCam = cnCam;
		return new[] { t1, t2, t3 };
	}
}
