/*
 * Init ensures one persistent ELVONOInitializer object exists and starts the token flow for the
 * given PlayFab ID, but only on the run that first sets the instance. InitializeElvono uses
 * _isInitializing to block overlapping runs. It drops the cached token when the stored PlayFab ID
 * differs, then either reuses the cached token or asks CloudScript for a new one. A token from
 * CloudScript is saved to PlayerPrefs before InitializeElvonoSDK gets it, so a later start with
 * the same ID skips CloudScript. InitializeElvonoSDK builds the SDK config and calls itself again
 * after a connection timeout.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.Json;
using UnityEngine;
using ELVONO.Models;
using ELVONO.UI.Core;
using ELVONO;
using ELVONO.ELVONOEnum;

/// <summary>
/// Gets a ELVONO user token from a PlayFab CloudScript, caches it in PlayerPrefs per PlayFab ID, and
/// starts the ELVONO SDK with it.
/// </summary>
public class ELVONOInitializer : MonoBehaviour
{
	#region Private
	/// static instance of this class
	private static ELVONOInitializer instance;
    private const string AppId = "YOUR_ELVONO_APP_ID";
    private const FIZZSDKEnvironment SDKEnvironment = FIZZSDKEnvironment.FIZZSDKProductionEnvironment;

    /// <summary>
    /// CloudScript function called with a single parameter object shaped like { playfab_id }.
    /// </summary>
    private const string KEY_CLOUDSCRIPT_FUNC_NAME = "handleFetchElvonoToken";
	/// <summary>
	/// The error keys and KEY_ELVONO_TOKEN are read from the CloudScript result; KEY_ELVONO_TOKEN
	/// and KEY_PLAYFAB_ID also name the PlayerPrefs entries.
	/// </summary>
	private const string KEY_ERROR_CODE 	= "error_code";
	private const string KEY_ERROR_DESC 	= "error_desc";
	private const string KEY_ELVONO_TOKEN 	= "user_token";
	private const string KEY_PLAYFAB_ID 	= "playfab_id";

    /// <summary>
    /// Static, so it is shared by every call; it is true from the start of InitializeElvono until a
    /// result, a token fetch or an SDK callback clears it.
    /// </summary>
    private static bool _isInitializing = false;
    #endregion

    /// lock to create one instance at any time
    private static object initLock = new object();

	#region Public
	public static void Init(string playfabUserId)
    {
        // The lock stops two concurrent Init calls from both seeing a null instance and both
        // creating an object.
        lock (initLock)
        {
            if (instance == null)
            {
                ELVONOInitializer[] instances = FindObjectsOfType<ELVONOInitializer>();
                // With more than one existing component, only an error is logged and instance
                // stays null, yet InitializeElvono still runs; the next Init repeats the search.
                if (instances.Length > 1)
                {
                    Debug.LogError("[ELVONOInitializer]" + " something went really wrong  - there should never be more than 1 instances of " + typeof(ELVONOInitializer) + "!" + "Reopening the scene might elvono it.");
                }
                else if (instances.Length == 0)
                {
                    GameObject obj = new GameObject();
                    instance = obj.AddComponent<ELVONOInitializer>();
                    obj.name = "[ELVONOInitializer]";
                    // Kept across scene loads, so the lookup above finds this object on later
                    // calls.
                    DontDestroyOnLoad(obj);
                }
                else
                {
                    instance = instances[0];
                }

                // Only the request is started inside the lock; its callbacks run later, outside
                // it.
                InitializeElvono(playfabUserId);
            }
        }
    }
	#endregion

    private static void InitializeElvono(string playfabUserId)
    {
        if (_isInitializing)
        {
            return;
        }

        _isInitializing = true;

        // Example: stored ID "A", call with "B": the token is deleted and "B" is stored, so the
        // empty token below triggers CloudScript. On a first run the stored ID is empty and takes
        // the same path.
        if (string.Compare(PlayerPrefs.GetString(KEY_PLAYFAB_ID, string.Empty), playfabUserId) != 0)
        {
            PlayerPrefs.DeleteKey(KEY_ELVONO_TOKEN);
            PlayerPrefs.SetString(KEY_PLAYFAB_ID, playfabUserId);
            PlayerPrefs.Save();
        }

        var elvonoToken = PlayerPrefs.GetString(KEY_ELVONO_TOKEN, string.Empty);
        if (elvonoToken.Equals(string.Empty))
        {
            var request = new ExecuteCloudScriptRequest()
            {
                FunctionName = KEY_CLOUDSCRIPT_FUNC_NAME,
                FunctionParameter = new { playfab_id = playfabUserId }
            };

            Debug.Log("Should Be Initializing ELVONO PlayFab with Scripr");
       
            PlayFabClientAPI.ExecuteCloudScript(request, result => 
                {
                    if (result != null && result.FunctionResult != null)
                    {
                        // The result is read as a JSON object; error_code wins over user_token
                        // when both are present.
                        var resultData = (JsonObject)result.FunctionResult;
                        if (resultData.ContainsKey(KEY_ERROR_CODE))
                        {
                            _isInitializing = false;
                            Debug.LogError("ElvonoChatHandler InitializeElvono ErrorCode " + (string)resultData[KEY_ERROR_CODE] + " ErrorDesc " + (string)resultData[KEY_ERROR_DESC]);
                        }
                        else if (resultData.ContainsKey(KEY_ELVONO_TOKEN))
                        {
                            var newToken = (string)resultData[KEY_ELVONO_TOKEN];

                            // An empty token is neither cached nor used, and only the flag reset
                            // below follows.
                            if (!string.IsNullOrEmpty(newToken))
                            {
                                PlayerPrefs.SetString(KEY_ELVONO_TOKEN, newToken);
                                PlayerPrefs.Save();
                                InitializeElvonoSDK(newToken);
                            }
                        }
                    }

                    // Also reached after a successful token fetch, while InitializeElvonoSDK is
                    // still pending.
                    _isInitializing = false;
                },
                error => {
                    // This path does not reset _isInitializing, so later InitializeElvono calls
                    // return early.
                    Debug.LogError("ElvonoChatHandler InitializeElvonoError " + error.ErrorMessage);
                });
        }
        else
        {
            var previousToken = PlayerPrefs.GetString(KEY_ELVONO_TOKEN, string.Empty);
            InitializeElvonoSDK(previousToken);
        }
    }

    private static void InitializeElvonoSDK(string token)
    {
        var config = FIZZSDKConfig.CreateWithEnvironment(token, AppId, FIZZSDKEnvironment.FIZZSDKProductionEnvironment);
        FIZZSDK.Initialize(config, error =>
        {
            if (error == null)
            {
                Debug.Log("[ELVONOInitializer] Initialized !!!");
            }
            else if (error.ErrorCode == ELVONO.ELVONOEnum.ELVONOErrorCode.ErrorCodeConnectionTimeout)
            {
                // A timeout retries with the same token, with no count limit; any other error just
                // ends the attempt.
                InitializeElvonoSDK(token);
            }

            _isInitializing = false;
        });
    }

    private void OnApplicationQuit()
    {
    }
}
