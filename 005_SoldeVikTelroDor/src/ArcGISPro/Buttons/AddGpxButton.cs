/*
 * Ribbon button that labels itself from AddGpxItem and runs it when clicked.
 */
using System.Windows;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.AddGpx;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class AddGpxButton : ItemButton<AddGpxItem>
{
    public AddGpxButton() { }
}
