using System.Windows.Interop;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a modal window is being shown (a dialog result can be set).
/// </summary>
internal static class SingletonHolder4699
{
    public static bool dlbr() => ComponentDispatcher.IsThreadModal;
}
