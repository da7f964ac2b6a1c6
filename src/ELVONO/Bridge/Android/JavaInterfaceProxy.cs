using UnityEngine;

namespace ELVONO.Bridge.Android
{
    /// <summary>
    /// A C# implementation of one of the SDK's Java interfaces: the Java side calls its public
    /// methods by name.
    /// </summary>
    internal class JavaInterfaceProxy : AndroidJavaProxy
    {
        internal JavaInterfaceProxy(string javaInterface) : base(javaInterface)
        {
        }
    }
}
