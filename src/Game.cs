using System.Collections.Generic;

/* A simple extension to the MapType enum to supply a string value representation
 * of the type, which doing it through a switch in C# is not easy to do.
 */
static class MapTypeExtensions
{
	public static string GetString(this MapType mapType) {
		switch (mapType) {
			case MapType.RegularGalaxy:
				return "Regular Galaxy";
			case MapType.SeparateGalaxies:
				return "Separate Galaxies";
			case MapType.Custom:
				return "Custom";
		}

		// Fallback for any MapType value not listed above.
		return "What?!";
	}
}

/* A simple extension to the VariantType enum to supply a string value representation
 * of the type, which doing it through a switch in C# is not easy to do.
 */
static class VariantTypeExtensions {
	public static string GetString(this VariantType variantType) {
		switch (variantType) {
			case VariantType.Wormholes:
				return "Wormholes";
			case VariantType.Blackholes:
				return "Blackholes";
			case VariantType.UnexploredSystems:
				return "Unexplored Systems";
			case VariantType.OpenBorders:
				return "Open Borders";
		}

		// Fallback for any VariantType value not listed above.
		return "What?!";
	}
}


/* Represents a played game's info. This info can be serialized for usage in the history
 * pane of the app.
 * dateTicks - The starting ticks for the date that represents when the game ended and the 
 *     results were logged.
 * map - The map type that was played on for the match.
 * variants - A list of selected variants that were played for the match.
 * players - A list of players that have a name and scores for the match
 */
[System.Serializable]
public class Game {

	/// <summary>
	/// DateTime ticks, in 100-nanosecond units.
	/// </summary>
	public long dateTicks;
	public MapType map;
	public List<VariantType> variants = new List<VariantType> ();
	public List<Player> players = new List<Player> ();

	/* Returns the player with the highest score, which is the winner. */
	public Player GetWinner () {
		// Throws when the list is empty.
		Player player = players [0];
		int highestScore = 0;
		foreach (Player p in players) {
			// The comparison is strict, so a tie keeps the earlier player. If every total is 0 or
			// less, players[0] wins. Example: totals 12, 15, 15 give the second player.
			if (p.GetTotalScore () > highestScore) {
				player = p;
				highestScore = p.GetTotalScore ();
			}
		}

		return player;
	}
}

/* Encapsulates a list of played games. */
[System.Serializable]
public class Games {
	public List<Game> games = new List<Game> ();
}

/* Represents a player with its name and their scores for each scoreable
 * item in the game */
[System.Serializable]
public class Player {
	public string name = "Player";
	public int scorePlanets;
	public int scoreNebulae;
	public int scoreTradeStations;
	public int scoreBonus;

	public int GetTotalScore () {
		// Sum of the four categories, for example 5 + 3 + 2 + 1 = 11.
		return scorePlanets + scoreNebulae + scoreTradeStations + scoreBonus;
	}
}
