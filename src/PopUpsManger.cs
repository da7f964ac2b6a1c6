using System;
using UnityEngine;

public class PopUpsManger : MonoBehaviour
{
    public static PopUpsManger Instance;

    [SerializeField]
    private PopUpWindow window;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The callback gets the button the player pressed; it may be null.
    /// </summary>
    public void ShowPopUp(PopUpWindow.Info info, Action<PopUpWindow.Result> callback)
    {
        window.Show(info, callback);
    }

    public void HidePopUp()
    {
        window.Hide();
    }
}
