/*
 * Ribbon button running CopyPropertiesItem on click; the item's caption serves as both label and
 * tooltip heading, and its description as tooltip.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.LayerProperties;
using static SoldeVik.TelroDor.UI.Tools.LayerProperties.CopyPropertiesItem;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class CopyPropertiesButton : ItemButton<CopyPropertiesItem>
{
    public CopyPropertiesButton()
    {
        TooltipHeading = item.Caption;
    }
}
