/*
 * Holds static match-session state and the catalogue of match types. The static constructor loads
 * the MatchTypes JSON text asset the first time MatchInfo is used. It splits the entries into
 * one-vs-one and tournament lists of Match objects. Each Match parses its comma-separated level
 * list and hands out levels at random, without repeats, until all of them have been used.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SimpleJSON;

public static class MatchInfo
{
	public const string matchLocation1Name = "Desert";
	public const string matchLocation2Name = "Beach";
	public const string matchLocation3Name = "River";
	public const string matchLocation4Name = "Castle";
	public const string matchLocation5Name = "Space";
	public enum MultiplayerType { oneVsOne, tournament, singlePlayer, holeOne, threeStar  };
	/// <summary>
	/// Values start at 1 (River=1 through None=6), so an enum left at its default of 0 is none of
	/// these names. Match finds a location by comparing names against the constants above, not by
	/// this numbering.
	/// </summary>
	public enum LevelLocation {River=1, Beach, Desert, Castle, Space, None}
	public enum TournamentStage { START, SEMI_FINAL, FINAL, PRIZE };

	public static MultiplayerType LastMultiplayerType;
	public static string LastRoomName;
	public static int LastLevelIndex;
	public static int LastMatchId;
	public static int LastMatchTypeId;
	public static LevelLocation LastLevelLocation;
	public static string LastLevelNumber;
	public static TournamentStage CurrentTournamentStage;
	public static string TournamentRoomName;
	public static string TournamentMatchRoomName;
	public static bool IsBotMatch;

	public static List<Match> oneVsOneMatches;
	public static List<Match> tournamentMatches;

	// The match types ship with the game (Resources/MatchTypes).
	static MatchInfo()
	{
		ParseMatchTypes(JSON.Parse(UnityEngine.Resources.Load<UnityEngine.TextAsset>("MatchTypes").text));
	}

	public static bool ItIsSingleplayer{
		get{return LastMultiplayerType == MultiplayerType.singlePlayer;}
	}

	public static int MaxNumberOfMatches{
		get
		{
			if(LastMultiplayerType == MultiplayerType.tournament || LastMultiplayerType == MultiplayerType.oneVsOne)return 3;
			else return 0;
		}
	}

	public static void ClearInfo()
	{
		LastRoomName = string.Empty;

		RestartMatchLogic.RestartIsStarted = false;
	}

	/// <summary>
	/// Searches one-vs-one entries before tournament ones and returns the first with the given id,
	/// or null if none has it. With a duplicate id, the one-vs-one entry wins.
	/// </summary>
	public static Match GetMatch(int matchTypeId){
		List<Match> matches = new List<Match>(oneVsOneMatches);
		matches.AddRange(tournamentMatches);

		return GetMatch(matches, matchTypeId);
	}

	private static Match GetMatch(List<Match> matches, int matchTypeId){
		if(matches == null)return null;

		for(int i = 0; i < matches.Count; i++)
		{
			if(matches[i].matchTypeId == matchTypeId)
			{
				return matches[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Entries 0 to 4 become one-vs-one matches and entries 5 to 7 become tournament matches, so
	/// the JSON array must hold at least eight entries in that order.
	/// </summary>
	public static void ParseMatchTypes(JSONNode node){
		oneVsOneMatches = new List<Match> ();
		for (int i = 0; i < 5; i++) {
			oneVsOneMatches.Add (new Match (node, i));
		}

		tournamentMatches = new List<Match> ();
		for (int i = 5; i < 8; i++) {
			tournamentMatches.Add (new Match (node, i));
		}
	}
}

[Serializable]
public class Match
{
	public int matchTypeId { get; private set; }
	public int price { get; private set; }
	public int winningPrize { get; private set; }
	public List<LevelToLoad> levels { get; private set; }
	public List<LevelToLoad> unusedLevels { get; private set; }

	public Match(JSONNode node, int index)
	{
		matchTypeId = node[index]["id"].AsInt;
		price = node[index]["coins"].AsInt;
		winningPrize = node[index]["prize"].AsInt;

		levels = new List<LevelToLoad> ();
		string[] levelStrings = node[index]["levels"].Value.Split (new char[] { ',' });
		for (int i = 0; i < levelStrings.Length; i++)
		{
			LevelToLoad level = new LevelToLoad ();
			// Stripping digits and underscores gives the location, so "Beach_03" becomes "Beach".
			// A name that matches no constant leaves location at its default of 0.
			string locationName = Regex.Replace (levelStrings[i], "[\\d_]", string.Empty);
			switch (locationName)
			{
			case MatchInfo.matchLocation1Name:
				level.location = MatchInfo.LevelLocation.Desert;
				break;
			case MatchInfo.matchLocation2Name:
				level.location = MatchInfo.LevelLocation.Beach;
				break;
			case MatchInfo.matchLocation3Name:
				level.location = MatchInfo.LevelLocation.River;
				break;
			case MatchInfo.matchLocation4Name:
				level.location = MatchInfo.LevelLocation.Castle;
				break;
			case MatchInfo.matchLocation5Name:
				level.location = MatchInfo.LevelLocation.Space;
				break;
			}
			level.levelString = levelStrings[i];
			levels.Add (level);
		}

		RefreshUnusedLevels ();
	}

	/// <summary>
	/// Draws without replacement. With three levels, three calls return each level once in random
	/// order, and the fourth call refills the pool and starts again. The empty check keeps the
	/// refill-and-recurse path from looping forever.
	/// </summary>
	public LevelToLoad GetRandomUnusedLevel()
	{
		if (levels.Count == 0)
			return new LevelToLoad ();

		if (unusedLevels.Count > 0)
		{
			int randomIndex = UnityEngine.Random.Range (0, unusedLevels.Count);
			LevelToLoad level = unusedLevels[randomIndex];
			unusedLevels.RemoveAt (randomIndex);
			return level;
		}

		RefreshUnusedLevels ();
		return GetRandomUnusedLevel ();
	}

	private void RefreshUnusedLevels()
	{
		unusedLevels = new List<LevelToLoad> ();
		for (int i = 0; i < levels.Count; i++)
		{
			unusedLevels.Add (levels[i]);
		}
	}
}
