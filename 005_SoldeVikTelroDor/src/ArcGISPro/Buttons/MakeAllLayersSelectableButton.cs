/*
 * Ribbon button that runs MakeAllSelectableItem, showing the item's caption as label and tooltip
 * heading.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.LayerProperties;
using static SoldeVik.TelroDor.UI.Tools.LayerProperties.MakeAllSelectableItem;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class MakeAllLayersSelectableButton : ItemButton<MakeAllSelectableItem>
{
    public MakeAllLayersSelectableButton()
    {
        TooltipHeading = item.Caption;
    }
}
