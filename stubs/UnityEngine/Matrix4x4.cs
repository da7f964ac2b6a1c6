// Stand-in for Unity's Matrix4x4: only a transform's local-to-world matrix, handed to the gizmos that draw nothing here.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) => new Matrix4x4 { position = position, rotation = rotation, scale = scale };
    }
}
