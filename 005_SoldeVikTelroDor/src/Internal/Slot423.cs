using ArcGIS.Desktop.Framework.Contracts;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Clears the main tools gallery's selection, so that it shows no tool as chosen and a click on the same item fires again.
/// </summary>
internal static class Slot423
{
    public static void Apply(Gallery gallery) => gallery.SelectedItem = null;
}
