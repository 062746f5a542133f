using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The running application.
/// </summary>
internal static class SingletonHolder0404
{
    public static Application GetCurrentApplication() => Application.Current;
}
