// Stand-in for namespaces that src names in `using` lines but never uses (no code of them is in the project). Each holds
// one public marker type, as a namespace with no public type is not seen from another assembly.
namespace cn.sharesdk.unity3d { public static class ShareSdkNamespaceMarker { } }
namespace Google.ProtocolBuffers.Serialization.Protobuf { public static class ProtocolBuffersNamespaceMarker { } }
namespace norlatro { public static class NorlatroNamespaceMarker { } }
namespace SGF { public static class SgfNamespaceMarker { } }
namespace SGPropClass { public static class SgPropClassNamespaceMarker { } }
namespace LuaFramework { public static class LuaFrameworkNamespaceMarker { } }
namespace Loader { public static class LoaderNamespaceMarker { } }
namespace UI { public static class UiNamespaceMarker { } }
namespace com.protocol { public static class ComProtocolNamespaceMarker { } }
namespace com.talrevo.util { public static class TalrevoUtilNamespaceMarker { } }
namespace com.talrevo.tbl.config { public static class TalrevoConfigNamespaceMarker { } }
namespace com.mylib.framework { public static class MylibFrameworkNamespaceMarker { } }
namespace Protocol { public static class ProtocolNamespaceMarker { } }
namespace Net { public static class NetNamespaceMarker { } }
namespace RedStone { public static class RedStoneNamespaceMarker { } }
