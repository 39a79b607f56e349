// Stand-in for the Unity player's own loop, which the host drives one frame at a time: the live objects of the scene,
// messages found by name, coroutines on scaled time, scene loading, and one log of what the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const int fps = 50;
		public static Action<string> Log = delegate { };
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static KeyCode key;
		public static bool quit;
		internal static string next;
		internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// A scene asked for by Application.LoadLevel replaces this one first; then pending Awakes, pending Starts,
		/// Updates and due coroutines. An object counts only while it and its parents are active.
		/// </summary>
		public static void Frame() {
			if (next != null) {
				foreach (var o in objects) o.destroyed = true;
				objects.Clear();
				Log("scene loaded: " + next);
				var build = scenes[next];
				next = null;
				build();
			}
			foreach (var script in Live()) if (!script.awoken) {
				script.awoken = true;
				Send(script, "Awake", null);
			}
			foreach (var script in Live()) if (script.enabled && !script.started) {
				script.started = true;
				Send(script, "Start", null);
			}
			foreach (var script in Live()) if (script.enabled && script.started) Send(script, "Update", null);
			foreach (var o in objects.ToArray()) foreach (var script in o.components.OfType<MonoBehaviour>()) {
				if (o.activeInHierarchy) script.Tick(Time.timeScale / fps);
				else script.StopAllCoroutines();
			}
			key = KeyCode.None;
		}

		static IEnumerable<MonoBehaviour> Live() {
			return objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());
		}

		/// <summary>
		/// Calls the message on the script if it has it, public or not, with value when it takes one.
		/// </summary>
		internal static void Send(MonoBehaviour script, string message, object value) {
			var method = script.GetType().GetMethod(message, flags);
			if (method != null) Try(() => method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value }));
		}

		/// <summary>
		/// As in Unity, a script's exception is logged and the frame goes on.
		/// </summary>
		internal static void Try(Action action) {
			try {
				action();
			} catch (Exception e) {
				Log("exception: " + (e.InnerException ?? e).Message);
			}
		}
	}
}
