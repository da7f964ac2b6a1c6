/*
 * Constants for a life system: slot count, refill and unlimited-lives durations in seconds, and
 * two display labels.
 */
using UnityEngine;

public static class LMConfig
{
    public const int BASIC_LIFE_SLOTS = 9;

    public const int REFILL_LIFE_SECONDS = 10 * 60; // 10 minutes

    public const int UNLIMITED_LIVES_SECONDS = 2 * 60 * 60; // 2 hours

    public const string TEXT_FULL_LIVES = "Full";

    public const string TEXT_HOURS_LEFT = "hrs";
}
