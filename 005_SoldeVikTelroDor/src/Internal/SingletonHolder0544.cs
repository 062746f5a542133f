using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets an element's data context.
/// </summary>
internal static class SingletonHolder0544
{
    public static void SetDataContext(FrameworkElement element, object dataContext) => element.DataContext = dataContext;
}
