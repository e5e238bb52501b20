// Stands in for the Unity engine: components that only hold state (nothing is drawn or heard).
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Sprite : Object {
		// A blank placeholder with a name.
		public Sprite(string name) { this.name = name; }
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[0];
		public float startWidth, endWidth;
		public Color startColor, endColor;
		public void SetVertexCount(int count) => Array.Resize(ref positions, count);
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class Animator : Component {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioSource : Component {
		public bool mute;
		public bool isPlaying;
		/// <summary>
		/// Play only sets isPlaying here, and isPlaying never goes back to false. In Unity,
		/// isPlaying becomes false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class Camera : Component {
		public int cullingMask = -1;
	}

	public static class Debug {
		// An editor gizmo: draws nothing.
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public class HideInInspector : Attribute { }
}
