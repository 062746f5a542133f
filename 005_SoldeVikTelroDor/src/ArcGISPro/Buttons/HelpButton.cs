/*
 * Ribbon button that runs HelpItem on click and repeats that item's caption as its label.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Service.Help;
using static SoldeVik.TelroDor.UI.Service.Help.HelpItem;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class HelpButton : ItemButton<HelpItem>
{
    public HelpButton()
    {
        Caption = item.Caption;
    }
}
