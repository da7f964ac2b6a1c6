using System.Collections;
using UnityEngine;

namespace ELVONO.UI.Core
{
    /// <summary>
    /// A screen sliding in from a side, or out to it, over a duration.
    /// </summary>
    public class UITransitionSlide
    {
        public enum SlideDirection
        {
            right,
            bottom
        }

        public class Config
        {
            public readonly float duration;
            public readonly SlideDirection direction;

            public Config(float duration, SlideDirection direction)
            {
                this.duration = duration;
                this.direction = direction;
            }
        }

        /// <summary>
        /// Moves the screen between its place and one screen away towards the side; without a RectTransform it only takes the time.
        /// </summary>
        public static IEnumerator Play(RectTransform rect, Config config, bool slideIn)
        {
            Vector2 away = config.direction == SlideDirection.right ? new Vector2(Screen.width, 0f) : new Vector2(0f, -Screen.height);
            Vector2 from = slideIn ? away : Vector2.zero, to = slideIn ? Vector2.zero : away;
            for (float time = 0f; time < config.duration; time += Time.deltaTime)
            {
                if (rect != null)
                {
                    rect.anchoredPosition = Vector2.Lerp(from, to, time / config.duration);
                }
                yield return null;
            }

            if (rect != null)
            {
                rect.anchoredPosition = to;
            }
        }
    }
}
