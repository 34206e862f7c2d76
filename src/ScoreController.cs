using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Runs the score sheet in two modes: OnPrepare opens a live sheet for the game set up in
/// GameLogManager and starts its log, while ShowScoreForGame fills a read-only sheet from a stored
/// Game. SetupUI builds fresh Player objects and the shared header texts for both modes. During
/// live entry, each edited field triggers a recount of totals and the current winner. OnNext
/// validates the sheet, copies the fields into the players, saves the game and stops the log. A
/// non-null game field marks history mode.
/// </summary>
public class ScoreController : IScreen {

	public Text dateText;
	public Text mapTypeText;
	public Text variantsText;
	public Text winnerText;
	public Text winningScoreText;
	public Image raceImage;

	public Text[] playerNameHeaders;
	public GameObject[] playerScoreHolders;
	public GameObject[] playerScores;
	public Text[] playerTotalScoresTexts;
	public GameObject[] playerTotalDrawers;

	public GameObject cancelButton;
	public GameObject completeButton;
	public GameObject backButton;

	public ToastController toastController;

	public Sprite[] raceSprites;

	private int numberOfPlayersSelected;
	private List<Player> players;
	private Game game;

	public override void OnPrepare () {
		// The same date is logged and displayed, so the sheet shows exactly what will be saved.
		DateTime date = DateTime.Now;
		GameLogManager.SetDate (date);

		// A null winner clears the winner texts and race image until scores are entered.
		SetupUI (date, GameLogManager.GetNumberOfPlayers(), GameLogManager.GetPlayerName, GameLogManager.GetMapType (), GameLogManager.GetVariants (), 
		         null, 0);
		ShowHideCancelComplete (true);

		// Start up the game log now that we have an actual game play starting
		GameLogManager.Start ();
	}

	/// <summary>
	/// Navigation calls this without OnPrepare, so no log is started here. Setting game switches
	/// OnBack into history behaviour.
	/// </summary>
	public void ShowScoreForGame (Game game) {
		this.game = game;

		Player winner = game.GetWinner ();
		// Names are read from the stored game rather than from GameLogManager.
		SetupUI (new DateTime (game.dateTicks), game.players.Count, (i) => { return game.players[i].name; }, game.map, 
		         game.variants, winner.name, winner.GetTotalScore());
		ShowHideCancelComplete (false);

		for (int i = 0; i < game.players.Count; i++) {
			Player player = game.players [i];
			playerTotalScoresTexts [i].text = player.GetTotalScore ().ToString ();
			if (game.players[i].Equals(winner)) {
				SetWinningRaceImage (i);
			}

			// Child rows map to fields by order: row 0 is planets, 1 nebulae, 2 trade stations and
			// 3 bonus, and any extra rows are skipped. Fields are locked here and unlocked again
			// by ResetInputFields.
			int index = 0;
			foreach (Transform row in playerScores[i].transform) {
				InputField input = row.GetComponentInChildren<InputField>();
				input.interactable = false;

				switch (index) {
					case 0:
						input.text = player.scorePlanets.ToString();
						break;
					case 1:
						input.text = player.scoreNebulae.ToString();
						break;
					case 2:
						input.text = player.scoreTradeStations.ToString();
						break;
					case 3:
						input.text = player.scoreBonus.ToString();
						break;
				}
				index++;
			}

			playerScores[i].SetActive (false);
			playerTotalDrawers [i].SetActive (true);
		}
	}

	/// <summary>
	/// The entered text is ignored; every field is reread and all totals are recomputed. The winner
	/// test is a strict greater-than, so ties keep the earlier seat. For example, totals 12, 15, 15
	/// make seat 1 the winner with 15, and all zeros leave seat 0 shown with 0.
	/// </summary>
	public void OnScoreEditEnd (string justEnteredText) {
		CalculatePlayersScore ();

		Player winner = players[0];
		int winningScore = 0;
		int winnerPlayer = 0;
		for (int i = 0; i < players.Count; i++) {
			Player p = players [i];
			int totalScore = p.GetTotalScore ();
			playerTotalScoresTexts [i].text = totalScore.ToString ();
			if (totalScore > winningScore) {
				winner = p;
				winningScore = totalScore;
				winnerPlayer = i;
			}
		}

		winnerText.text = winner.name;
		winningScoreText.text = winningScore.ToString ();
		SetWinningRaceImage (winnerPlayer);

		// A player's rows collapse to the total only once all of their fields are filled; a partly
		// filled sheet stays open and is never reopened here.
		for (int i = 0; i < numberOfPlayersSelected; i++) {
			bool hideDrawer = true;

			foreach (Transform row in playerScores[i].transform) {
				InputField input = row.GetComponentInChildren<InputField>();
				
				if (input.text.Length == 0) {
					hideDrawer = false;
				}
			}
			if (hideDrawer) {
				playerScores[i].SetActive (false);
				playerTotalDrawers [i].SetActive (true);
			}
		}
	}

	/// <summary>
	/// Each race icon toggles its seat between the score rows and the total.
	/// </summary>
	public void OnFirstPlayerRaceClicked () {
		ShowHideDrawer (playerScores [0], playerTotalDrawers [0]);
	}

	public void OnSecondPlayerRaceClicked () {
		ShowHideDrawer (playerScores [1], playerTotalDrawers [1]);
	}

	public void OnThirdPlayerRaceClicked () {
		ShowHideDrawer (playerScores [2], playerTotalDrawers [2]);
	}

	public void OnFourthPlayerRaceClicked () {
		ShowHideDrawer (playerScores [3], playerTotalDrawers [3]);
	}

