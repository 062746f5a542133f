/*
 * Checkable ribbon button that runs EyeDropperItem and mirrors the item's IsChecked state.
 */
using System.Windows;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.EyeDropper;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class EyeDropperButton : CheckableItemButton<EyeDropperItem>
{
    public EyeDropperButton() { }
}
