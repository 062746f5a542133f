/*
 * Checkable ribbon button that runs ArcGISOnlineItem and mirrors the item's IsChecked state.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.ArcGISOnline;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class GoToArcGISOnlineButton : CheckableItemButton<ArcGISOnlineItem>
{
    public GoToArcGISOnlineButton() { }
}
