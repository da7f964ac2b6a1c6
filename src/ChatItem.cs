using UnityEngine;

/// <summary>
/// One emoji of the in-match chat: its number, sent to the opponent, and its picture.
/// </summary>
[System.Serializable]
public class ChatItem
{
    public int index;
    public Sprite sprite;
}
