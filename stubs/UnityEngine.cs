// Stand-in for the Unity engine (Unity 4 API): only the members called here, no physics or
// rendering. Positions are world positions: a parent's move or turn does not carry its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3(float x, float y, float z) {
	public float x = x, y = y, z = z;
}

public static class Mathf {
	public const float Deg2Rad = MathF.PI / 180;
	public static float Sin(float f) => MathF.Sin(f);
	public static float Cos(float f) => MathF.Cos(f);
}

public static class PlayerPrefs {
	static Dictionary<string, object> prefs = new();
	public static void SetFloat(string key, float value) => prefs[key] = value;
	public static float GetFloat(string key) => prefs.GetValueOrDefault(key) as float? ?? 0;
	public static void SetString(string key, string value) => prefs[key] = value;
	public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
}

public static class Application {
	public static string loadedLevelName;
	public static void LoadLevel(string name) {
		// Only empties the scene and the pending waits, whereas Unity loads the named scene's
		// objects.
		GameObject.scene.Clear();
		MonoBehaviour.waiting.Clear();
		loadedLevelName = name;
	}
}

public class WaitForSeconds(float seconds) {
	internal float seconds = seconds;
}

public class Object {
	/// <summary>
	/// Only deactivates, so the object stays in the scene, whereas Unity removes it. Unity also
	/// accepts components, which this cast rejects.
	/// </summary>
	public static void Destroy(Object obj) => ((GameObject)obj).SetActive(false);
}

public class GameObject : Object {
	internal static List<GameObject> scene = new();
	internal List<Component> components = new();
	bool active = true;
	public string name, tag;
	public Transform transform { get; }
	public GameObject(string name) {
		this.name = name;
		scene.Add(this);
		transform = AddComponent<Transform>();
	}
	public void SetActive(bool value) => active = value;
	public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	public T AddComponent<T>() where T : Component, new() {
		T c = new T { gameObject = this };
		components.Add(c);
		return c;
	}
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public static GameObject Find(string name) => scene.Find(g => g.name == name && g.activeInHierarchy);
	public void SendMessage(string methodName, object value) {
		foreach (MonoBehaviour b in components.OfType<MonoBehaviour>()) b.Call(methodName, value);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string name => gameObject.name;
	public string tag => gameObject.tag;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public Collider collider => GetComponent<Collider>();
	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public AudioSource audio => GetComponent<AudioSource>();
}

public class Transform : Component {
	Transform p;
	List<Transform> children = new();
	public Vector3 position, eulerAngles;
	public Transform parent {
		get => p;
		set { p?.children.Remove(this); p = value; p?.children.Add(this); }
	}
	public int childCount => children.Count;
	public Transform GetChild(int index) => children[index];
	public void LookAt(Transform target) {
		Vector3 t = target.position;
		float dx = t.x - position.x, dz = t.z - position.z;
		// The yaw comes from Atan2, so it lies between -180 and 180, whereas Unity's eulerAngles
		// read back between 0 and 360.
		eulerAngles = new(-MathF.Atan2(t.y - position.y, MathF.Sqrt(dx * dx + dz * dz)) / Mathf.Deg2Rad, MathF.Atan2(dx, dz) / Mathf.Deg2Rad, 0);
	}
}

public class Collider : Component {}

public class Rigidbody : Component { public bool isKinematic, useGravity = true; }

public class AudioSource : Component {
	public bool isPlaying = true;
	public void Stop() => isPlaying = false;
}

public class Texture2D : Object {}

public class MonoBehaviour : Component {
	public bool enabled = true;
	// Invokes and coroutines, run when the clock reaches due
	internal static List<(MonoBehaviour owner, float due, string method, Action run)> waiting = new();
	static float clock;
	bool started;

	public void Invoke(string methodName, float time) { waiting.Add((this, clock + time, methodName, () => Call(methodName))); }
	public void CancelInvoke(string methodName) { waiting.RemoveAll(w => w.owner == this && w.method == methodName); }
	public void StartCoroutine(IEnumerator routine) {
		// Each yielded value is cast to WaitForSeconds, so yielding null throws here, while Unity
		// waits one frame.
		if (routine.MoveNext()) waiting.Add((this, clock + ((WaitForSeconds)routine.Current).seconds, null, () => StartCoroutine(routine)));
	}

	public static void Frame(float deltaTime) {
		foreach (MonoBehaviour b in GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
			if (b.enabled && b.gameObject.activeInHierarchy) {
				if (!b.started) b.Call("Start");
				b.started = true;
				b.Call("Update");
			}
		clock += deltaTime;
		foreach (var w in waiting.Where(w => w.due <= clock).ToList())
			if (waiting.Remove(w) && w.owner.gameObject.activeInHierarchy) w.run();
	}

	internal void Call(string method, params object[] args) {
		GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}
}
