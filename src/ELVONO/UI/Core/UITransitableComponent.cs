using System.Collections;
using System.Collections.Generic;

namespace ELVONO.UI.Core
{
    /// <summary>
    /// A screen of the chat window. Show and Popup bring it in on top of the window's history, Hide takes it out and
    /// refreshes the screen below; the OnUI* hooks tell a screen where it is in that cycle.
    /// </summary>
    public class UITransitableComponent : UIComponent
    {
        static readonly List<UITransitableComponent> history = new List<UITransitableComponent>();

        public virtual void OnEnable()
        {
            OnUIEnable();
        }

        public virtual void OnDisable()
        {
            OnUIDisable();
        }

        public virtual void OnUIEnable() { }
        public virtual void OnUIDisable() { }
        public virtual void OnUIShow() { }
        public virtual void OnUIHide() { }
        public virtual void OnUIRefresh() { }
        public virtual void OnUITransitionComplete() { }

        /// <summary>
        /// The screen on top of the history, if any.
        /// </summary>
        public static UITransitableComponent Top
        {
            get
            {
                history.RemoveAll(screen => screen == null);
                return history.Count > 0 ? history[history.Count - 1] : null;
            }
        }

        public void Show(RouterHistoryMode mode, UITransitionSlideIn.Config config)
        {
            history.Remove(this);
            history.Add(this);
            gameObject.SetActive(true);
            OnUIShow();
            StartCoroutine(Transition(config, true));
        }

        /// <summary>
        /// Shows the screen over the current one, without a slide.
        /// </summary>
        public void Popup()
        {
            Show(RouterHistoryMode.pushState, null);
        }

        public void Hide(UITransitionSlideOut.Config config)
        {
            history.Remove(this);
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            OnUIHide();
            StartCoroutine(Transition(config, false));
        }

        IEnumerator Transition(UITransitionSlide.Config config, bool slideIn)
        {
            if (config != null)
            {
                yield return UITransitionSlide.Play(rect, config, slideIn);
            }

            if (slideIn)
            {
                OnUITransitionComplete();
                yield break;
            }

            gameObject.SetActive(false);
            UITransitableComponent below = Top;
            if (below != null && below.gameObject.activeInHierarchy)
            {
                below.OnUIRefresh();
            }
        }
    }
}
