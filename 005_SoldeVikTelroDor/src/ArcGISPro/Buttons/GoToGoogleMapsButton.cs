/*
 * Ribbon button that runs GoToGoogleMapsItem, labelled and enabled from it.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.GoTo;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class GoToGoogleMapsButton : ItemButton<GoToGoogleMapsItem>
{
    public GoToGoogleMapsButton() { }
}
