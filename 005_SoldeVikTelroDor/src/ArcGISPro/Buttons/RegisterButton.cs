/*
 * Ribbon button that runs RegisterItem on click and repeats that item's caption as its label.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Service.Register;
using static SoldeVik.TelroDor.UI.Service.Register.RegisterItem;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class RegisterButton : ItemButton<RegisterItem>
{
    public RegisterButton()
    {
        Caption = item.Caption;
    }
}
