/*
 * Holds a color as a hue in degrees plus saturation, brightness and alpha, each in 0..1, and
 * converts it to and from WPF and System.Drawing colors through implicit operators. WPF colors
 * pass through WpfToGdi into the System.Drawing constructor, which derives HSV saturation and
 * brightness from the channel maximum and minimum. Outgoing colors go through HsbToRgb, which
 * rebuilds the channels from the hue sextant. The Scale methods return new values through the
 * clamping constructor, so their results stay in range.
 */
using System;
using System.Windows.Media;
using SysColor = System.Drawing.Color;

namespace SoldeVik.TelroDor.Internal;

internal readonly struct HsbColor
{
    readonly double _h;
    readonly double _s;
    readonly double _b;
    readonly double _a;

    public double Hue => _h;
    public double Saturation => _s;
    public double Brightness => _b;
    public double Alpha => _a;

    /// <summary>
    /// Keeps a channel within 0..255 before the byte cast, so 256 gives 255 instead of wrapping to
    /// 0.
    /// </summary>
    private static int ClampValue(int value)
    {
        if (value < 0)
            return 0;
        else if (value > 255)
            return 255;
        else
            return value;
    }

    private static SysColor WpfToGdi(Color color)
    {
        return SysColor.FromArgb(color.A, color.R, color.G, color.B);
    }

    private static Color GdiToWpf(SysColor color)
    {
        return Color.FromArgb(color.A, color.R, color.G, color.B);
    }

    private static void HsbToRgb(double h, double s, double b, out byte r, out byte g, out byte bl)
    {
        // Wraps the hue into [0, 360) so the sextant index below lands in 0..5. A hue of 360 from
        // the clamping constructor becomes 0, which is the same red.
        while (h < 0)
            h += 360;
        while (h >= 360)
            h -= 360;

        double R, G, B;
        if (b <= 0)
        {
            R = G = B = 0;
        }
        else if (s <= 0)
        {
            R = G = B = b;
        }
        else
        {
            // Splits the hue into sextant i and fraction f. For h = 90, s = 1, b = 1: hf = 1.5, i
            // = 1 and f = 0.5, so pv = 0, qv = 0.5 and tv = 0.5, and case 1 gives R = 0.5, G = 1,
            // B = 0.
            double hf = h / 60.0;
            int i = (int)Math.Floor(hf);
            double f = hf - i;

            double pv = b * (1 - s);
            double qv = b * (1 - s * f);
            double tv = b * (1 - s * (1 - f));

            switch (i)
            {
                // Red is the dominant color
                case 0:
                    R = b;
                    G = tv;
                    B = pv;
                    break;

                // Green is the dominant color

                case 1:
                    R = qv;
                    G = b;
                    B = pv;
                    break;
                case 2:
                    R = pv;
                    G = b;
                    B = tv;
                    break;

                // Blue is the dominant color

                case 3:
                    R = pv;
                    G = qv;
                    B = b;
                    break;
                case 4:
                    R = tv;
                    G = pv;
                    B = b;
                    break;

                // Red is the dominant color

                case 5:
                    R = b;
                    G = pv;
                    B = qv;
                    break;

                // Just in case we overshoot on our math by a little, we put these here.

                case 6:
                    R = b;
                    G = tv;
                    B = pv;
                    break;
                case -1:
                    R = b;
                    G = pv;
                    B = qv;
                    break;

                default:
                    R = G = B = b; // Just pretend its black/white
                    break;
            }
        }
        // Scaling truncates rather than rounds, so the 0.5 above becomes 127, not 128.
        r = (byte)ClampValue((int)(R * 255.0));
        g = (byte)ClampValue((int)(G * 255.0));
        bl = (byte)ClampValue((int)(B * 255.0));
    }

    public static implicit operator HsbColor(Color color)
        => new HsbColor(color);

    public static implicit operator HsbColor(SysColor color)
        => new HsbColor(color);

    public static implicit operator Color(HsbColor hsbColor)
    {
        HsbToRgb(hsbColor._h, hsbColor._s, hsbColor._b, out var r, out var g, out var b);
        // Alpha is stored as a 0..1 fraction and scaled back to 0..255 here by truncation, so an
        // alpha of 0.5 gives 127.
        return Color.FromArgb((byte)(hsbColor._a * 255), r, g, b);
    }

    public static implicit operator SysColor(HsbColor hsbColor)
    {
        HsbToRgb(hsbColor._h, hsbColor._s, hsbColor._b, out var r, out var g, out var b);
        return SysColor.FromArgb((int)(hsbColor._a * 255), r, g, b);
    }

    public HsbColor(SysColor color)
    {
        this = default;
        _h = color.GetHue();
        // Saturation and brightness of HSV, as HsbToRgb reads them (GDI's GetSaturation and GetBrightness are HSL's).
        _b = Math.Max(color.R, Math.Max(color.G, color.B)) / 255.0;
        // For R=200, G=100, B=100, brightness is 200/255 ≈ 0.784 and saturation is 1 −
        // (100/255)/0.784 = 0.5. Black takes saturation 0, which avoids dividing by zero.
        _s = _b == 0 ? 0 : 1 - Math.Min(color.R, Math.Min(color.G, color.B)) / 255.0 / _b;
        _a = color.A / 255.0;

    }

    public HsbColor(Color color)
        : this(WpfToGdi(color)) { }

    public HsbColor(double h, double s, double b, double? a = null)
    {
        this = default;
        // Pins each argument to the nearest limit of its range, including values produced by the
        // Scale methods. An omitted alpha means fully opaque.
        _h = Math.Max(Math.Min(h, 360), 0);
        _s = Math.Max(Math.Min(s, 1), 0);
        _b = Math.Max(Math.Min(b, 1), 0);
        _a = Math.Max(Math.Min(a ?? 1, 1), 0);
    }

    /// <summary>
    /// With relative set to true, the argument multiplies the current value; otherwise it replaces
    /// it. For example, ScaleBrightness(0.5) halves the brightness and ScaleBrightness(0.5, false)
    /// sets it to 0.5.
    /// </summary>
    public HsbColor ScaleHue(double h, bool relative = true)
    {
        return new HsbColor((relative ? _h * h : h), _s, _b, _a);
    }

    public HsbColor ScaleSaturation(double s, bool relative = true)
    {
        return new HsbColor(_h, (relative ? _s * s : s), _b, _a);
    }

    public HsbColor ScaleBrightness(double b, bool relative = true)
    {
        return new HsbColor(_h, _s, (relative ? _b * b : b), _a);
    }
}
