/*
 * Runs a two-player match against a local bot instead of a networked opponent, reusing the
 * MultiplayerMatchManager flow. JoinedRoom starts a coroutine that sets the match flags, picks and
 * loads a level, then calls TryAddPlayer. TryAddPlayer adds the local player and the bot, chooses
 * who shoots first, starts EnableMatch and hands out the first turn. Shot, stop, hole and fall-out
 * events are routed by owner ID: BotID marks the bot, and every other ID counts as the local
 * player. JoinedRoom, TryAddPlayer and LoadNewLevelForNextGame act only while
 * CheckRobotMultiplayerMode finds a single MultiplayerMatchManager in the scene.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class BotMatchManager : MultiplayerMatchManager

{

    /// <summary>
    /// ID given to the local player when UserInfo.ID is empty; MyPlayer then resolves to the first
    /// entry, which is this one.
    /// </summary>
    public static string BotMatchPlayerID = "PLAYER";

    /// <summary>
    /// Owner ID of the bot's entry; BallWasShooted and BallFellOut compare against it to tell bot
    /// events from the local player's.
    /// </summary>
    public static string BotID = "ROBOT";



    /// <summary>
    /// Index of the next test level key read by GetMultiplayerTestLevelName; the simulated join
    /// resets it to 0.
    /// </summary>
    int testGameCount = 0;



	/// <summary>
	/// Pool of bot display names drawn by BotName; repeated entries are picked more often, since
	/// the draw is uniform by index.
	/// </summary>
	public string[] name = new string [] {"almoond", "Yazachi","cropkilla", "blindputter", "sidepiece", "Holdini", "annexs", "game_her", "dogadu", "ruxin", "maisemoo", "greenREADER", "cropkilla", "vectorCo", "yoursister", "Holdini", "MidnightBirdie", "WatkinsGlen", "Player3452342", "AudioExpert", "tygerwoodz", "Unleashed", "CupCupGo", "CardinalRed", "kues", "kapanS", "magicmark", "CItotheWeI", "route666", "benchy", "dmarcofur", "VeeDOK", "izmask", "saranai", "tezzmain", "exile", "lightsource", "tigerwoodds", "Player093422", "barbaliss", "pzfosat", "itjunkii", "telacube", "Alhovik", "nearbird", "Ostapius", "Gomolach", "krisdog", "bestfriend", "worrrrldwar", "memoo", "grillwealthy", "buyonegetone", "vectorCo", "Catchyup", "Holdini", "LockStock232", "WatkinsGlen", "Player746342", "SandWedgeHero", "sideline", "newbear", "phephedee", "oskithebear", "kidsgame", "ryuchen", "Player843249", "agentseven", "dtsagent9", "roughrider9", "badassegg", "VeeDOK", "MusicAndPets", "golfhustler", "JediPutter", "fairwayfox", "wwtwd", "polishdude", "Player644422", "alicat", "FisterRobot", "timbOsLice", "BunkerBuddy", "buckwheats", "FloStep", "madd74", "TheOwner", "silverbean", "BeerInMyBelly", "mmerial49", "peedunky", "javahoosier", "frijolin", "kputtz", "Gupperz", "imthedogtor", "TUXPANDA"};



    /// <summary>
    /// Returns the first entry whose ID equals UserInfo.ID. When UserInfo.ID is empty it returns
    /// the first entry, or null if the list is empty.
    /// </summary>
    public override PlayerInMatch MyPlayer

    {

        get { 

            for (int i = 0; i < players.Count; i++)

            {

                if (players[i].playerServerId == UserInfo.ID || string.IsNullOrEmpty(UserInfo.ID))

                    return players[i];

            }



            return null;

        }

    }

    public override PlayerInMatch OtherPlayer

    {

        get {

            for (int i = 0; i < players.Count; i++)

            {

                // Any entry but MyPlayer's, so the bot with its non-empty BotID, also when the local
                // player is kept under BotMatchPlayerID.
                if (string.IsNullOrEmpty(players[i].playerServerId)==false && players[i] != MyPlayer)

                    return players[i];

            }



            return null;

        }

    }





    /// <summary>
    /// Waits one frame, then fills in test match info if no match type is set and the
    /// TestMultiplayer flag is on.
    /// </summary>
    IEnumerator Start()

    {

        yield return null;

        if (MatchInfo.LastMatchTypeId < 1 && EPrefs.GetBool(MGConst.TestMultiplayer))

        {

            PopulateTestMatchInfo();

        }

    }



	/// <summary>
	/// Starts the simulated join only when this is the sole match manager in the scene.
	/// </summary>
	public override void JoinedRoom ()

	{

        if (CheckRobotMultiplayerMode())

            SimulateBotJoinedRoom();

	}



    public void SimulateBotJoinedRoom()

    {

        StartCoroutine(SimulateBotJoinedRoom_CR());

    }

    /// <summary>
    /// Waits a frame before touching any state, then registers this as the active MatchManager and
    /// marks the match as a bot match.
    /// </summary>
    IEnumerator SimulateBotJoinedRoom_CR()

    {

        yield return null;



        MatchManager.Instance = this;



        MatchInfo.IsBotMatch = true;

        MultiplayerMatchManager.IsRobotManager = true;



        // Falls back to BotMatchPlayerID so the local entry still has a non-empty ID distinct from
        // BotID.
        string playerID = string.IsNullOrEmpty(UserInfo.ID) ? BotMatchPlayerID : UserInfo.ID;




        // A match type below 1 means none was chosen, so test info picks one.
        if (MatchInfo.LastMatchTypeId < 1)

        {

            PopulateTestMatchInfo();

        }

        
        if (PhotonNetwork.isMasterClient == true)
        {
            Debug.Log("------I'M NOT THE MASTER CLIENT!!!!!-----");
        }

        // On a restart, a fresh unused level of the same match type replaces the last one.
        if (RestartMatchLogic.RestartIsStarted)

        {

            var randomLevelToLoad = MatchInfo.GetMatch(MatchInfo.LastMatchTypeId).GetRandomUnusedLevel();

            MatchInfo.LastLevelLocation = randomLevelToLoad.location;

            MatchInfo.LastLevelNumber = randomLevelToLoad.levelString;

        }



        MatchInfo.IsBotMatch = true;



        // With test levels on, the counter restarts so this first load uses the MP_LevelTest0 key.
        if (EPrefs.GetBool(MGConst.UseMultiplayerTestLevels))

        {

            testGameCount = 0;

            LevelsManager.Instance.LoadNewlevel(MatchInfo.LevelLocation.River, GetMultiplayerTestLevelName());

        }

        else

            LevelsManager.Instance.LoadNewlevel(MatchInfo.LastLevelLocation, MatchInfo.LastLevelNumber);

        // Runs after the level load has been requested; TryAddPlayer adds the bot alongside this
        // player.
        TryAddPlayer(playerID, UserInfo.UserName, UserInfo.CurrentLP);

    }



    /// <summary>
    /// Clears match info and picks a random unused level. Range(1, 1) returns 1, so match type 1 is
    /// always used. The type is also saved under LevelType, which SkyBoxChoose reads.
    /// </summary>
    void PopulateTestMatchInfo()

    {

        MatchInfo.ClearInfo();



        var match = MatchInfo.GetMatch(UnityEngine.Random.Range(1, 1));

        var levelToLoad = match.GetRandomUnusedLevel();



        MatchInfo.LastMatchTypeId = match.matchTypeId;

        MatchInfo.LastLevelNumber = levelToLoad.levelString;

        MatchInfo.LastLevelLocation = levelToLoad.location;



        PlayerPrefs.SetInt("LevelType", match.matchTypeId);

    }



    /// <summary>
    /// Adds the local player and then the bot in one call. First-turn setup runs only when this
    /// leaves exactly two entries; a repeat call adds two more entries and skips it.
    /// </summary>
    [PunRPC]

    public override void TryAddPlayer(string playerServerId, string playerName, int playerLevel)

    {

        if (CheckRobotMultiplayerMode())

        {

            players.Add(new PlayerInMatch(playerServerId, playerName, playerLevel));

            players.Add(new PlayerInMatch(BotID, BotName(), BotValue()));

            if (players.Count == 2)

            {

                string firstPlayerID = MyPlayer.playerServerId;



                // PlayerGoesFirst keeps MyPlayer first, and RobotGoesFirst overrides that with the
                // bot. With neither flag a coin flip decides: a Random.value of 0.7 picks
                // MyPlayer, 0.3 picks the bot.
                bool changeTurn = true;

                if (EPrefs.GetBool(MGConst.PlayerGoesFirst))

                    changeTurn = false;

                if (EPrefs.GetBool(MGConst.RobotGoesFirst))

                {

                    changeTurn = false;

                    firstPlayerID = OtherPlayer.playerServerId;

                }

                if (changeTurn)

                    firstPlayerID = UnityEngine.Random.value > 0.5f ? MyPlayer.playerServerId : OtherPlayer.playerServerId;



                // Hides the room from matchmaking before the match starts.
                PhotonNetwork.room.IsVisible = false;

                // StartCoroutine runs EnableMatch up to its first yield right away, so accounts
                // are debited and the bot enabled before ChangeTurn sets the first player.
                StartCoroutine(EnableMatch());



                ChangeTurn(firstPlayerID, true);

            }

        }

    }



    /// <summary>
    /// Debits accounts, enables the scene's GolfBot and reports the opponent as found. It then
    /// waits 0.5 s in test mode, or otherwise until the avatar is updated, plus one more frame,
    /// before creating the bot ball and opening input.
    /// </summary>
    protected override IEnumerator EnableMatch()

    {

        DebitAccounts();



        var golfBot = GameObject.FindObjectOfType<GolfBot>();

        if (golfBot != null)

        {

            golfBot.EnableBot();

        }

        else

            Debug.Log("Can't Find Bot");



        ConnectingCanvas.Instance.OpponentFound();



        if (EPrefs.GetBool(MGConst.TestMultiplayer))

        {

            float time = 0.5f;

            while (time > 0)

            {

                yield return null;

                time -= Time.deltaTime;

            }

        }

        else

        {

            while (!ConnectingCanvas.IsAvatarUpdated)

            {

                yield return null;

            }

        }



        yield return null;



        BallsManager.Instance.CreateEnemyBall(BotBallSkin(), BotAimPointer());



        MatchManager.MatchIsPlayed = true;

        GameInputController.IsEnabled = true;

        // Win logic is built from both players, so it relies on TryAddPlayer having already added
        // them.
        matchWinningLogic = new MultiplayerLogic(MyPlayer, OtherPlayer);



        // Both balls return to each player's last safe position.
        BallsManager.MyBall.ResetBallPostiton(MyPlayer.lastSafeBallPosition);

        BallsManager.OtherBall.ResetBallPostiton(OtherPlayer.lastSafeBallPosition);



        if (MatchManager.ItIsMyTurn)

            CameraManager.Instance.RequestOwnership();



        ConnectingCanvas.Instance.ShowCanvas(false);



        if (MatchInfo.LastMultiplayerType == MatchInfo.MultiplayerType.tournament)

            TournamentMatchTimer.StartTimer();



        SendBoosterUsage();

    }



    /// <summary>
    /// Ignores a soft change to the player who already has the turn. Otherwise, if the current
    /// player's ball is holed and the shot counts differ, the turn goes to the other player
    /// whatever was asked. Example: holed in 3 shots against the bot's 5 gives a difference of 2,
    /// so the bot gets the turn.
    /// </summary>
    public override void ChangeTurn(string newPlayerId, bool hardChange)

    {

        if (!hardChange && MultiplayerMatchManager.CurrentPlayerID == newPlayerId)

        {

            return;

        }



        int shotDifference = Mathf.Abs(MyPlayer.playerShots - OtherPlayer.playerShots);



        if (MultiplayerMatchManager.CurrentPlayerID == MyPlayer.playerServerId)

        {

            if (MyPlayer.playerBallInHole && (shotDifference >= 1))

                newPlayerId = OtherPlayer.playerServerId;

        }

        else

        {

            shotDifference = Mathf.Abs(OtherPlayer.playerShots - MyPlayer.playerShots);

            if (OtherPlayer.playerBallInHole && (shotDifference >= 1))

                newPlayerId = MyPlayer.playerServerId;

        }



        CameraManager.Instance.RequestOwnership();

        // After the new ID is set, only the incoming player's ball is reset to its last safe spot.
        // The turn timer then restarts before listeners hear of the change.
        MultiplayerMatchManager.CurrentPlayerID = newPlayerId;



        if (MultiplayerMatchManager.CurrentPlayerID == MyPlayer.playerServerId)

        {

            BallsManager.MyBall.ResetBallPostiton(MyPlayer.lastSafeBallPosition);

        }

        else

            BallsManager.OtherBall.ResetBallPostiton(OtherPlayer.lastSafeBallPosition);



        RestartTimer();



        if (MatchManager.onTurnChanged != null)

            MatchManager.onTurnChanged();

    }



    /// <summary>
    /// Empty, so this manager writes nothing to the Photon stream and reads nothing from it.
    /// </summary>
    [PunRPC]

    public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)

    {

    }



    /// <summary>
    /// Credits the shot to whoever fired it, with any ID other than BotID counting as the local
    /// player. The turn timer is read first and added to that player's shot time, and their skip
    /// count clears. Further hits and timer counting then stop until the turn changes.
    /// </summary>
    public override void BallWasShooted(string playerServerId, Vector3 shotVector, bool isChip)

    {

        float shotTime = (float)turnTimer;

        if (playerServerId != BotID)

        {

            MyPlayer.lastSafeBallPosition = BallsManager.MyBall.LastSafePosition;

            MyPlayer.playerShots++;



            AddTimeForShot(MyPlayer, shotTime);



            myPlayerSkips = 0;

        }

        else

        {

            OtherPlayer.lastSafeBallPosition = BallsManager.OtherBall.LastSafePosition;

            OtherPlayer.playerShots++;



            AddTimeForShot(OtherPlayer, shotTime);



            otherPlayerSkips = 0;

        }



        MatchManager.BallCanBeHit = false;



        shouldCountTimer = false;

    }



    public override void BallStoppedMoving(string ownerServerId)

    {

        ActionAfterBallWasStopped(ownerServerId);

    }



    public override void BallFellInHole(string ownerServerId)

    {

        ActionAfterBallFellInHole(ownerServerId);

    }



    /// <summary>
    /// For the bot's ball, the scene's GolfBot is told first; the shared fall-out handling then
    /// runs for either owner.
    /// </summary>
    public override void BallFellOut(string ownerServerId)

    {

        if (ownerServerId == BotID)

        {

            var golfBot = GameObject.FindObjectOfType<GolfBot>();

            if (golfBot != null)

            {

                golfBot.HandleBallFellOut(ownerServerId);

            }

        }



        ActionAfterBallFellOut(ownerServerId);

    }





    /// <summary>
    /// Loads the next game's level and resets both players' hole flag, shot count, shot time and
    /// safe position to the start point. Only the master client restarts the timer and gives the
    /// first turn to MyPlayer through a hard change.
    /// </summary>
    [PunRPC]

    protected override void LoadNewLevelForNextGame(int location, string levelString)

    {



        if (CheckRobotMultiplayerMode())

        {

            MatchInfo.LastLevelNumber = levelString;

            // With test levels on, the passed level is ignored and the next test key is used,
            // although LastLevelNumber has already taken levelString.
            if (EPrefs.GetBool(MGConst.UseMultiplayerTestLevels))

            {

                LevelsManager.Instance.LoadNewlevel(MatchInfo.LevelLocation.River, GetMultiplayerTestLevelName());

            }

            else

                LevelsManager.Instance.LoadNewlevel((MatchInfo.LevelLocation)location, levelString);



            BallsManager.MyBall.RepositionToStartingPoint();

            BallsManager.OtherBall.RepositionToStartingPoint();



            MyPlayer.playerBallInHole = false;

            OtherPlayer.playerBallInHole = false;



            MyPlayer.playerShots = 0;

            OtherPlayer.playerShots = 0;



            MyPlayer.timePerShots = 0;

            OtherPlayer.timePerShots = 0;



            MyPlayer.lastSafeBallPosition = BallBehaviour.startingPosition;

            OtherPlayer.lastSafeBallPosition = BallBehaviour.startingPosition;



            CameraManager.Instance.ResetCamera();



            if (PhotonNetwork.isMasterClient == true)

            {

                RestartTimer();



                shouldCountTimer = true;



                MatchManager.MatchIsPlayed = true;

                MatchManager.BallCanBeHit = true;

                GameInputController.IsEnabled = true;



                ChangeTurn(MyPlayer.playerServerId, true);

            }



            MatchEndedCanvas.Instance.ShowDrawWindow(false);

            MatchEndedCanvas.Instance.ShowWinWindow(false);

        }

    }



    public override void StartNextGame()

    {

        base.StartNextGame();

    }



    public override void RestartTimer()

    {

        base.RestartTimer();

    }



   

    /// <summary>
    /// With probability 0.4 a skin from 0 to 15 is drawn, since Range's int upper bound is
    /// exclusive; otherwise the skin is 0.
    /// </summary>
    public int BotBallSkin()

    {

        int skinID = 0;

        if (UnityEngine.Random.value < 0.4f)

        {

            skinID = UnityEngine.Random.Range(0, 16);

        }



        return skinID;

    }

    /// <summary>
    /// Always 0, so the bot uses aim pointer 0.
    /// </summary>
    public int BotAimPointer()

    {

        return 0;

    }





    string BotName()

    {

        return name[UnityEngine.Random.Range(0, name.Length)];

    }



    /// <summary>
    /// Bot level from 1 to 14; the int upper bound is exclusive.
    /// </summary>
    int BotValue()

    {

        return UnityEngine.Random.Range(1, 15);

    }



    /// <summary>
    /// Maps the counter to test keys 0 to 4, then increments it. From the sixth call on, the
    /// default MP_LevelTest0 key is returned. Example: a counter of 2 returns MP_LevelTest2 and
    /// leaves the counter at 3.
    /// </summary>
    string GetMultiplayerTestLevelName()

    {

        string level = EPrefs.GetString(MGConst.MP_LevelTest0);

        switch (testGameCount)

        {

            case 0:

                level = EPrefs.GetString(MGConst.MP_LevelTest0);

                break;

            case 1:

                level = EPrefs.GetString(MGConst.MP_LevelTest1);

                break;

            case 2:

                level = EPrefs.GetString(MGConst.MP_LevelTest2);

                break;

            case 3:

                level = EPrefs.GetString(MGConst.MP_LevelTest3);

                break;

            case 4:

                level = EPrefs.GetString(MGConst.MP_LevelTest4);

                break;

        }

        testGameCount++;

        Debug.Log("Level to Launch: " + level);

        return level;

    }



    /// <summary>
    /// True when at most one active MultiplayerMatchManager, this one included, is in the scene.
    /// </summary>
    bool CheckRobotMultiplayerMode()
    {
        bool isFirstInstanceOfManager = true;
        if (GameObject.FindObjectsOfType<MultiplayerMatchManager>().Length > 1)
        {
            isFirstInstanceOfManager = false;
        }
        return isFirstInstanceOfManager;
    }



    /// <summary>
    /// Overridden to do nothing.
    /// </summary>
    [PunRPC]

    public override void RemoveRobotMode()

    {

        return;

    }

}
