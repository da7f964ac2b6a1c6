// Stand-in for the namespaces that game files name in a using but take no type from (their vendors' code is not here):
// a namespace exists across assemblies only if it holds a type, so each gets one internal placeholder.
namespace DialogPack { internal static class Placeholder { } }
namespace Stores { internal static class Placeholder { } }
namespace UI.Pagination { internal static class Placeholder { } }
namespace UnityEngine.SocialPlatforms { internal static class Placeholder { } }
namespace UnityEngine.Networking { internal static class Placeholder { } }
namespace Facebook.MiniJSON { internal static class Placeholder { } }
namespace GameAnalyticsSDK { internal static class Placeholder { } }
