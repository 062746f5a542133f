/*
 * Holds three customizable display settings whose attributes set their defaults and bounds: size
 * at least 0.001, a color, and zero to fifteen decimal places.
 */
using System.Drawing;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Tools.MapOverlay;

internal sealed class ViewConfig
{
    [CustomizableProperty(10, Min = 0.001)]
    public double Size { get; set; }

    [CustomizableProperty("#FF000000")]
    public Color Color { get; set; }

    [CustomizableProperty(3, Min = 0, Max = 15)]
    public int DecimalPlaces { get; set; }
}
