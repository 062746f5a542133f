/*
 * Logarithmic scale: values convert to and from a logarithm of the given base. Relative positions
 * are interpolated in log space, so each power of the base takes an equal share of the range. The
 * constructor picks both delegates once, and every method uses them.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;

using System;

public sealed class LogarithmicScale : IScale
{
    private readonly Func<double, double> _logarithm;
    private readonly Func<double, double> _pow;

    public LogarithmicScale(double logarithmBase)
    {
        // Base 10 uses Math.Log10 directly. Any other base goes through Math.Log(value, base).
        _logarithm = logarithmBase == 10 ? System.Math.Log10 : _ => System.Math.Log(_, logarithmBase);
        _pow = _ => System.Math.Pow(logarithmBase, _);
    }

    public double ConvertToScaleBase(double value)
    {
        return _logarithm(value);
    }

    public double ConvertFromScaleBase(double value)
    {
        return _pow(value);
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

        // The range check runs on the raw values before taking logs. E.g. with base 10, value 100
        // in [10, 1000] gives (2 - 1) / (3 - 1) = 0.5.
        value = _logarithm(value);
        minimum = _logarithm(minimum);
        maximum = _logarithm(maximum);

        return (value - minimum) / (maximum - minimum);
    }

    public double GetValueByRelativePosition(double position, double minimum, double maximum)
    {
        if (minimum > maximum)
        {
            throw new ArgumentOutOfRangeException(nameof(minimum));
        }

        if (position < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(position));
        }

        minimum = _logarithm(minimum);
        maximum = _logarithm(maximum);

        // Interpolates the exponent, then raises the base: position 0.5 in [10, 1000] gives 10^2 =
        // 100.
        return _pow(minimum + ((maximum - minimum) * position));
    }
}
