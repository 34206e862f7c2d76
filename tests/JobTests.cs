using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, as in the engine, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/* One test a job of shared/JOBS.md, through the scene that the example builds. */
public class JobTests {

	internal static Scene Start () {
		PlayerPrefs.DeleteAll ();
		UnityEngine.Screen.sleepTimeout = SleepTimeout.SystemSetting;
		return new Scene ();
	}

	/* Takes a started scene through setup to the score screen, one player a name. */
	internal static Scene ToScore (Scene scene, params string[] names) {
		scene.navigation.OnNextClicked ();
		scene.mapSetup.OnThreePlayersToggled (names.Length == 3);
		scene.mapSetup.OnFourPlayersToggled (names.Length == 4);
		scene.navigation.OnNextClicked ();
		scene.navigation.OnNextClicked ();
		for (int i = 0; i < names.Length; i++) {
			scene.Type ("Player" + (i + 1) + "Name", names [i]);
		}
		scene.navigation.OnNextClicked ();
		return scene;
	}

	/* Types planets, nebulae, trade stations and bonus for a player counted from 1. */
	internal static void TypeScores (Scene scene, int player, params string[] scores) {
		string[] rows = { "Planets", "Nebulae", "TradeStations", "Bonus" };
		for (int i = 0; i < scores.Length; i++) {
			scene.Type ("Player" + player + rows [i], scores [i]);
		}
	}

	internal static string Shown (Scene scene) {
		return scene.root.transform.Cast<Transform> ().Single (t => t.gameObject.activeSelf && t.GetComponent<IScreen> () != null).gameObject.name;
	}

	private static string PlayLabel (Scene scene) {
		return scene.mainMenu.logPlayButton.GetComponentInChildren<Text> ().text;
	}

	[Fact]
	public void MainMenuLogPlayLeadsToMapSetup () {
		Scene scene = Start ();
		Assert.Equal ("Log Play", PlayLabel (scene));
		scene.navigation.OnNextClicked ();
		Assert.Equal ("MapSetup", Shown (scene));
	}

	[Fact]
	public void BuyGameOpensTheShop () {
		Scene scene = Start ();
		TextWriter console = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		scene.mainMenu.OnBuyGameClicked ();
		Console.SetOut (console);
		Assert.Contains ("http://www.gamestudio.example/buy-small-star-empires/", output.ToString ());
	}

	[Fact]
	public void MapSetupShowsAndStoresMapAndPlayers () {
		Scene scene = Start ();
		scene.navigation.OnNextClicked ();
		scene.mapSetup.OnNextMapClicked ();
		scene.mapSetup.OnFourPlayersToggled (true);
		Assert.Equal ("SeparateGalaxies4Players", scene.mapSetup.mapImage.sprite.name);
		Assert.Equal ("Separate Galaxies", scene.mapSetup.mapTitle.text);
		Assert.Equal ("Each player starts in a galaxy of their own.", scene.mapSetup.mapDescription.text);
		scene.navigation.OnNextClicked ();
		Assert.Equal (MapType.SeparateGalaxies, GameLogManager.GetMapType ());
		Assert.Equal (4, GameLogManager.GetNumberOfPlayers ());
	}

	[Fact]
	public void VariantsToggleShowRulesAndStore () {
		Scene scene = Start ();
		scene.navigation.OnNextClicked ();
		scene.navigation.OnNextClicked ();
		scene.variants.OnWormholesToggled (true);
		scene.variants.OnOpenBordersToggled (true);
		scene.variants.OnWormholesToggled (false);
		scene.variants.OnBlackholesRulesClicked ();
		Assert.True (scene.popup.gameObject.activeSelf);
		Assert.Equal ("Blackholes rules (placeholder)", scene.popup.contentHolder.GetComponentInChildren<Text> ().text);
		scene.popup.OnOkCliked ();
		Assert.False (scene.popup.gameObject.activeSelf);
		Assert.Empty (scene.popup.contentHolder.Cast<Transform> ());
		scene.navigation.OnNextClicked ();
		Assert.Equal (new[] { VariantType.OpenBorders }, GameLogManager.GetVariants ());
	}

	[Fact]
	public void PlayersNeedEveryShownName () {
		Scene scene = Start ();
		scene.navigation.OnNextClicked ();
		scene.mapSetup.OnThreePlayersToggled (true);
		scene.navigation.OnNextClicked ();
		scene.navigation.OnNextClicked ();
		Assert.Equal (new[] { true, true, true, false }, scene.players.playerInfoHolders.Select (h => h.activeSelf));
		scene.Type ("Player1Name", "Ann");
		scene.Type ("Player3Name", "Cy");
		scene.navigation.OnNextClicked ();
		Assert.Equal ("Players", Shown (scene));
		Assert.True (scene.toast.gameObject.activeSelf);
		Assert.Equal ("Please input all fields", scene.toast.content.text);
		scene.Type ("Player2Name", "Bob");
		scene.navigation.OnNextClicked ();
		Assert.Equal ("Score", Shown (scene));
		Assert.Equal ("Bob", GameLogManager.GetPlayerName (1));
	}

