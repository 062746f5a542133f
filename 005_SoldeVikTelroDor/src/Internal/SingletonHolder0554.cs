using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a window's owner.
/// </summary>
internal static class SingletonHolder0554
{
    public static void SetOwner(Window window, Window owner) => window.Owner = owner;
}
