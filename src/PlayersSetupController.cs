/*
 * Shows a name field and colour slot for each player picked at map setup. On Next, it stores each
 * name in GameLogManager by seat index.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayersSetupController : IScreen {

	public GameObject[] playerColorHolders;
	public GameObject[] playerInfoHolders;
	public InputField[] playerNameInputFields;

	public ToastController toastController;

	private int numberOfPlayersSelected;

	public override void OnPrepare () {
		numberOfPlayersSelected = GameLogManager.GetNumberOfPlayers ();

		// The loop runs over the length of playerColorHolders, so playerInfoHolders needs at least
		// as many entries.
		for (int i = 0; i < playerColorHolders.Length; i++) {
			playerColorHolders[i].SetActive(i < numberOfPlayersSelected);
			playerInfoHolders [i].SetActive (i < numberOfPlayersSelected);
		}
	}

	public override bool OnNext () {
		for (int i = 0; i < playerNameInputFields.Length; i++) {
			if (i < numberOfPlayersSelected) {
				InputField input = playerNameInputFields[i];
				// When a later field is empty, names for earlier seats are already stored before
				// the step stops.
				if (input.text.Length == 0) {
					toastController.Show ("Please input all fields");
					return false;
				}

				GameLogManager.SetPlayerName(i, input.text);
			}
		}

		return true;
	}
}
