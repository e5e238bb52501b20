// Stands in for the Unity engine: objects, game objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }
		internal virtual bool alive => !destroyed;

		// As in Unity, a destroyed object compares equal to null and is false.
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || !a.alive, bNull = b is null || !b.alive;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object exists) => exists != null;
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();

		// Copies the whole hierarchy into the scene; Awake runs once all of it is there.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var made = new List<MonoBehaviour>();
			GameObject copy = Copy((GameObject) original, null, made);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour b in made) Scene.Send(b, "Awake");
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, List<MonoBehaviour> made) {
			var go = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				var copy = (Component) Activator.CreateInstance(c.GetType());
				// Only public fields are copied, and a field that points into the original
				// hierarchy still points there in the copy. Unity also copies serialized private
				// fields and points such references at the copies.
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) f.SetValue(copy, f.GetValue(c));
				go.Attach(copy);
				if (copy is MonoBehaviour b) made.Add(b);
			}
			foreach (Transform child in original.transform.children) Copy(child.gameObject, go.transform, made);
			return go;
		}

		// Takes effect at the end of the frame or physics step, with the children.
		public static void Destroy(Object obj) {
			// A component passed here is ignored. Unity removes that component from its object.
			if (obj is GameObject go && go) Scene.pending.Add(go);
		}

		// Live objects of the scene with a component of type T.
		public static T[] FindObjectsOfType<T>() where T : Component => Scene.All<T>().ToArray();
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;

		public GameObject(string name) : this(name, true) { }

		GameObject(string name, bool inScene) {
			this.name = name;
			this.inScene = inScene;
			if (inScene) Scene.objects.Add(this);
			transform = Attach(new Transform());
		}

		// A prefab: outside the scene, no messages, not found by Find; Instantiate copies it in.
		public static GameObject CreatePrefab(string name) => new GameObject(name, false);

		public T AddComponent<T>() where T : Component {
			T c = Attach((T) Activator.CreateInstance(typeof(T)));
			if (inScene && c is MonoBehaviour b) Scene.Send(b, "Awake");
			return c;
		}

		internal T Attach<T>(T c) where T : Component {
			c.owner = this;
			components.Add(c);
			Scene.colliders = null;
			return c;
		}

		public GameObject gameObject => this;
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

		public static GameObject Find(string name) => Scene.objects.Find(go => go.alive && go.name == name);
	}

	public class Component : Object {
		internal GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		internal override bool alive => owner.alive;
		public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
		public Rigidbody2D rigidbody2D => owner.rigidbody2D;
		public Renderer renderer => GetComponent<Renderer>();
	}

	// World position = parent's position + local position x parent's scale; rotation is not passed on to children.
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				if (value is null) return;
				value.children.Add(this);
				if (!value.gameObject.inScene && gameObject.inScene) {
					gameObject.inScene = false;
					Scene.objects.Remove(gameObject);
				}
			}
		}

		public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 position {
			get => parentTransform is null ? localPosition : parentTransform.position + Vector3.Scale(localPosition, parentTransform.lossyScale);
			set {
				if (parentTransform is null) { localPosition = value; return; }
				Vector3 d = value - parentTransform.position, s = parentTransform.lossyScale;
				localPosition = new Vector3(Over(d.x, s.x), Over(d.y, s.y), Over(d.z, s.z));
			}
		}

		static float Over(float a, float b) => b == 0 ? 0 : a / b;

		/// <summary>
		/// Only direct children with exactly this name are found. Unity also accepts a path such as
		/// "a/b".
		/// </summary>
		public Transform FindChild(string name) => children.Find(c => c.name == name);

		public void Rotate(Vector3 eulerAngles) {
			rotation = rotation * Quaternion.AngleAxis(eulerAngles.y, new Vector3(0, 1, 0))
				* Quaternion.AngleAxis(eulerAngles.x, new Vector3(1, 0, 0)) * Quaternion.AngleAxis(eulerAngles.z, new Vector3(0, 0, 1));
		}

		public void Translate(Vector3 translation) => position = position + rotation * translation;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// Runs up to the first yield now, then on in the frames after Update.
		public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public void StartCoroutine(string methodName, object value) => Scene.Run(this, (IEnumerator) Scene.Send(this, methodName, value));

		public void Invoke(string methodName, float time) => Scene.Run(this, Call(methodName, time, -1));
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Scene.Run(this, Call(methodName, time, repeatRate));

		IEnumerator Call(string methodName, float time, float repeatRate) {
			yield return new WaitForSeconds(time);
			do {
				Scene.Send(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			} while (repeatRate >= 0);
		}
	}
}
