using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Builds the total catalog's map view window from its markup.
/// </summary>
internal static class SingletonHolder43310
{
    public static void dmnp(SoldeVik.TelroDor.UI.View.SmartCatalog.MapViewWindow window) => window.InitializeComponent();
}
