using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/* Controller for the toast popup that says things like "Game logged",
 * "Please input all fields".
 */
public class ToastController : MonoBehaviour {

	private const float StartAlpha = 0f;
	private const float EndAlpha = 1f;
	private const float AnimationDuration = 0.2f;
	private const float ToastDuration = 1.5f;

	public Text content;

	/* Displays the toast popup with the given text string. */
	public void Show(string text) {
		content.text = text;
		gameObject.SetActive(true);
		
		// Reset alpha and animate the background and text to full opacity (1)
		content.color = new Color (content.color.r, content.color.g, content.color.b, StartAlpha);
		// A toast shown again restarts its fade and its time on screen.
		StopAllCoroutines ();
		StartCoroutine (FadeText(content, EndAlpha, AnimationDuration));
		foreach (var image in GetComponentsInChildren<Image>()) {
			// CrossFadeAlpha fades from the renderer's current alpha, so the alpha is set to
			// StartAlpha first.
			image.GetComponent<CanvasRenderer>().SetAlpha(StartAlpha);
			image.CrossFadeAlpha (EndAlpha, AnimationDuration, false);
		}
		
		// Hide the popup after ToastDuration
		CancelInvoke ("HideToast");
		Invoke("HideToast", ToastDuration);
	}
	
	/* This is just a simple coroutine for smoothly fading the alpha channel of the toast. */
	private IEnumerator FadeText (Text text, float target, float duration)
	{
		float totalChange = target - text.color.a;
		// Linear rate. Fading from 0 to 1 over 0.2 s is 5 per second, about 0.083 per frame at 60
		// fps.
		float changePerSecond = totalChange / duration;
		
		float totalTime = 0f;
		while (totalTime < duration)
		{
			totalTime += Time.deltaTime;

			float increment = Time.deltaTime * changePerSecond;
			text.color = new Color (text.color.r, text.color.g, text.color.b, text.color.a + increment);
			yield return new WaitForEndOfFrame();
		}
		
		// The last frame can overshoot or fall short, so the alpha snaps to the exact target.
		text.color = new Color (text.color.r, text.color.g, text.color.b, target);
		
		yield break;
	}

	private void HideToast() {
		gameObject.SetActive (false);
	}
}
