using System;

namespace SoldeVik.TelroDor.Internal
{
    // Colour model conversions to RGB (0-255 channels) for the CIM colours: CMYK and HSV components in
    // percent (hue in degrees), Lab and XYZ against the D65 white point (XYZ on the 0-100 scale), sRGB gamma.
    internal static class ColorSpaceConverter
    {
        public static (double red, double green, double blue) CmykToRgb(double c, double m, double y, double k)
        {
            double black = 1 - k / 100.0;
            return (255 * (1 - c / 100.0) * black, 255 * (1 - m / 100.0) * black, 255 * (1 - y / 100.0) * black);
        }

        public static (double red, double green, double blue) HsvToRgb(double h, double s, double v)
        {
            double value = v / 100.0, saturation = s / 100.0;
            double chroma = value * saturation;
            double sector = ((h % 360 + 360) % 360) / 60.0;
            double x = chroma * (1 - Math.Abs(sector % 2 - 1));
            (double r, double g, double b) = (int)sector switch
            {
                0 => (chroma, x, 0.0),
                1 => (x, chroma, 0.0),
                2 => (0.0, chroma, x),
                3 => (0.0, x, chroma),
                4 => (x, 0.0, chroma),
                _ => (chroma, 0.0, x)
            };
            double offset = value - chroma;
            return (255 * (r + offset), 255 * (g + offset), 255 * (b + offset));
        }

        public static (double red, double green, double blue) LabToRgb(double l, double a, double b)
        {
            double fy = (l + 16) / 116.0;
            double fx = fy + a / 500.0;
            double fz = fy - b / 200.0;
            static double Inverse(double t) => t > 6.0 / 29 ? t * t * t : 3 * (6.0 / 29) * (6.0 / 29) * (t - 4.0 / 29);
            return XyzToRgb(95.047 * Inverse(fx), 100.0 * Inverse(fy), 108.883 * Inverse(fz));
        }

        public static (double red, double green, double blue) XyzToRgb(double x, double y, double z)
        {
            x /= 100.0; y /= 100.0; z /= 100.0;
            double r = 3.2406 * x - 1.5372 * y - 0.4986 * z;
            double g = -0.9689 * x + 1.8758 * y + 0.0415 * z;
            double b = 0.0557 * x - 0.2040 * y + 1.0570 * z;
            static double Gamma(double c)
            {
                c = c <= 0.0031308 ? 12.92 * c : 1.055 * Math.Pow(c, 1 / 2.4) - 0.055;
                return Math.Round(255 * Math.Clamp(c, 0, 1), 3);
            }
            return (Gamma(r), Gamma(g), Gamma(b));
        }
    }
}
