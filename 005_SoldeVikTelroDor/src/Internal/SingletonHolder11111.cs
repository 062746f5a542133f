using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Shows or hides an element.
/// </summary>
internal static class SingletonHolder11111
{
    public static void dlob(UIElement element, Visibility visibility) => element.Visibility = visibility;
}
