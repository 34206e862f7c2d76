/*
 * Lists every stored game as a clickable row under contentPanel and hands a clicked row's game to
 * the navigation controller, which shows it on the score screen.
 */
using UnityEngine;

public class HistoryController : IScreen, HistoryRow.IHistoryRow {

	public RectTransform contentPanel;
	public RectTransform rowPrefab;
	public NavigationController navigationController;

	public override void OnPrepare () {
		// Remove all previous history rows
		foreach (Transform row in contentPanel) {
			Destroy (row.gameObject);
		}

		// Assemble the previous games list.
		Games games = GameLogManager.GetGames ();
		// Rows are numbered from 1 in stored order, so the first game in the list is shown as game
		// 1.
		int gameNumber = 0;
		foreach (Game game in games.games) {
			RectTransform row = (RectTransform) Instantiate (rowPrefab, contentPanel.position, contentPanel.rotation);
			row.SetParent (contentPanel);
			HistoryRow historyRow = row.GetComponent<HistoryRow>();
			historyRow.Setup(++gameNumber, game, this);
			row.localScale = Vector3.one;
		}
	}

	public override bool OnNext () {
		return true;
	}

	public void OnGameClicked (Game game) {
		navigationController.ShowScoreForGame (game);
	}
}
