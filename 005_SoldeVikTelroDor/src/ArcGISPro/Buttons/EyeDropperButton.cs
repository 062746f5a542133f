using System.Windows;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.EyeDropper;
using static SoldeVik.TelroDor.Internal.Keys;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class EyeDropperButton : CheckableItemButton<EyeDropperItem>
{
    public EyeDropperButton() { }
}
