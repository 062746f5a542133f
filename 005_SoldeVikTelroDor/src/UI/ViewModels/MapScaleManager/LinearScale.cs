/*
 * Identity scale: values pass to and from the scale base unchanged. Relative positions are plain
 * linear interpolation between minimum and maximum.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;

using System;

public sealed class LinearScale : IScale
{
    public double ConvertToScaleBase(double value)
    {
        return value;
    }

    public double ConvertFromScaleBase(double value)
    {
        return value;
    }

    public double GetRelativePosition(double value, double minimum, double maximum)
    {
        if (minimum > maximum)
        {
            throw new ArgumentOutOfRangeException(nameof(minimum));
        }

        if (value < minimum || value > maximum)
        {
            throw new ArgumentOutOfRangeException(nameof(value));
        }

        // Gives the fraction of the range, e.g. value 25 in [0, 100] gives 0.25.
        return (value - minimum) / (maximum - minimum);
    }

    public double GetValueByRelativePosition(double position, double minimum, double maximum)
    {
        if (minimum > maximum)
        {
            throw new ArgumentOutOfRangeException(nameof(minimum));
        }

        // Only negative positions are rejected. Positions above 1 extrapolate past maximum.
        if (position < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(position));
        }

        // Inverse of GetRelativePosition: position 0.25 in [0, 100] gives 25.
        return minimum + ((maximum - minimum) * position);
    }
}
