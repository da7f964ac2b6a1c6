namespace ELVONO.UI.Core
{
    /// <summary>
    /// A screen slides out to the side it names.
    /// </summary>
    public class UITransitionSlideOut
    {
        public class Config : UITransitionSlide.Config
        {
            public Config(float duration, UITransitionSlide.SlideDirection direction) : base(duration, direction)
            {
            }
        }
    }
}
