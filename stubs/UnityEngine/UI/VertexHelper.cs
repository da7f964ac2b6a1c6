// Stand-in for Unity's UIVertex, VertexHelper and IMeshModifier: a graphic's vertices and triangles, which mesh effects
// read and rewrite (PopulateUIVertex / SetUIVertex) before the graphic is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        /// <summary>
        /// Only uv0 is kept; Unity's UIVertex also carries uv1 to uv3.
        /// </summary>
        public Vector2 uv0;

        public static UIVertex simpleVert = new UIVertex
        {
            normal = new Vector3(0f, 0f, -1f),
            tangent = new Vector4(1f, 0f, 0f, -1f),
            color = new Color32(255, 255, 255, 255)
        };
    }
}

namespace UnityEngine.UI
{
    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper verts);
    }

    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount => vertices.Count;

        public void Clear() { vertices.Clear(); indices.Clear(); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = vertices[i];
        public void SetUIVertex(UIVertex vertex, int i) => vertices[i] = vertex;

        public void AddVert(UIVertex v) => vertices.Add(v);
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            var v = UIVertex.simpleVert;
            v.position = position;
            v.color = color;
            v.uv0 = uv0;
            vertices.Add(v);
        }
        public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }
        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = currentVertCount;
            for (int i = 0; i < 4; i++) AddVert(verts[i]);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }
        public void Dispose() => Clear();
    }
}
