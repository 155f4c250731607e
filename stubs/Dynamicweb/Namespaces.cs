// Stand-in for the Dynamicweb platform's API: namespaces that src/ imports but takes no type from.
namespace Dynamicweb.Logging { internal static class NamespaceMarker { } }
namespace Dynamicweb.Ecommerce.Cart { internal static class NamespaceMarker { } }
namespace Dynamicweb.Ecommerce.Users.Users { internal static class NamespaceMarker { } }
namespace Dynamicweb.Security.UserManagement.Authentication { internal static class NamespaceMarker { } }
