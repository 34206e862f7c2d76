/*
 * Checks game rules two ways: on plain Game and Player objects, and on a scene driven through
 * JobTests helpers. The rules covered are winner choice on ties, map cycling and images, stored
 * variants, and saved games read back from PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/* The rules that the jobs rest on. */
public class RuleTests {

	[Fact]
	public void WinnerTieKeepsTheEarlierSeatAndAllZeroGivesTheFirst () {
		var game = new Game ();
		foreach (int total in new[] { 12, 15, 15 }) {
			game.players.Add (new Player { scorePlanets = total });
		}
		// With totals 12, 15, 15 the expected winner is seat 1, the first of the tied seats, so a
		// later seat must score strictly more to take the lead.
		Assert.Same (game.players [1], game.GetWinner ());
		game.players.ForEach (p => p.scorePlanets = 0);
		// With every total at zero the first seat is expected to win.
		Assert.Same (game.players [0], game.GetWinner ());

		// The same tie rule is checked through typed planet scores: 7, 9, 9 must name Bob, the
		// first of the two nines, and show the Race2 sprite.
		Scene scene = JobTests.ToScore (JobTests.Start (), "Ann", "Bob", "Cy");
		scene.Type ("Player1Planets", "0");
		Assert.Equal ("Ann", scene.score.winnerText.text);
		Assert.Equal ("0", scene.score.winningScoreText.text);
		scene.Type ("Player1Planets", "7");
		scene.Type ("Player2Planets", "9");
		scene.Type ("Player3Planets", "9");
		Assert.Equal ("Bob", scene.score.winnerText.text);
		Assert.Equal ("Race2", scene.score.raceImage.sprite.name);
	}

	[Fact]
	public void MapsWrapAroundBothWaysAndTheImageFollowsThePlayerCount () {
		Scene scene = JobTests.Start ();
		scene.navigation.OnNextClicked ();
		MapSetupController mapSetup = scene.mapSetup;
		// Stepping back from the first map must wrap round to the custom galaxy, and stepping
		// forward again must return to the regular one.
		mapSetup.OnPreviousMapClicked ();
		Assert.Equal ("CustomGalaxy", mapSetup.mapImage.sprite.name);
		mapSetup.OnNextMapClicked ();
		Assert.Equal ("Regular Galaxy", mapSetup.mapTitle.text);
		mapSetup.OnThreePlayersToggled (true);
		Assert.Equal ("RegularGalaxy3Players", mapSetup.mapImage.sprite.name);
		mapSetup.OnFourPlayersToggled (true);
		// Switching four players on and then three off must leave the four-player image, so
		// clearing the other toggle does not reset it.
		mapSetup.OnThreePlayersToggled (false);
		Assert.Equal ("RegularGalaxy4Players", mapSetup.mapImage.sprite.name);
	}

	[Fact]
	public void VariantsReadBackAsLastWrittenWithUnselectedOnesCleared () {
		PlayerPrefs.DeleteAll ();
		GameLogManager.SetVariants (new[] { VariantType.UnexploredSystems, VariantType.Wormholes });
		// The variants read back in the reader's own order, not in the order written, and a second
		// write drops any variant not passed again.
		Assert.Equal (new[] { VariantType.Wormholes, VariantType.UnexploredSystems }, GameLogManager.GetVariants ());
		GameLogManager.SetVariants (new[] { VariantType.Blackholes });
		Assert.Equal (new[] { VariantType.Blackholes }, GameLogManager.GetVariants ());
	}

	[Fact]
	public void TwoSavedGamesReadBackWhole () {
		// Clearing PlayerPrefs keeps saves from earlier tests out of the game list.
		PlayerPrefs.DeleteAll ();
		var dates = new[] { new DateTime (2026, 3, 1, 20, 15, 0), new DateTime (2026, 4, 2, 21, 30, 0) };
		GameLogManager.SetDate (dates [0]);
		GameLogManager.SetMapAndNumberOfPlayers (MapType.Custom, 2);
		GameLogManager.SetVariants (new[] { VariantType.OpenBorders });
		GameLogManager.SaveGame (new List<Player> { new Player { name = "Ann", scorePlanets = 1, scoreNebulae = 2, scoreTradeStations = 3, scoreBonus = 4 }, new Player { name = "Bob" } });
		GameLogManager.SetDate (dates [1]);
		GameLogManager.SetMapAndNumberOfPlayers (MapType.SeparateGalaxies, 2);
		// An empty variant array must read back as an empty list for this game, not as the first
		// game's variants.
		GameLogManager.SetVariants (new VariantType[0]);
		GameLogManager.SaveGame (new List<Player> { new Player { name = "Cy", scoreBonus = 7 }, new Player { name = "Di" } });

		List<Game> games = GameLogManager.GetGames ().games;
		Assert.Equal (dates.Select (d => d.Ticks), games.Select (g => g.dateTicks));
		Assert.Equal (new[] { MapType.Custom, MapType.SeparateGalaxies }, games.Select (g => g.map));
		Assert.Equal (new[] { VariantType.OpenBorders }, games [0].variants);
		Assert.Empty (games [1].variants);
		Assert.Equal (new[] { "Ann", "Bob", "Cy", "Di" }, games.SelectMany (g => g.players).Select (p => p.name));
		Player ann = games [0].players [0];
		Assert.Equal (new[] { 1, 2, 3, 4 }, new[] { ann.scorePlanets, ann.scoreNebulae, ann.scoreTradeStations, ann.scoreBonus });
		Assert.Equal (7, games [1].players [0].scoreBonus);
	}
}
