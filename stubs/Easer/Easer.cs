// Stand-in for the Easer helper: eases from one value to another along a named curve, as the golf bot shapes its aim speed and shot power.
using UnityEngine;

public enum EaserEase { QuartIn, QuartOut, QuartInOut, OutCubic }

public static class Easer
{
    public static float Ease(EaserEase ease, float from, float to, float t)
    {
        t = Mathf.Clamp01(t);
        float u = 1f - t, k;
        switch (ease)
        {
            case EaserEase.QuartIn: k = t * t * t * t; break;
            case EaserEase.QuartOut: k = 1f - u * u * u * u; break;
            case EaserEase.QuartInOut: k = t < 0.5f ? 8f * t * t * t * t : 1f - 8f * u * u * u * u; break;
            default: k = 1f - u * u * u; break; // OutCubic
        }
        return from + (to - from) * k;
    }
}
