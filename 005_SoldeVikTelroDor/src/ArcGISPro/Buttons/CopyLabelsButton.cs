/*
 * Ribbon button that runs a CopyLabelsItem on click, with its label set from the item's caption
 * and its tooltip from the item's description.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.LayerProperties;
using static SoldeVik.TelroDor.UI.Tools.LayerProperties.CopyLabelsItem;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class CopyLabelsButton : ItemButton<CopyLabelsItem>
{
    public CopyLabelsButton()
    {
        Caption = item.Caption;
    }
}
