/*
 * Keeps the current game's setup and a history of finished games in Unity PlayerPrefs, so both
 * survive between sessions. Callers store the running flag, map, player count, player names,
 * variants and a date while setting up a game. SaveGame then reads the map, variants and date back
 * from those same keys and appends a record with the given players to a JSON list kept under one
 * key. Each setter calls PlayerPrefs.Save immediately.
 */
using System;

using System.Collections.Generic;

using UnityEngine;

public static class GameLogManager
{
    private const string KEY_IS_RUNNING = "is_running";
    private const string KEY_MAP_TYPE = "map_type";
    private const string KEY_NUMBER_OF_PLAYERS = "number_of_players";
    private const string KEY_PLAYER_NAME = "player";
    private const string KEY_VARIANT = "variant";
    private const string KEY_DATE = "date";
    private const string KEY_GAMES = "games";

    public static bool IsRunning()
    {
        return PlayerPrefs.GetInt(KEY_IS_RUNNING, 0) == 1;
    }

    public static void Start()
    {
        PlayerPrefs.SetInt(KEY_IS_RUNNING, 1);
        PlayerPrefs.Save();
    }

    public static void Stop()
    {
        PlayerPrefs.SetInt(KEY_IS_RUNNING, 0);
        PlayerPrefs.Save();
    }
        
    public static void SetMapAndNumberOfPlayers(MapType mapType, int numberOfPlayers)
    {
        PlayerPrefs.SetInt(KEY_MAP_TYPE, (int) mapType);
        PlayerPrefs.SetInt(KEY_NUMBER_OF_PLAYERS, numberOfPlayers);
        PlayerPrefs.Save();
    }
        
    public static int GetNumberOfPlayers()
    {
        // Defaults to 2 players when no count has been stored.
        return PlayerPrefs.GetInt(KEY_NUMBER_OF_PLAYERS, 2);
    }

    public static MapType GetMapType()
    {
        // With no stored value GetInt returns 0, which maps to the first member, RegularGalaxy.
        return (MapType) PlayerPrefs.GetInt(KEY_MAP_TYPE);
    }

    public static void SetPlayerName(int playerNumber, string playerName)
    {
        // Each player gets its own key built from the prefix and number, e.g. player 3 is stored
        // under "player3".
        PlayerPrefs.SetString(KEY_PLAYER_NAME + playerNumber, playerName);
        PlayerPrefs.Save();
    }

    public static string GetPlayerName(int playerNumber)
    {
        // Falls back to a generated name such as "Player 3" when none was saved.
        return PlayerPrefs.GetString(KEY_PLAYER_NAME + playerNumber, "Player " + playerNumber);
    }
        
    public static void SetVariants(IList<VariantType> selectedVariants)
    {
        // Writes every enum member, so a variant missing from the list is switched off rather than
        // keeping a value from an earlier game.
        foreach (var variant in (VariantType[])Enum.GetValues(typeof(VariantType)))
        {
            SetVariant(variant, selectedVariants.Contains(variant));
        }
    }
        
    private static void SetVariant(VariantType variant, bool isOn)
    {
        // The key is the prefix plus the enum's integer, e.g. OpenBorders is stored under
        // "variant3".
        PlayerPrefs.SetInt(KEY_VARIANT + (int) variant, isOn ? 1 : 0);
        PlayerPrefs.Save();
    }
        
    public static List<VariantType> GetVariants()
    {
        var selectedVariants = new List<VariantType>();
        foreach (var variant in (VariantType[])Enum.GetValues(typeof(VariantType)))
        {
            if (IsVariantSet(variant))
                selectedVariants.Add(variant);
        }
        return selectedVariants;
    }

    public static void SetDate(DateTime date)
    {
        // ToBinary packs the ticks and DateTimeKind into one long, which is stored as decimal text
        // in a string pref.
        PlayerPrefs.SetString(KEY_DATE, date.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    public static void SaveGame(List<Player> players)
    {
        Games games;
        if (PlayerPrefs.HasKey(KEY_GAMES))
        {
            // The whole history is read, extended and rewritten as one JSON string on every save.
            games = JsonUtility.FromJson<Games>(PlayerPrefs.GetString(KEY_GAMES));
        }
        else
        {
            games = new Games();
        }
        var game = new Game
        {
            dateTicks = GetDate().Ticks,
            map = GetMapType(),
            variants = GetVariants(),
            players = players,
        };
        
        games.games.Add(game);
        PlayerPrefs.SetString(KEY_GAMES, JsonUtility.ToJson(games));
        PlayerPrefs.Save();
    }

    public static Games GetGames()
    {
        Games games;
        if (PlayerPrefs.HasKey(KEY_GAMES))
        {
            games = JsonUtility.FromJson<Games>(PlayerPrefs.GetString(KEY_GAMES));
        }
        else
        {
            games = new Games();
        }
        return games;
    }

    private static DateTime GetDate()
    {
        // Throws if SetDate was never called, because the stored text cannot then be parsed as a
        // long.
        return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(KEY_DATE)));
    }

    private static bool IsVariantSet(VariantType variant)
    {
        return PlayerPrefs.GetInt(KEY_VARIANT + (int) variant, 0) == 1;
    }
}

public enum MapType
{
    RegularGalaxy,
    SeparateGalaxies,
    Custom,
}

public enum VariantType
{
    Wormholes,
    Blackholes,
    UnexploredSystems,
    OpenBorders,
}
