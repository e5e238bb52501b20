// Stands in for the Unity engine: the scene, the player loop, Application, Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	internal static class Scene {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> pending = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static List<BoxCollider2D> colliders;
		internal static int nextLevel = -1;
		static double fixedTime;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static List<T> All<T>() where T : Component =>
			objects.Where(go => go.alive).SelectMany(go => go.components.OfType<T>()).ToList();

		internal static List<BoxCollider2D> Colliders {
			get {
				if (colliders != null) return colliders;
				colliders = All<BoxCollider2D>();
				foreach (BoxCollider2D box in colliders) {
					box.moving = box.isTrigger || box.rigidbody2D;
					box.Measure();
				}
				return colliders;
			}
		}

		// Calls a message or named method, private ones too, as Unity does.
		internal static object Send(MonoBehaviour b, string message, object value = null) {
			if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
				methods[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			// An exception thrown in a behaviour stops the frame and reaches the host. Unity logs
			// it and goes on.
			return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void SendAll(GameObject go, string message, object value = null) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, message, value);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine) {
			var c = new Coroutine { owner = owner, routine = routine };
			if (c.Next()) routines.Add(c);
		}

		internal static void Frame(float deltaTime) {
			LoadPending();
			Time.frameCount++;
			float step = deltaTime * Time.timeScale;
			Time.now += step;
			while (fixedTime + Time.fixedDeltaTime <= Time.now) {
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Call("FixedUpdate");
				Physics2D.Simulate(Time.fixedDeltaTime);
				DestroyPending();
			}
			Time.deltaTime = step;
			Call("Update");
			foreach (Coroutine c in routines.ToList())
				if (!c.owner.alive || c.Ready() && !c.Next()) routines.Remove(c);
			Call("LateUpdate");
			DestroyPending();
			LoadPending();
			Input.EndFrame();
		}

		// Start comes before a behaviour's first FixedUpdate or Update.
		static void Call(string message) {
			List<MonoBehaviour> behaviours = All<MonoBehaviour>();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) {
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours) if (b.alive) Send(b, message);
		}

		internal static void DestroyPending() {
			while (pending.Count > 0) {
				GameObject go = pending[0];
				pending.RemoveAt(0);
				Kill(go);
			}
		}

		static void Kill(GameObject go) {
			if (!go.alive) return;
			foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
			SendAll(go, "OnDestroy");
			go.destroyed = true;
			objects.Remove(go);
			colliders = null;
		}

		// Unloads the scene (what is made meanwhile is dropped) and builds the next level.
		static void LoadPending() {
			if (nextLevel < 0) return;
			int level = nextLevel;
			nextLevel = -1;
			foreach (GameObject go in objects.ToList()) if (go.alive) SendAll(go, "OnDestroy");
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			pending.Clear();
			routines.Clear();
			colliders = null;
			Application.loadedLevel = level;
			Application.levels[level]();
		}
	}

	internal class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		double resumeTime;
		int resumeFrame;

		internal bool Ready() => Time.frameCount >= resumeFrame && Time.now >= resumeTime;

		internal bool Next() {
			if (!routine.MoveNext()) return false;
			if (routine.Current is WaitForSeconds wait) {
				resumeTime = Time.now + wait.seconds;
				resumeFrame = Time.frameCount;
			} else {
				resumeTime = Time.now;
				resumeFrame = Time.frameCount + 1;
			}
			return true;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application {
		// The host's level builders, by index.
		public static Action[] levels;
		public static int loadedLevel = -1;
		// False once the game has quit.
		public static bool isPlaying = true;

		public static void LoadLevel(int index) => Scene.nextLevel = index;

		public static void Quit() {
			foreach (MonoBehaviour b in Scene.All<MonoBehaviour>()) Scene.Send(b, "OnApplicationQuit");
			isPlaying = false;
		}

		// One frame of the player loop, run by the host.
		public static void Frame(float deltaTime) => Scene.Frame(deltaTime);
	}

	public static class Time {
		internal static double now;
		public static float time => (float) now;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		static readonly HashSet<string> buttons = new HashSet<string>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// A button or axis that was never set gives false or 0 here. Unity throws for a name that
		/// is not set up in the project.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

		// Host side: a press lasts the next frame; an axis holds its value until set again.
		public static void PressButton(string buttonName) => buttons.Add(buttonName);
		public static void PressKey(KeyCode key) => keys.Add(key);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		internal static void EndFrame() {
			buttons.Clear();
			keys.Clear();
		}
	}
}
