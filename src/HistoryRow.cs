using System;
using UnityEngine.UI;
using UnityEngine;
using System.Globalization;

public class HistoryRow : MonoBehaviour {

	public interface IHistoryRow {
		void OnGameClicked (Game game);
	}

	public Text gameNumberText;
	public Text mapTypeText;
	public Text dateText;
	public Text winnerText;
	public Text winningScoreText;
	public Image winningRaceImage;

	public Sprite[] raceSprites;

	private Game game;
	private IHistoryRow listener;

	/* Set ups the controls for the UI according to the given game.
	 * gameNumber - The number of the game for displaying in the UI. This should be
	 *     auto-incremented based off the number of stored games and the order
	 *     of them.
	 * game - The game to display in the UI.
	 * listener - The listener controller for telling this UI row's click action to.
	 */
	public void Setup (int gameNumber, Game game, IHistoryRow listener) {
		this.game = game;
		this.listener = listener;

		Player winner = game.GetWinner ();

		gameNumberText.text = gameNumber.ToString ();
		mapTypeText.text = MapTypeExtensions.GetString (game.map);
		// The date always uses the German short-date pattern, day.month.year, whatever the device
		// locale is.
		dateText.text = new DateTime (game.dateTicks).ToString ("d", CultureInfo.CreateSpecificCulture ("de-DE"));
		winnerText.text = winner.name;
		winningScoreText.text = winner.GetTotalScore ().ToString ();
		// The race sprite is picked by the winner's seat index, so raceSprites must follow the
		// same order as players. Player does not override Equals, so this matches the same
		// instance GetWinner returned.
		for (int i = 0; i < game.players.Count; i++) {
			if (game.players[i].Equals(winner)) {
				winningRaceImage.sprite = raceSprites[i];
			}
		}
	}

	/* Tell the history controller this history row was clicked (the whole row) */
	public void OnClick () {
		// Hands the stored game back so the listener can open its score sheet.
		listener.OnGameClicked (game);
	}
}
