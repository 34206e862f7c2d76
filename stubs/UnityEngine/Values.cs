// A stand-in for the Unity engine, written from this project's callers and not from the engine's
// source: the value types and assets the code uses. Sprites are blank placeholders with a name.
namespace UnityEngine {

	public struct Vector3 {

		public static readonly Vector3 one = new Vector3 (1f, 1f, 1f);

		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
	}

	public struct Color {

		public static readonly Color white = new Color (1f, 1f, 1f, 1f);
		public static readonly Color clear = new Color (0f, 0f, 0f, 0f);

		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Sprite : Object {

		public Sprite (string name) {
			this.name = name;
		}
	}

	/* Draws a UI graphic; only its alpha is kept. */
	public class CanvasRenderer : Component {

		internal float alpha = 1f;

		public void SetAlpha (float alpha) {
			this.alpha = alpha;
		}
	}
}
