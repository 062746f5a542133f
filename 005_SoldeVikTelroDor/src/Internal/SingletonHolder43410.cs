namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Builds the total catalog's new path dialog from its markup.
/// </summary>
internal static class SingletonHolder43410
{
    public static void dmnr(SoldeVik.TelroDor.UI.View.SmartCatalog.NewPathDialog window) => window.InitializeComponent();
}
