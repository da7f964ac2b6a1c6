// Namespaces that the chat screens name in a using and take no type from: a namespace exists only if it holds a type, so
// each gets one internal placeholder.
namespace ELVONO.Repository { internal static class Placeholder { } }
namespace ELVONO.Media { internal static class Placeholder { } }
namespace ELVONO.Assets { internal static class Placeholder { } }
namespace ELVONO.UI.Coroutines { internal static class Placeholder { } }
namespace ELVONO.UI.Theme { internal static class Placeholder { } }
namespace ELVONO.UI.Sprites { internal static class Placeholder { } }
namespace ELVONO.UI.Data { internal static class Placeholder { } }
