// Stand-in for the Java container library com.objectspace.jgl, written from this program's call sites.
// The program imports these namespaces of the same libraries without using a type from them; a
// namespace exists only with a type in it, hence one empty internal class each.
namespace generics { internal static class NamespaceMarker { } }
namespace com.objectspace.jlo { internal static class NamespaceMarker { } }
namespace com.objectspace.collections { internal static class NamespaceMarker { } }