	public override void OnBack () {
		// Method is hit once when coming from play game setup, and twice when
		// going back from game history.
		if (game == null) {
			// Only a live game has a running log to stop; a history view leaves any running log
			// untouched.
			GameLogManager.Stop();
		}

		// Clearing the fields, players and game lets the next OnPrepare or ShowScoreForGame start
		// from an empty, editable sheet.
		ResetInputFields ();
		numberOfPlayersSelected = 0;
		players = null;
		game = null;
	}

	public override bool OnNext () {
		if (!isValid()) {
			toastController.Show ("Please input all fields");
			return false;
		}

		CalculatePlayersScore ();
		// The fields are cleared only after CalculatePlayersScore has copied them into players, so
		// the saved scores are kept.
		ResetInputFields ();
		GameLogManager.SaveGame (players);
		GameLogManager.Stop ();

		toastController.Show ("Play Logged");

		return true;
	}

	/// <summary>
	/// Only the active seats' rows are checked; a single empty field fails the whole sheet.
	/// </summary>
	private bool isValid () {
		for (int i = 0; i < numberOfPlayersSelected; i++) {
			foreach (Transform row in playerScores[i].transform) {
				InputField input = row.GetComponentInChildren<InputField>();
				
				if (input.text.Length == 0) {
					return false;
				}
			}
		}

		return true;
	}

	private void SetupUI (DateTime date, int playersCount, Func<int,string> getPlayerNameFunc, MapType mapType, List<VariantType> variants, 
	                      string winnerName = null, int winnerScore = 0) {
		// A new list is built on each call, so scores from an earlier sheet are dropped.
		players = new List<Player> ();

		// Setups the common texts for the date, map, and variants names.
		dateText.text = date.ToString ("d", CultureInfo.CreateSpecificCulture ("de-DE"));

		// Setup the headers with all the players, along with a default Player object
		// to keep track of the scores.
		numberOfPlayersSelected = playersCount;
		for (int i = 0; i < numberOfPlayersSelected; i++) {
			string name = getPlayerNameFunc (i);
			playerNameHeaders [i].text = name + " - " + GetRaceName (i);
			playerTotalScoresTexts [i].text = string.Empty;

			Player player = new Player ();
			player.name = name;
			players.Add (player);
		}
		// Holders beyond the player count are hidden; with three players, holder 3 is hidden.
		for (int i = 0; i < playerScoreHolders.Length; i++) {
			playerScoreHolders[i].SetActive(i < numberOfPlayersSelected);
		}

		string variantsString = string.Empty;
		// Variants are joined in list order with commas: Wormholes and OpenBorders give
		// "Wormholes, Open Borders", and an empty list shows None.
		for (int i = 0; i < variants.Count; i++) {
			variantsString += variants[i].GetString();
			if (i < variants.Count - 1) {
				variantsString += ", ";
			}
		}
		if (variantsString.Length == 0) {
			variantsString = "None";
		}
		variantsText.text = variantsString;
		mapTypeText.text = mapType.GetString ();

		// If winner info is given, the user is coming from the history, so setup the winner ui as well.
		if (winnerName != null) {
			// The race image is not set here; ShowScoreForGame sets it afterwards for the winning
			// seat.
			winnerText.text = winnerName;
			winningScoreText.text = winnerScore.ToString();
		} else {
			winnerText.text = string.Empty;
			winningScoreText.text = string.Empty;
			raceImage.sprite = null;
			raceImage.color = Color.clear;
		}
	}

	// When viewing scores for previous games in history, don't allow the cancel / complete buttons. 
	private void ShowHideCancelComplete(bool show) {
		cancelButton.SetActive (show);
		completeButton.SetActive (show);
		backButton.SetActive (!show);
	}

	private void ResetInputFields () {
		// All score slots are reset, not just the active ones; each field's text is cleared and
		// the field is made editable again.
		for (int i = 0; i < playerScores.Length; i++) {
			foreach (Transform row in playerScores[i].transform) {
				InputField input = row.GetComponentInChildren<InputField>();
				input.text = null;
				input.interactable = true;
			}
			// Unfold the rows that a filled game or the history view collapsed to the total.
			playerScores[i].SetActive (true);
			playerTotalDrawers [i].SetActive (false);
		}
	}

	/// <summary>
	/// Race names are fixed by seat index; any index above 3 yields an empty string.
	/// </summary>
	private string GetRaceName (int index) {
		switch (index) {
			case 0:
				return "Hantal'ar Empire";
			case 1:
				return "Pern Conglomerate";
			case 2:
				return "Tolarran Republic";
			case 3:
				return "Oranor Union";
		}
		return string.Empty;
	}

	private void CalculatePlayersScore () {
		// Keep track of player score totals
		for (int i = 0; i < numberOfPlayersSelected; i++) {
			Player player = players[i];
			int index = 0;
			foreach (Transform row in playerScores[i].transform) {
				InputField input = row.GetComponentInChildren<InputField>();
				string text = input.text;
				
				// Empty fields are skipped, so that score keeps its earlier value. Text that is
				// not a whole number makes int.Parse throw.
				if (text.Length != 0) {
					int value = int.Parse(text);
					switch (index) {
						case 0:
							player.scorePlanets = value;
							break;
						case 1:
							player.scoreNebulae = value;
							break;
						case 2:
							player.scoreTradeStations = value;
							break;
						case 3:
							player.scoreBonus = value;
							break;
					}
				}
				index++;
			}
		}
	}

	private void SetWinningRaceImage (int playerIndex) {
		raceImage.sprite = raceSprites [playerIndex];
		// White makes the image visible again after SetupUI turned it clear.
		raceImage.color = Color.white;
	}

	private void ShowHideDrawer (GameObject playerScore, GameObject playerTotalDrawer) {
		playerScore.SetActive (!playerScore.activeSelf);
		playerTotalDrawer.SetActive (!playerTotalDrawer.activeSelf);
	}
}
