/*
 * Ribbon button that runs MakeAllEditableItem, showing the item's caption as label and tooltip
 * heading.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.LayerProperties;
using static SoldeVik.TelroDor.UI.Tools.LayerProperties.MakeAllEditableItem;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class MakeAllLayersEditableButton : ItemButton<MakeAllEditableItem>
{
    public MakeAllLayersEditableButton()
    {
        TooltipHeading = item.Caption;
    }
}
