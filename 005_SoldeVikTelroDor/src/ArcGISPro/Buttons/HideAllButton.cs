/*
 * Ribbon button that runs HideAllItem, taking label, tooltip and enabled state from it.
 */
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.MapOverlay;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class HideAllButton : ItemButton<HideAllItem>
{
    public HideAllButton() { }
}