	[Fact]
	public void LiveScoringUpdatesTotalsWinnerAndDrawers () {
		Scene scene = ToScore (Start (), "Ann", "Bob");
		ScoreController score = scene.score;
		Assert.Equal (DateTime.Now.ToString ("dd.MM.yyyy"), score.dateText.text);
		Assert.Equal ("Regular Galaxy", score.mapTypeText.text);
		Assert.Equal ("None", score.variantsText.text);
		Assert.Equal ("Bob - Pern Conglomerate", score.playerNameHeaders [1].text);
		Assert.Equal (SleepTimeout.NeverSleep, UnityEngine.Screen.sleepTimeout);

		TypeScores (scene, 1, "5", "3", "2", "1");
		scene.Type ("Player2Planets", "12");
		Assert.Equal (new[] { "11", "12" }, score.playerTotalScoresTexts.Take (2).Select (t => t.text));
		Assert.Equal ("Bob", score.winnerText.text);
		Assert.Equal ("12", score.winningScoreText.text);
		Assert.Equal ("Race2", score.raceImage.sprite.name);
		Assert.False (score.playerScores [0].activeSelf);
		Assert.True (score.playerTotalDrawers [0].activeSelf);
		Assert.True (score.playerScores [1].activeSelf);
		score.OnFirstPlayerRaceClicked ();
		Assert.True (score.playerScores [0].activeSelf);
		Assert.False (score.playerTotalDrawers [0].activeSelf);

		scene.navigation.OnBackClicked ();
		Assert.Equal (SleepTimeout.SystemSetting, UnityEngine.Screen.sleepTimeout);
	}

	[Fact]
	public void CompleteLogsThePlayOnceAllFieldsAreFilled () {
		Scene scene = ToScore (Start (), "Ann", "Bob");
		TypeScores (scene, 1, "5", "3", "2", "1");
		TypeScores (scene, 2, "4", "4", "4");
		scene.navigation.OnNextClicked ();
		Assert.Equal ("Score", Shown (scene));
		Assert.Equal ("Please input all fields", scene.toast.content.text);
		Assert.Empty (GameLogManager.GetGames ().games);

		scene.Type ("Player2Bonus", "6");
		scene.navigation.OnNextClicked ();
		Assert.Equal ("MainMenu", Shown (scene));
		Assert.Equal ("Play Logged", scene.toast.content.text);
		Assert.False (GameLogManager.IsRunning ());
		Game game = Assert.Single (GameLogManager.GetGames ().games);
		Assert.Equal (new[] { "Ann", "Bob" }, game.players.Select (p => p.name));
		Assert.Equal (new[] { 4, 4, 4, 6 }, new[] { game.players [1].scorePlanets, game.players [1].scoreNebulae, game.players [1].scoreTradeStations, game.players [1].scoreBonus });
	}

	[Fact]
	public void BackCancelsThePlay () {
		Scene scene = ToScore (Start (), "Ann", "Bob");
		scene.Type ("Player1Planets", "5");
		Assert.True (GameLogManager.IsRunning ());
		scene.navigation.OnBackClicked ();
		Assert.Equal ("MainMenu", Shown (scene));
		Assert.False (GameLogManager.IsRunning ());
		Assert.Equal ("", scene.fields ["Player1Planets"].text);
		Assert.Equal ("Log Play", PlayLabel (scene));
	}

	[Fact]
	public void AGameLeftMidScoringContinuesAtTheNextStart () {
		Scene scene = Start ();
		scene.navigation.OnNextClicked ();
		scene.mapSetup.OnNextMapClicked ();
		scene.navigation.OnNextClicked ();
		scene.variants.OnWormholesToggled (true);
		scene.navigation.OnNextClicked ();
		scene.Type ("Player1Name", "Ann");
		scene.Type ("Player2Name", "Bob");
		scene.navigation.OnNextClicked ();
		Assert.Equal ("Score", Shown (scene));

		scene = new Scene ();
		Assert.Equal ("Continue", PlayLabel (scene));
		scene.navigation.OnNextClicked ();
		Assert.Equal ("Score", Shown (scene));
		Assert.Equal ("Ann - Hantal'ar Empire", scene.score.playerNameHeaders [0].text);
		Assert.Equal ("Separate Galaxies", scene.score.mapTypeText.text);
		Assert.Equal ("Wormholes", scene.score.variantsText.text);
	}

	/* Logs a two player game from the main menu. */
	internal static void LogGame (Scene scene, params string[] scores) {
		ToScore (scene, "Ann", "Bob");
		TypeScores (scene, 1, scores.Take (4).ToArray ());
		TypeScores (scene, 2, scores.Skip (4).ToArray ());
		scene.navigation.OnNextClicked ();
	}

