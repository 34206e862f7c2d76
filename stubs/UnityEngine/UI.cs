// A stand-in for the Unity engine's UI, written from this project's callers and not from the
// engine's source.
using System.Collections;

namespace UnityEngine.UI {

	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {

		public Sprite sprite;

		/* Fades the CanvasRenderer's alpha from where it is to alpha over duration seconds. */
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale) {
			StartCoroutine (Fade (GetComponent<CanvasRenderer> (), alpha, duration));
		}

		private IEnumerator Fade (CanvasRenderer canvasRenderer, float alpha, float duration) {
			float start = canvasRenderer.alpha;
			for (float time = 0f; time < duration; time += Time.deltaTime) {
				canvasRenderer.SetAlpha (start + (alpha - start) * time / duration);
				yield return new WaitForEndOfFrame ();
			}
			canvasRenderer.SetAlpha (alpha);
		}
	}

	public class Button : MonoBehaviour {
	}

	public class InputField : MonoBehaviour {

		private string value = "";

		/* Setting null leaves an empty text. */
		public string text {
			get { return value; }
			set { this.value = value ?? ""; }
		}

		public bool interactable = true;
	}
}
