/*
 * Awake keeps one instance across scenes. After InitDelay, Start polls UserInfo.ID and hands it to
 * ELVONOInitializer.Init. LaunchElvono waits, retries login if the SDK isn't connected, and syncs
 * the nick from PlayFab to ELVONO. Then it opens the chat UI or an offline popup. Listeners react
 * to the chat closing and to rooms becoming active.
 */
using System.Collections;
using UnityEngine;
using PlayFab;
using ELVONO;
using ELVONO.Requests;
using ELVONO.Models;
using ELVONO.UI.Core;

/// <summary>
/// Persistent singleton that logs into ELVONO once PlayFab has given the user an ID, opens the chat
/// UI, and keeps the nickname in sync with PlayFab.
/// </summary>
public class ElvonoManager : MonoBehaviour
{

    public static ElvonoManager Instance;
    public GameObject buttonChatButton;
    public ELVONO.Models.ELVONORoom ActiveRoom;
    private bool m_IsLoggedIn;
    public bool InitOnStart = true;
    /// <summary>
    /// Seconds Start waits before login polling; it is used only when InitOnStart is true.
    /// </summary>
    public float InitDelay = 1f;

    private static string ELVONO_APP_ID = "YOUR_ELVONO_APP_ID";
    private static ELVONO.ELVONOEnum.FIZZSDKEnvironment SDKEnvironment = ELVONO.ELVONOEnum.FIZZSDKEnvironment.FIZZSDKProductionEnvironment;

    private string m_testUserID = "MG123456789";

    private ELVONO.UI.Demo.ServicesManager m_servicesManager;

    private const string KEY_GAME_TOKEN = "userToken";
    
    private void Awake()
    {
        // Fetched before the duplicate check, so a copy about to be destroyed also does this
        // lookup.
        this.m_servicesManager = GetComponent<ELVONO.UI.Demo.ServicesManager>();

        if (Instance != null)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    private IEnumerator Start()
    {
        if (InitOnStart)
        {
            yield return new WaitForSeconds(InitDelay);
            StartCoroutine(ElvonoLoginWithPlayFabUserID());
        }

        yield return null;
    }
    

    void OnEnable()
    {
        // Listeners are attached 0.25 s after enabling, while OnDisable removes them at once.
        Invoke("EnableElvonoListeners", 0.25f);
    }

    void OnDisable()
    {
        DisableElvonoListeners();
    }

    private IEnumerator ElvonoLoginWithPlayFabUserID()
    {
        // whether game manager has had a chance to set the game player id i.e. PlayFab Game Login
        bool shouldAttemptLogin = false;
        // Up to three checks, 2 s apart. Example: if the ID is still empty on all three, 6 s pass
        // and only a log line follows; if it is set by the second check, login starts after 2 s.
        int loginAttempts = 3;
        while (loginAttempts > 0 && !shouldAttemptLogin)
        {
            if (string.IsNullOrEmpty(UserInfo.ID))
            {
                yield return new WaitForSeconds(2);
                loginAttempts--;
            }
            else
            {
                shouldAttemptLogin = true;
            }

        }

        if (shouldAttemptLogin)
        {
            ELVONOInitializer.Init(UserInfo.ID);
        }
        else
        {
            Debug.Log($"**ELVONO** We were not able to login with playfab ID: {UserInfo.ID}");
        }

        yield return null;
    }
    
    public void LaunchElvono()
    {
        StartCoroutine(LaunchElvono_CR());
    }

    IEnumerator LaunchElvono_CR()
    {
        Debug.Log("Launching Elvono Wait");
        yield return new WaitForSeconds(1);
        bool canConnect = true;

        // Restarts the login polling and gives it 1.5 s; connection is then checked again before
        // deciding.
        if (!ELVONO.FIZZSDK.IsConnected())
        {
            Debug.Log("Probably should be trying to log back in");
            StartCoroutine(ElvonoLoginWithPlayFabUserID());
            yield return new WaitForSeconds(1.5f);
        }

        if (!ELVONO.FIZZSDK.IsConnected())
        {
            canConnect = false;
        }

        // Runs whether or not the SDK connected.
        UpdateElvonoNickOnOpen();

        if (canConnect)
        {
            ELVONO.FIZZUISDK.Instance.LaunchElvono();
            // Opening the chat always clears any open challenge exchange.
            ElvonoChallenge.Instance.InChallengeExchange = false;
        }
        else
        {
            //show pop up for no internet
            PopUpWindow.Info info = new PopUpWindow.Info
            {
                description = "Chat is unavailable.  Please check your internet connection ",
                title = "Chat Unavailable",
                type = PopUpWindow.Type.ok

            };
            PopUpsManger.Instance.ShowPopUp(info, (result) =>
            {
                Debug.Log("Close the window");
            });
        }
    }

    /// <summary>
    /// Separate start path through FIZZSDKWrapper with the class's app ID and environment; it
    /// retries only on a connection timeout and ignores other errors.
    /// </summary>
    public static void InitializeElvonoWithToken(string token)
    {
        ELVONO.FIZZSDKConfig config = ELVONO.FIZZSDKConfig.CreateWithEnvironment(token, ELVONO_APP_ID, SDKEnvironment);
        FIZZSDKWrapper.Initialize(config, (error) =>
        {
            if (error != null && error.ErrorCode == ELVONO.ELVONOEnum.ELVONOErrorCode.ErrorCodeConnectionTimeout)
            {
                InitializeElvonoWithToken(token);
            }
        });
    }

    #region ELVONO PRIVATE FUNCTIONS
    private void EnableElvonoListeners()
    {
        ELVONO.FIZZUISDK.Instance.onElvonoClose.AddListener(OnElvonoUIClose);        
        ELVONO.Events.ELVONOEvents.OnRoomActive += OnRoomActive;
    }

    private void DisableElvonoListeners()
    {
        ELVONO.FIZZUISDK.Instance.onElvonoClose.RemoveListener(OnElvonoUIClose);       
        ELVONO.Events.ELVONOEvents.OnRoomActive -= OnRoomActive;
    }

    private void OnElvonoUIClose()
    {
        // Closing the chat also ends any open challenge exchange before the nick is pushed to
        // PlayFab.
        ElvonoChallenge.Instance.InChallengeExchange = false;
        UpdateUserNameOnClose();
    }

    private void OnRoomActive(ELVONO.Models.ELVONORoom room)
    {
        // Each room that becomes active has its history fetched by ID.
        ELVONO.FIZZSDK.FetchRoomHistory(room.RoomId);
        Debug.Log("The Room Is Active should be populating");
    }
    #endregion

    private void UpdateUserNameOnClose()
    {
        Debug.Log("Updating Name on Close");
        // The ELVONO nick is the source of truth on close; its value is pushed to PlayFab. An empty
        // nick means the profile isn't ready, and the game's name stays.
        var nick = FIZZSDK.GetUserNick();
        if (string.IsNullOrEmpty(nick))
            return;
        UserInfo.UserName = nick;

        PlayFabManager.instance.UpdateDisplayName(UserInfo.UserName, null);
    }

    private void UpdateElvonoNickOnOpen()
    {
        Debug.Log("Updating Name on Open");
        var currentName = FIZZSDK.GetUserNick();


        // An empty ELVONO nick means the profile isn't ready; only a differing nick is pushed to
        // ELVONO.
        if (!string.IsNullOrEmpty(currentName) && UserInfo.UserName != currentName)
        {
            // The update's result is not checked.
            FIZZSDKWrapper.UpdateProfileNickRequest(UserInfo.UserName, (req, err) => {
            });
        }
    }

}
