/*
 * Keeps a tournament match clock shared by every client in the room. StartTimer writes the current
 * PhotonNetwork.time into a room property, and each client reads it back through the
 * room-properties callback as startTime. Update then derives the elapsed time and, once the limit
 * passes, calls onTimeIsOver on the master client. If the network is not ready, StartTimer sets a
 * retry flag that Update polls every frame. Awake resets the static state for each new scene.
 */
using UnityEngine;

public class TournamentMatchTimer : MonoBehaviour
{
	const string tournamentTimeKey = "ttime";

	double startTime;

	static bool shouldTryToStartTimerAgain;

	static bool timerWasStarted;
		
	double timeLimit = 300.0; // Seconds
 
	double oldTime;

	public static System.Action onTimeIsOver;

  public static double time;

  public bool timerCanBeUsed
  {
    get
    {
      return timerWasStarted;
    }
  }

	void Awake()
	{
		shouldTryToStartTimerAgain = false;
		timerWasStarted = false;
		time = 0;
		oldTime = 0;
	}

  /// <summary>
  /// Starts the timer.
  /// </summary>
  public static void StartTimer()
  {
	  if (MatchInfo.LastMultiplayerType != MatchInfo.MultiplayerType.tournament) 
      return;
	
	  timerWasStarted = false;

	  // Without a connection or network time, the start time can't be shared, so Update keeps
	  // retrying each frame.
	  if (PhotonNetwork.time == 0 || !PhotonNetwork.connected)
	  {
      shouldTryToStartTimerAgain = true;
      return;
	  }
  
	  shouldTryToStartTimerAgain = false;
	  timerWasStarted = true;
	  
    ExitGames.Client.Photon.Hashtable ht = new ExitGames.Client.Photon.Hashtable();
    ht[tournamentTimeKey] = PhotonNetwork.time;
    PhotonNetwork.room.SetCustomProperties(ht, null, false);
    time = 0;
	}

	public void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
	{
		if (propertiesThatChanged.ContainsKey(tournamentTimeKey))
		{
			startTime = (double)propertiesThatChanged[tournamentTimeKey];
			timerWasStarted = true;
		}
	}

	public void OnMasterClientSwitched(PhotonPlayer newMasterClient)
	{
		// A new master restarts the clock only if no start time was ever recorded in the room.
		if (!PhotonNetwork.room.customProperties.ContainsKey(tournamentTimeKey))
			StartTimer();
	}

	void Update()
	{
		if (shouldTryToStartTimerAgain)
		{
			StartTimer();
			return;
		}

		if (timerCanBeUsed)
		{
			// With startTime 100 and network time 160, time becomes 60 and 240 s remain; when
			// network time hasn't advanced since the last frame, frame deltas extrapolate instead.
			if (oldTime != PhotonNetwork.time - startTime)
			{
				time = PhotonNetwork.time - startTime;
				oldTime = time;
			}
			else
			{
				time += Time.deltaTime;
			}

			double leftTime = timeLimit - time;

			if (leftTime <= 0)
{ 
        // Clearing the flag stops Update from counting, so onTimeIsOver is raised only once.
        timerWasStarted = false;

				if (PhotonNetwork.isMasterClient && onTimeIsOver != null)
					onTimeIsOver();
			}
		}
	}


}
