/*
 * Each test builds Level2 afresh, pokes scripts with trigger messages through Example.Send, and
 * advances the stub clock with Frame so that Invokes and coroutines due by then run. PlayerPrefs
 * and the clock are static and survive a level load, so a test sets any pref it later reads.
 */
using UnityEngine;
using Xunit;

// One class, as the stand-in's scene and clock are static
public class ScriptTests {

	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts from a freshly loaded Level2
	/// with no pending waits.
	/// </summary>
	readonly carTrigger[] triggers = Example.Level("Level2");

	carTrigger t => triggers[0];

	Transform car => t.triggerFor;

	Transform env => GameObject.Find("Environment").transform;

	static void Frame(float seconds) => MonoBehaviour.Frame(seconds);

	static bool Active(Component c) => c.gameObject.activeInHierarchy;

	static string Pref(string key) => PlayerPrefs.GetString(key);

	/// <summary>
	/// Four seconds of clock let anything the trigger schedules within that time run.
	/// </summary>
	static void Fire(carTrigger t, Transform other) {
		Example.Send(t, "Enter", other);
		Frame(4);
	}

	[Fact]
	public void RingLayout() {
		NewLevelSelection ring = Example.Selection();
		ring.transform.position = new Vector3(1, 0, 2);
		PlayerPrefs.SetFloat("xaxis", 3);
		Frame(0);
		// One frame is enough for the ring to read xaxis and set it back to 0.
		Assert.Equal(0, PlayerPrefs.GetFloat("xaxis"));
		// At 270, 180, 90 and 0 degrees
		Assert.Equal(-4, ring.levels.GetChild(0).position.x, 4);
		Assert.Equal(7, ring.levels.GetChild(3).position.z, 4);
	}

	[Fact]
	public void RingSpin() {
		NewLevelSelection ring = Example.Selection();
		Frame(0);
		PlayerPrefs.SetFloat("xaxis", 2);
		Frame(0);
		Frame(0);
		Assert.Equal(4, ring.transform.eulerAngles.y);
		// LookAt gives 153.43 and -153.43
		Assert.Equal(333.43f, ring.levels.GetChild(0).eulerAngles.y, 2);
		Assert.Equal(26.57f, ring.levels.GetChild(2).eulerAngles.y, 2);
	}

	[Fact]
	public void Crash() {
		PlayerPrefs.SetString("GameOver", "");
		Example.Send(car, "Enter", env);
		Assert.True(Active(car.GetComponent<carCrash>().crashEffect));
		Frame(0.25f);
		Assert.Equal("", Pref("GameOver"));
		// GameOver is set between 0.25 and 0.5 seconds after the crash.
		Frame(0.25f);
		Assert.Equal("carcrash", Pref("GameOver"));
	}

	[Fact]
	public void Ride() {
		// The car rides under the ship's child 2 and returns to Cars only when it leaves the ship,
		// not when it leaves Environment.
		Example.Send(car, "Stay", t.player);
		Assert.Same(t.player.GetChild(2), car.parent);
		Example.Send(car, "Exit", t.player);
		Assert.Same(t.cars, car.parent);
		Example.Send(car, "Enter", t.player);
		Example.Send(car, "Exit", env);
		Assert.Same(t.player.GetChild(2), car.parent);
	}

	[Fact]
	public void TriggerWait() {
		PlayerPrefs.SetString("controls", "car");
		Example.Send(t, "Enter", car);
		Frame(3.5f);
		Example.Send(t, "Exit", car);
		Fire(t, t.player);
		// The car left after 3.5 seconds, so the ship reaching the trigger afterwards leaves the
		// controls with the car.
		Assert.Equal("car", Pref("controls"));
	}

	[Fact]
	public void CarToShip() {
		t.carCams.GetChild(0).gameObject.name = "1";
		PlayerPrefs.SetFloat("xaxis", 1);
		PlayerPrefs.SetFloat("yaxis", 1);
		PlayerPrefs.SetString("controls", "car");
		Fire(t, car);
		Assert.True(Active(t.nextObject) && Active(t.nextTrigger) && Active(t.shipControls[0]) && car.rigidbody.isKinematic && t.cnCam.GetComponent<touchrace>().play);
		Assert.False(Active(t.carCams.GetChild(0)) || Active(t.carControls[0]) || Active(t.bridges.GetChild(0)) || Active(t.transform.parent) || t.player.rigidbody.isKinematic);
		Assert.False(car.rigidbody.useGravity || car.GetComponent<JControlledCar>().enabled || car.GetComponent<JCar>().enabled || car.audio.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetFloat("xaxis") + PlayerPrefs.GetFloat("yaxis"));
		Assert.Equal(0.3f, t.cars.position.y);
		Assert.Equal("ship", Pref("controls"));
		Assert.Same(t.nextTrigger, t.player.GetChild(1).GetComponent<arrow>().goal);
		Assert.Same(t.sterrShip, t.steering.GetComponent<Rotation>().touchRectTexture);
		Assert.Same(t.destinations.GetChild(1), car.GetChild(2).GetComponent<arrow>().goal);
	}

	[Fact]
	public void Level1() {
		carTrigger t = Example.Level("Level1")[0];
		Transform shown = t.cnCam.GetChild(19);
		Fire(t, t.triggerFor);
		// Both stay up 8.5 seconds after the car enters and are gone by 9.
		Frame(4.5f);
		Assert.True(Active(shown) && Active(t.transform.parent));
		Frame(0.5f);
		Assert.False(Active(shown) || Active(t.transform.parent));
	}

	[Fact]
	public void ShipToCar() {
		Fire(t, car);
		// Made after the first trigger fired, so only Trigger2's handling can hide it.
		Transform other = Example.Make("1", t.carCams);
		Fire(triggers[1], t.player);
		Assert.Equal("car", Pref("controls"));
		Assert.True(Active(triggers[1].nextObject) && !Active(other));
	}

	[Fact]
	public void Finish() {
		PlayerPrefs.SetString("GameOver", "");
		// Level deactivates each trigger's next one, so Trigger3 starts hidden.
		triggers[2].gameObject.SetActive(true);
		Fire(triggers[2], car);
		Assert.Equal("Win", Pref("GameOver"));
	}
}
