namespace UnityEngine.UI.Extensions
{
	[RequireComponent(typeof(RectTransform), typeof(Graphic))]
	[DisallowMultipleComponent]
	[AddComponentMenu("UI/Effects/Extensions/Flippable")]
	public class UIFlippable : MonoBehaviour, IMeshModifier
	{
		/// <summary>
		/// Mirrors the mesh of a Graphic across the center of its RectTransform rect, horizontally,
		/// vertically or both, by rewriting every vertex in ModifyMesh.
		/// </summary>
		[SerializeField]
		private bool m_Horizontal = false;
		[SerializeField]
		private bool m_Veritical = false;

		#region IMeshModifier Members

		public bool horizontal {
			get
			{
				return m_Horizontal;
			}
			set
			{
				// Setting a flag does not rebuild the mesh; it takes effect when the graphic's
				// vertices are next marked dirty.
				this.m_Horizontal = value;
			}
		}

		public bool vertical {
			get
			{
				return m_Veritical ;
			}
			set
			{
				this.m_Veritical = value;
			}
		}

		protected void OnValidate()
		{
			// Marks the vertices dirty so that changes made in the inspector rebuild the mesh with
			// the new flags.
			GetComponent<Graphic>().SetVerticesDirty();
		}

		public void ModifyMesh(VertexHelper verts)
		{
			var rectTransform = transform as RectTransform;
			for (int i = 0; i < verts.currentVertCount; i++) {
				UIVertex vertex = new UIVertex ();
				verts.PopulateUIVertex (ref vertex, i);
				// The formula x + (c - x) * 2 equals 2c - x; with the center at 10, x = 30 becomes
				// -10. Z is kept as it is.
				vertex.position = new Vector3 (m_Horizontal ? vertex.position.x + (rectTransform.rect.center.x - vertex.position.x) * 2 : vertex.position.x,
					m_Veritical ? vertex.position.y + (rectTransform.rect.center.y - vertex.position.y) * 2 : vertex.position.y,
					vertex.position.z
				);

				verts.SetUIVertex (vertex, i);
			}
		}

		/// <summary>
		/// This overload takes a Mesh and does nothing; only the VertexHelper overload flips
		/// vertices.
		/// </summary>
		public void ModifyMesh(Mesh mesh)
		{
		}

		#endregion
	}
}
