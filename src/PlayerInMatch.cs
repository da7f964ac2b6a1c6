/*
 * Holds one player's match state: identity, level, shot count, wins, whether the ball is in the
 * hole, and the last safe ball position, which every constructor starts at
 * BallBehaviour.startingPosition.
 */
using UnityEngine;

[System.Serializable]
public class PlayerInMatch {

	public bool playerBallInHole;
	public string playerServerId;
	public string playerName;
	public int playerLevel;
	public int playerShots;
	public float timePerShots;
	public int gamesWon;
	public Vector3 lastSafeBallPosition;

	/// <summary>
	/// The parameterless form leaves both strings empty rather than null.
	/// </summary>
	public PlayerInMatch() {
		playerName = string.Empty;
		playerServerId = string.Empty;
		playerLevel = 0;
		playerShots = 0;
		timePerShots = 0;
		gamesWon = 0;
		playerBallInHole = false;
		lastSafeBallPosition = BallBehaviour.startingPosition;
	}

	public PlayerInMatch (string playerServerId, string playerName)
	{
		this.playerName = playerName;
		this.playerServerId = playerServerId;
		playerLevel = 0;
		playerShots = 0;
		timePerShots = 0;
		gamesWon = 0;
		playerBallInHole = false;
		lastSafeBallPosition = BallBehaviour.startingPosition;
	}

	/// <summary>
	/// Runs the two-argument constructor first, then overrides only the level.
	/// </summary>
	public PlayerInMatch (string playerServerId, string playerName, int playerLevel) : this(playerServerId, playerName)
	{
		this.playerLevel = playerLevel;
	}

}
