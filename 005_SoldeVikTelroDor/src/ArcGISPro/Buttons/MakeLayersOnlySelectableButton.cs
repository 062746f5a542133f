/*
 * Two buttons that behave the same: each creates its own MakeSelectionSelectableItem, shows the
 * item's caption as label and tooltip heading, and runs it on click.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.LayerProperties;
using static SoldeVik.TelroDor.UI.Tools.LayerProperties.MakeSelectionSelectableItem;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class MakeLayersOnlySelectableButton : ItemButton<MakeSelectionSelectableItem>
{
    public MakeLayersOnlySelectableButton()
    {
        TooltipHeading = item.Caption;
        Caption = item.Caption;
    }
}

/// <summary>
/// Same setup as the class above, but with a separate item instance.
/// </summary>
internal sealed class MakeLayersOnlySelectableContextButton : ItemButton<MakeSelectionSelectableItem>
{
    public MakeLayersOnlySelectableContextButton()
    {
        TooltipHeading = item.Caption;
        Caption = item.Caption;
    }
}
