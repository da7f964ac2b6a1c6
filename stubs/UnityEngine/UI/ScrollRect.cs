// Stand-in for Unity's ScrollRect: content and viewport; the normalized position (0..1 per axis) is where the content
// sits within the viewport, and setting it or dragging moves the content and invokes onValueChanged.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        Vector2 m_Velocity, m_PointerStart, m_ContentStart;

        public RectTransform content { get => m_Content; set => m_Content = value; }
        protected RectTransform viewRect => m_Viewport != null ? m_Viewport : transform as RectTransform;

        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }
        public float horizontalNormalizedPosition { get => GetNormalizedPosition(0); set => SetNormalizedPosition(value, 0); }
        public float verticalNormalizedPosition { get => GetNormalizedPosition(1); set => SetNormalizedPosition(value, 1); }

        public virtual void StopMovement() => m_Velocity = Vector2.zero;

        // The content's and the view's lower edge and size along one axis, in the view's space.
        void Bounds(int axis, out float viewMin, out float viewSize, out float contentMin, out float contentSize)
        {
            var view = viewRect;
            var vr = view != null ? view.rect : new Rect(0f, 0f, 0f, 0f);
            var cr = m_Content != null ? m_Content.rect : new Rect(0f, 0f, 0f, 0f);
            Vector3 at = m_Content == null ? Vector3.zero : view != null ? view.InverseTransformPoint(m_Content.position) : m_Content.localPosition;
            viewMin = axis == 0 ? vr.x : vr.y;
            viewSize = axis == 0 ? vr.width : vr.height;
            // Uses the content rect's unscaled size; Unity measures the content's transformed
            // corners in the view's space, so a scaled content gives other positions.
            contentMin = axis == 0 ? at.x + cr.x : at.y + cr.y;
            contentSize = axis == 0 ? cr.width : cr.height;
        }

        float GetNormalizedPosition(int axis)
        {
            Bounds(axis, out var viewMin, out var viewSize, out var contentMin, out var contentSize);
            float hidden = contentSize - viewSize;
            if (hidden <= 0f || Mathf.Approximately(contentSize, viewSize)) return viewMin > contentMin ? 1f : 0f;
            return (viewMin - contentMin) / hidden;
        }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null) return;
            Bounds(axis, out var viewMin, out var viewSize, out var contentMin, out var contentSize);
            float shift = viewMin - value * (contentSize - viewSize) - contentMin;
            if (Math.Abs(shift) <= 0.01f) return;
            var p = m_Content.localPosition;
            if (axis == 0) p.x += shift; else p.y += shift;
            m_Content.localPosition = p;
            if (axis == 0) m_Velocity.x = 0f; else m_Velocity.y = 0f;
            // Invoked at once here; Unity sends onValueChanged from LateUpdate, once per frame in
            // which the content moved.
            m_OnValueChanged.Invoke(normalizedPosition);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
            m_PointerStart = eventData.position;
            m_ContentStart = m_Content.anchoredPosition;
        }

        // The content springs back inside the view when the drag ends, as the default elastic movement does.
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            for (int axis = 0; axis < 2; axis++)
            {
                float n = GetNormalizedPosition(axis);
                // Snaps back in one step; Unity eases the content back over several frames,
                // governed by its elasticity.
                if (n < 0f || n > 1f) SetNormalizedPosition(Mathf.Clamp01(n), axis);
            }
        }
    }
}
