/*
 * Two buttons that behave the same: each creates its own MakeSelectionEditableItem, shows the
 * item's caption as label and tooltip heading, and runs it on click.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.LayerProperties;
using static SoldeVik.TelroDor.UI.Tools.LayerProperties.MakeSelectionEditableItem;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class MakeLayersOnlyEditableButton : ItemButton<MakeSelectionEditableItem>
{
    public MakeLayersOnlyEditableButton()
    {
        TooltipHeading = item.Caption;
        Caption = item.Caption;
    }
}

/// <summary>
/// Same setup as the class above, but with a separate item instance.
/// </summary>
internal sealed class MakeLayersOnlyEditableContextButton : ItemButton<MakeSelectionEditableItem>
{
    public MakeLayersOnlyEditableContextButton()
    {
        TooltipHeading = item.Caption;
        Caption = item.Caption;
    }
}
