// Stand-in for Unity's engine API (UnityEngine): only the members the game's scripts call, and the few the host
// needs to drive them. Nothing is drawn or simulated; transforms are not nested, so a local pose is the world pose.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Unlike Unity, which copies the object with its components and children, this returns a
		/// new empty GameObject named with (Clone). A null original throws ArgumentException, as in
		/// Unity.
		/// </summary>
		public static Object Instantiate(Object original) {
			if (original == null) throw new ArgumentException("Instantiate: the object is null");
			return new GameObject(original.name + "(Clone)");
		}

		/// <summary>
		/// Removal is immediate here, whereas Unity delays destruction until after the current
		/// update. Only a GameObject may be passed, because a component fails the cast; Unity can
		/// also destroy components.
		/// </summary>
		public static void Destroy(Object obj) {
			var gameObject = (GameObject)obj;
			gameObject.destroyed = true;
			Engine.objects.Remove(gameObject);
			Engine.Log("destroyed: " + obj.name);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value != activeSelf) Engine.Log((value ? "shown: " : "hidden: ") + name);
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public void SendMessage(string methodName, object value) {
			foreach (var script in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(script, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		List<Routine> routines = new List<Routine>();

		class Routine {
			public string name;
			public IEnumerator steps;
			public float wait;
		}

		public void StartCoroutine(string methodName) {
			var routine = new Routine { name = methodName, steps = (IEnumerator)GetType().GetMethod(methodName, Engine.flags).Invoke(this, null) };
			routines.Add(routine);
			Resume(routine);
		}

		public void StopCoroutine(string methodName) {
			routines.RemoveAll(r => r.name == methodName);
		}

		public void StopAllCoroutines() {
			routines.Clear();
		}

		internal void Tick(float seconds) {
			foreach (var routine in routines.ToArray())
				if (routines.Contains(routine) && (routine.wait -= seconds) < 0.0001f) Resume(routine);
		}

		void Resume(Routine routine) {
			bool more = false;
			Engine.Try(() => more = routine.steps.MoveNext());
			var wait = more ? routine.steps.Current as WaitForSeconds : null;
			if (!more) routines.Remove(routine);
			else routine.wait = wait == null ? 0 : wait.seconds;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 localPosition {
			get { return position; }
			set { position = value; }
		}

		public Quaternion localRotation {
			get { return rotation; }
			set { rotation = value; }
		}

		public Transform FindChild(string name) {
			var child = Engine.objects.Find(o => o.transform.parent == this && o.name == name);
			return child == null ? null : child.transform;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			var turn = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * MathF.PI / 180);
			position = (N.Vector3)point + N.Vector3.Transform((N.Vector3)position - point, turn);
			rotation = turn * rotation;
		}

		public void LookAt(Transform target) {
			var forward = N.Vector3.Normalize((N.Vector3)target.position - position);
			rotation = N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(forward.X, forward.Z), -MathF.Asin(forward.Y), 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up {
			get { return new Vector3(0, 1, 0); }
		}

		public static implicit operator N.Vector3(Vector3 v) {
			return new N.Vector3(v.x, v.y, v.z);
		}

		public static implicit operator Vector3(N.Vector3 v) {
			return new Vector3(v.X, v.Y, v.Z);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public static Quaternion identity {
			get { return new Quaternion { w = 1 }; }
		}

		public static implicit operator N.Quaternion(Quaternion q) {
			return new N.Quaternion(q.x, q.y, q.z, q.w);
		}

		public static implicit operator Quaternion(N.Quaternion q) {
			return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		}
	}

	public class Collider : Behaviour { }
	public class CapsuleCollider : Collider { }
	public class Collision { }
	public class Renderer : Behaviour { }
	public class MeshRenderer : Renderer { }
	public class Light : Behaviour { }
	public class Sprite : Object { }

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class ParticleSystem : Component {
		public bool enableEmission;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return key == Engine.key;
		}
	}

	public static class Time {
		public static float timeScale = 1;
	}

	/// <summary>
	/// The host registers the placeholders that stand for the project's Resources folder; an unknown name gives null.
	/// </summary>
	public static class Resources {
		public static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) {
			Object asset;
			assets.TryGetValue(path, out asset);
			return asset;
		}
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Engine.next = name;
		}

		public static void OpenURL(string url) {
			Engine.Log("URL opened: " + url);
		}

		public static void Quit() {
			Engine.Log("quit");
			Engine.quit = true;
		}
	}

	/// <summary>
	/// Kept as key=value lines in playerprefs.txt in the working folder, so progress survives a restart as on a phone.
	/// </summary>
	public static class PlayerPrefs {
		const string file = "playerprefs.txt";
		/// <summary>
		/// Unity keeps prefs in platform storage and writes them on Save or quit. Here they are
		/// read once from the file, and every SetString rewrites the whole file at once.
		/// </summary>
		static Dictionary<string, string> prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		public static int GetInt(string key) {
			string value = GetString(key);
			return value == "" ? 0 : int.Parse(value);
		}

		public static void SetInt(string key, int value) {
			SetString(key, value.ToString());
		}

		public static string GetString(string key) {
			string value;
			return prefs.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value) {
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll() {
			prefs.Clear();
			File.Delete(file);
		}
	}
}
