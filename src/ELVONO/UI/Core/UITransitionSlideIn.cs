namespace ELVONO.UI.Core
{
    /// <summary>
    /// A screen slides in from the side it names.
    /// </summary>
    public class UITransitionSlideIn
    {
        public class Config : UITransitionSlide.Config
        {
            public Config(float duration, UITransitionSlide.SlideDirection direction) : base(duration, direction)
            {
            }
        }
    }
}
