/*
 * Defines shared string constants: the SDK version label and an empty string.
 */
namespace ELVONO.Constants
{
    static class ELVONOConstants
    {
        #region Static Variables

        // Strings
        public const string SDK_Version = "v0.2.1 b3";
        public const string EMPTY_STRING = "";

		#endregion
	}
}