	[Fact]
	public void HistoryListsLoggedGamesAtEveryVisit () {
		Scene scene = Start ();
		LogGame (scene, "1", "1", "1", "1", "2", "2", "2", "2");
		LogGame (scene, "9", "0", "0", "0", "1", "1", "1", "1");
		scene.navigation.OnHistoryClicked ();
		scene.navigation.OnBackClicked ();
		scene.navigation.OnHistoryClicked ();

		HistoryRow[] rows = scene.history.contentPanel.GetComponentsInChildren<HistoryRow> ();
		Assert.Equal (2, rows.Length);
		Assert.Equal (new[] { "1", "2" }, rows.Select (r => r.gameNumberText.text));
		Assert.Equal (new[] { "Bob", "Ann" }, rows.Select (r => r.winnerText.text));
		Assert.Equal (new[] { "8", "9" }, rows.Select (r => r.winningScoreText.text));
		Assert.Equal (new[] { "Race2", "Race1" }, rows.Select (r => r.winningRaceImage.sprite.name));
		Assert.Equal ("Regular Galaxy", rows [0].mapTypeText.text);
		Assert.Equal (DateTime.Now.ToString ("dd.MM.yyyy"), rows [0].dateText.text);
	}

	[Fact]
	public void ALoggedGameShowsReadOnlyAndLeavesTheGameInProgress () {
		Scene scene = Start ();
		LogGame (scene, "5", "3", "2", "1", "1", "1", "1", "1");
		ToScore (scene, "Cy", "Di");
		scene = new Scene ();
		scene.navigation.OnHistoryClicked ();
		scene.history.contentPanel.GetComponentInChildren<HistoryRow> ().OnClick ();

		ScoreController score = scene.score;
		Assert.Equal ("Score", Shown (scene));
		Assert.Equal (new[] { false, false, true }, new[] { score.cancelButton, score.completeButton, score.backButton }.Select (b => b.activeSelf));
		Assert.Equal ("Ann", score.winnerText.text);
		Assert.Equal (new[] { "11", "4" }, score.playerTotalScoresTexts.Take (2).Select (t => t.text));
		score.OnFirstPlayerRaceClicked ();
		InputField planets = scene.fields ["Player1Planets"];
		Assert.Equal ("5", planets.text);
		Assert.False (planets.interactable);

		scene.navigation.OnBackClicked ();
		Assert.Equal ("History", Shown (scene));
		Assert.True (GameLogManager.IsRunning ());
		scene.navigation.OnBackClicked ();
		scene.navigation.OnNextClicked ();
		Assert.True (score.playerScores [1].activeSelf);
		Assert.False (score.playerTotalDrawers [1].activeSelf);
	}

	[Fact]
	public void RulesShowEachPageAndOpenOnTheIntroduction () {
		Scene scene = Start ();
		RulesController rules = scene.rules;
		scene.navigation.OnRulesClicked ();
		Assert.Equal ("RulesIntroduction", rules.rulesImg.sprite.name);
		Action[] buttons = { rules.OnIntroductionClicked, rules.OnComponentsClicked, rules.OnSetupClicked, rules.OnGameplayClicked, rules.OnGameEndClicked, rules.OnVariantsClicked };
		Assert.Equal (rules.ruleSprites.Select (s => s.name), buttons.Select (button => { button (); return rules.rulesImg.sprite.name; }));
		scene.navigation.OnBackClicked ();
		scene.navigation.OnRulesClicked ();
		Assert.Equal ("RulesIntroduction", rules.rulesImg.sprite.name);
	}

	[Fact]
	public void BackGoesToTheScreenBefore () {
		Scene scene = ToScore (Start (), "Ann", "Bob");
		scene.navigation.OnBackClicked ();
		Assert.Equal ("MainMenu", Shown (scene));
		scene.navigation.OnNextClicked ();
		scene.navigation.OnNextClicked ();
		scene.navigation.OnNextClicked ();
		foreach (string screen in new[] { "Variants", "MapSetup", "MainMenu" }) {
			scene.navigation.OnBackClicked ();
			Assert.Equal (screen, Shown (scene));
		}
		scene.navigation.OnHistoryClicked ();
		scene.navigation.OnBackClicked ();
		Assert.Equal ("MainMenu", Shown (scene));
		scene.navigation.OnRulesClicked ();
		scene.navigation.OnBackClicked ();
		Assert.Equal ("MainMenu", Shown (scene));
	}

	[Fact]
	public void DeviceBackButtonQuits () {
		Scene scene = Start ();
		scene.navigation.OnRulesClicked ();
		bool quit = false;
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		Frame.Run (0.1f);
		bool quitWithoutKey = quit;
		Frame.Run (0.1f, KeyCode.Escape);
		Application.quitting -= onQuit;
		Assert.False (quitWithoutKey);
		Assert.True (quit);
	}

	[Fact]
	public void ToastFadesInAndHidesAfterOneAndAHalfSeconds () {
		Scene scene = Start ();
		Frame.Run (0.05f);
		scene.toast.Show ("Hello");
		Assert.True (scene.toast.gameObject.activeSelf);
		Assert.True (scene.toast.content.color.a < 1f);
		for (int i = 0; i < 7; i++) {
			Frame.Run (0.2f);
		}
		Assert.True (scene.toast.gameObject.activeSelf);
		Assert.Equal (1f, scene.toast.content.color.a);
		Frame.Run (0.2f);
		Assert.False (scene.toast.gameObject.activeSelf);
	}
}
