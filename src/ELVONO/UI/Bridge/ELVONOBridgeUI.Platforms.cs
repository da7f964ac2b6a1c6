using ELVONO.Bridge.UI.Android;

namespace ELVONO.UI.Bridge
{
    /// <summary>
    /// Static entry point that forwards to the shared ELVONOBridgeUIImpl instance.
    /// </summary>
    internal static class ELVONOBridgeUI
    {

        internal static ELVONOBridgeUIImpl Instance
        {
            get
            {
                return ELVONOBridgeUIImpl.Instance;
            }
        }
    }
}
