// Stand-in for Unity's Graphic and MaskableGraphic: color; nothing is drawn, but a change to the
// vertices rebuilds the mesh at once as the canvas would (OnPopulateMesh, then the object's IMeshModifier components).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        readonly VertexHelper mesh = new VertexHelper();

        public virtual Color color
        {
            get => m_Color;
            set { if (m_Color.Equals(value)) return; m_Color = value; SetVerticesDirty(); }
        }
        public RectTransform rectTransform => transform as RectTransform;

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        /// <summary>
        /// This does nothing, where Unity marks the rect for a layout rebuild and notifies layout
        /// listeners.
        /// </summary>
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { if (IsActive()) UpdateGeometry(); }
        /// <summary>
        /// This does nothing, where Unity registers the graphic for a material update in the next
        /// canvas rebuild.
        /// </summary>
        public virtual void SetMaterialDirty() { }

        protected override void OnEnable() { base.OnEnable(); SetAllDirty(); }

        protected virtual void UpdateGeometry()
        {
            mesh.Clear();
            OnPopulateMesh(mesh);
            foreach (var modifier in GetComponents<IMeshModifier>())
                if (!(modifier is Behaviour b) || b.enabled) modifier.ModifyMesh(mesh);
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            var r = GetRect();
            Color32 c = color;
            vh.Clear();
            vh.AddVert(new Vector3(r.x, r.y, 0f), c, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(r.x, r.y + r.height, 0f), c, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(r.x + r.width, r.y + r.height, 0f), c, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(r.x + r.width, r.y, 0f), c, new Vector2(1f, 0f));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        protected Rect GetRect() => rectTransform != null ? rectTransform.rect : new Rect(0f, 0f, 0f, 0f);
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
