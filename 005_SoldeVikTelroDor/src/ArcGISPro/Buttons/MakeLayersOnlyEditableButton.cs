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
        TooltipHeading = Link.Text;
        Caption = Menu.Text;
    }
}

internal sealed class MakeLayersOnlyEditableContextButton : ItemButton<MakeSelectionEditableItem>
{
    public MakeLayersOnlyEditableContextButton()
    {
        TooltipHeading = Context.Text;
        Caption = Menu.Text;
    }
}
