/*
 * Shows a copy of the given content inside contentHolder. OK destroys every copy there and hides
 * the popup, so repeated Show calls stack copies until OK is pressed.
 */
using UnityEngine;

public class PopupController : MonoBehaviour {

	public RectTransform contentHolder;

	public void Show(RectTransform content) {
		RectTransform contentInstance = (RectTransform) Instantiate (content, contentHolder.position, contentHolder.rotation);
		contentInstance.SetParent (contentHolder);

		gameObject.SetActive (true);
	}

	public void OnOkCliked() {
		foreach (Transform child in contentHolder) {
			Destroy(child.gameObject);
		}

		gameObject.SetActive (false);
	}
}
