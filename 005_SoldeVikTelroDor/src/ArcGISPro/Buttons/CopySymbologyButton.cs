/*
 * Ribbon button running CopySymbologyItem on click, labelled with the item's caption and enabled
 * whenever the item reports IsEnabled.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.LayerProperties;
using static SoldeVik.TelroDor.UI.Tools.LayerProperties.CopySymbologyItem;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class CopySymbologyButton : ItemButton<CopySymbologyItem>
{
    public CopySymbologyButton()
    {
        Caption = item.Caption;
    }
}
