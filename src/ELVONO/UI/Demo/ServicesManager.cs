/*
 * Sends two JSON requests to a fixed demo web service, one to create an internal user and one to
 * fetch a user token, and reports each answer through a string callback. Both public methods build
 * a UTF-8 JSON body with a Content-Type header, start a WWW POST and hand it to the ProcessRequest
 * coroutine, then return at once. The coroutine polls each frame up to a time limit and calls back
 * with the response text or an empty string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ELVONO.FIZZJSON;
using ELVONO.UI.Components;
using ELVONO.ELVONOEnum;

namespace ELVONO.UI.Demo
{
    public class ServicesManager : MonoBehaviour
    {
        const string ELVONO_UI_ONLINE_BASE_URL = "https://sdk-demo.example/service/";
        const string ELVONO_SERVER_API_FORMAT = "/api/s2s/";
        const string ELVONO_SERVER_API_VERSION = "v0.5";

        public void CreateInternalUser(string appId, Action<string> callback)
        {
            string url = string.Format("{0}createInternalUser", ELVONO_UI_ONLINE_BASE_URL);
            JSONClass passObj = new JSONClass();
            passObj.Add("appId", appId);
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["Content-Type"] = "application/json";
            byte[] body = System.Text.Encoding.UTF8.GetBytes(passObj.ToString());

            WWW www = new WWW(url, body, headers);
            // The coroutine runs on this MonoBehaviour, so the component must be on an active
            // GameObject for the callback to arrive.
            StartCoroutine(ProcessRequest(www, callback));
        }

        public void GetUserToken(string userId, string appId, Action<string> callback, FIZZSDKEnvironment sdkEnvironment)
        {
            string url = string.Format("{0}getUserToken", ELVONO_UI_ONLINE_BASE_URL);

            // The value from Utils.GetServerUrl gets the API path and version appended and is sent
            // as env. For example, a server URL S becomes S followed by /api/s2s/v0.5. The log
            // shows S before the suffixes.
            string apiUrl = Utils.GetServerUrl(appId, sdkEnvironment);
            Debug.Log("GetUserToken _apiUrl " + apiUrl);
            apiUrl += ELVONO_SERVER_API_FORMAT;
            apiUrl += ELVONO_SERVER_API_VERSION;

            JSONClass passObj = new JSONClass();
            passObj.Add("userId", userId);
            passObj.Add("appId", appId);
            passObj.Add("env", apiUrl);
            byte[] body = System.Text.Encoding.UTF8.GetBytes(passObj.ToString());

            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["Content-Type"] = "application/json";

            WWW www = new WWW(url, body, headers);
            StartCoroutine(ProcessRequest(www, callback));
        }

        IEnumerator ProcessRequest(WWW www, Action<string> callback)
        {
            float startTime = Time.time;

            bool requestTimeOut = false;

            while (!www.isDone)
            {
                // The limit is 60 seconds of Time.time, which follows the game's time scale.
                if (Time.time - startTime > 60)
                {
                    requestTimeOut = true;
                    break;
                }

                yield return null;
            }

            // Success needs completion within the limit and an empty error. Every other outcome,
            // including a timeout, goes to the else branch.
            if (!requestTimeOut && www.isDone && string.IsNullOrEmpty(www.error))
            {
                string text = www.text;

                if (callback != null)
                {
                    callback(text);
                }
            }
            else
            {
                Debug.Log(www.error);
                if (callback != null)
                {
                    // Failures and timeouts reach the caller as an empty string, the same value a
                    // successful empty body would give.
                    callback(string.Empty);
                }
            }

            // Runs after the callback, which receives only the text string, never the WWW object
            // itself.
            www.Dispose();
        }
    }
}
