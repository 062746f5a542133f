using System.Windows;
using System.Windows.Markup;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets an element's language.
/// </summary>
internal static class SingletonHolder0358
{
    public static void diei(FrameworkElement element, XmlLanguage language) => element.Language = language;
}
