/*
 * Main menu screen: the log-play button reads Continue while a game log is running and Log Play
 * otherwise, Next always proceeds, and the buy button opens an external web page.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuConroller : IScreen {

	public Button logPlayButton;

	public void OnBuyGameClicked () {
		Application.OpenURL ("http://www.gamestudio.example/buy-small-star-empires/");
	}

	public override void OnPrepare () {
		if (GameLogManager.IsRunning()) {
			logPlayButton.GetComponentInChildren<Text>().text = "Continue";
		} else {
			logPlayButton.GetComponentInChildren<Text>().text = "Log Play";
		}
	}

	public override bool OnNext () {
		return true;
	}
}
