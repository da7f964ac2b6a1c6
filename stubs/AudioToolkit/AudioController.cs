// Stand-in for the Audio Toolkit's AudioController: keeps each category's volume, and notes in Played the audio each Play would sound (there is no sound device).
using System.Collections.Generic;

public static class AudioController
{
    static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();
    public static readonly List<string> Played = new List<string>();

    public static void Play(string audioID) => Played.Add(audioID);
    public static float GetCategoryVolume(string name) => categoryVolumes.TryGetValue(name, out var v) ? v : 1f;
    public static void SetCategoryVolume(string name, float volume) => categoryVolumes[name] = volume;
}
