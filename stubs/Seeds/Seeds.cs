// Stand-in for the Seeds SDK: a requested in-app message is loaded at once; the one the game shows is Showing until the start's input clicks or dismisses it (ClickMessage / DismissMessage), raising the game's handlers; IAP events are recorded.
using System;
using System.Collections.Generic;

public class Seeds
{
    public static Seeds Instance { get; private set; } = new Seeds();
    public static readonly List<(string productId, double price, bool seedsPromoted)> IAPEvents = new List<(string, double, bool)>();

    readonly HashSet<string> loaded = new HashSet<string>();
    public string Showing { get; private set; }

    static Seeds() => UnityEngine.EngineHost.Resetting += () => Instance = new Seeds(); // a new process: nothing requested or shown

    public event Action<string> OnInAppMessageClicked;
    public event Action<string> OnInAppMessageDismissed;

    public void RequestInAppMessage(string messageId) => loaded.Add(messageId);

    public bool IsInAppMessageLoaded(string messageId) => loaded.Contains(messageId);

    // A shown message is used up; the game requests messages only once, at start.
    public void ShowInAppMessage(string messageId) => ShowInAppMessage(messageId, null);

    public void ShowInAppMessage(string messageId, string context)
    {
        if (!loaded.Remove(messageId)) return;
        Showing = messageId;
    }

    public void RecordIAPEvent(string productId, double price) => IAPEvents.Add((productId, price, false));

    public void RecordSeedsIAPEvent(string productId, double price) => IAPEvents.Add((productId, price, true));

    // Input: the player taps or closes the message on screen. False when no message is showing.
    public static bool ClickMessage() => Instance.Close(Instance.OnInAppMessageClicked);

    public static bool DismissMessage() => Instance.Close(Instance.OnInAppMessageDismissed);

    bool Close(Action<string> handlers)
    {
        if (Showing == null) return false;
        string messageId = Showing;
        Showing = null;
        handlers?.Invoke(messageId);
        return true;
    }
}
