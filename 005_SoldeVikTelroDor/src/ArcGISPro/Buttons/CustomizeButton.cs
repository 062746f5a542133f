/*
 * Ribbon button that runs CustomizeItem, taking label and tooltip from it.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Service.Customize;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class CustomizeButton : ItemButton<CustomizeItem>
{
    public CustomizeButton() { }
}
