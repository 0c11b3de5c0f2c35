// Stand-in of the MiniJSON and CString libraries for this build: nothing of them is used, only their
// namespaces are imported, so each holds one internal placeholder type.
namespace MiniJSON
{
    internal static class Placeholder
    {
    }
}

namespace CString
{
    internal static class Placeholder
    {
    }
}
