/*
 * Checks for an internet connection by opening a blocking web request with WebClient. If the
 * request throws any exception, it shows a popup and returns false. With needCallback true,
 * closing the popup starts Loading.Instance.LoadMenu; otherwise the popup only tells the player
 * that the feature needs the internet. The object persists across scene loads, and the last
 * constructed instance is reachable through the static Instance.
 */
using System;
using System.Net;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class checkInternet : MonoBehaviour
{

    public static checkInternet Instance;

    public checkInternet()
    {
        // Set in the constructor, so Instance changes whenever Unity constructs this component.
        Instance = this;
    }

    private void OnEnable()
    {
        // Keeps this object alive when scenes change, so Instance stays usable afterwards.
        DontDestroyOnLoad(gameObject);
    }

    public bool CheckForInternetConnection(bool needCallback)
    {
        try
        {
            // The call blocks the calling thread until the request succeeds or fails. Success is
            // only that the stream opened; nothing is read from it.
            using (WebClient client = new WebClient())
            {
                using (client.OpenRead("http://www.google.com"))
                {
                    return true;
                }
            }
        }
        catch (Exception)
        {
            // true sends the player to the menu after the popup; false only informs.
            if (needCallback == true)
            {
                Debug.Log("Why are we skipping this");
                PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info()
                {
                    title = "No Internet!",
                    description = "Many of the Games Functions will not work without Internet",
                    type = PopUpWindow.Type.ok
                }, result => { StartCoroutine(Loading.Instance.LoadMenu()); });
            }
            else
            {
                PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info()
                {
                    title = "Internet!",
                    description = "This Feature Requires The Internet. Please Make Sure You Are Connected!",
                    type = PopUpWindow.Type.ok
                }, null);
            }

            // Any exception, not only network errors, is treated as no connection.
            return false;
        }
    }
}
