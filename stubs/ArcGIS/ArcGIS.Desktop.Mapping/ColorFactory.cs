// Stand-in for the GIS host's SDK: makes CIM colours (RGB; alpha as a 0-100 percentage) from the values or colours given, and turns
// gray, CMYK, HSV and HSL colours into RGB by the usual formulas (other colour models are not stood in).
using System;
using ArcGIS.Core.CIM;

namespace ArcGIS.Desktop.Mapping {
	public class ColorFactory {
		public static ColorFactory Instance { get; } = new ColorFactory();

		public CIMColor CreateRGBColor(double red, double green, double blue, double alpha = 100) => CIMColor.CreateRGBColor(red, green, blue, alpha);

		public CIMColor CreateColor(System.Drawing.Color color) => CreateRGBColor(color.R, color.G, color.B, color.A * 100.0 / 255);

		public CIMColor CreateColor(System.Windows.Media.Color color) => CreateRGBColor(color.R, color.G, color.B, color.A * 100.0 / 255);

		public CIMColor RedRGB => CreateRGBColor(255, 0, 0);

		public CIMColor GreyRGB => CreateRGBColor(128, 128, 128);

		public CIMColor BlackRGB => CreateRGBColor(0, 0, 0);

		public CIMColor YellowRGB => CreateRGBColor(255, 255, 0);

		// Gray level and RGB 0-255; CMYK, saturation, value and lightness 0-100; hue 0-360. The alpha is kept.
		public CIMRGBColor ConvertToRGB(CIMColor color) {
			var v = color.Values;
			(double r, double g, double b) = color switch {
				CIMRGBColor => (v[0], v[1], v[2]),
				CIMGrayColor => (v[0], v[0], v[0]),
				CIMCMYKColor => (255 * (1 - v[0] / 100.0) * (1 - v[3] / 100.0), 255 * (1 - v[1] / 100.0) * (1 - v[3] / 100.0), 255 * (1 - v[2] / 100.0) * (1 - v[3] / 100.0)),
				CIMHSVColor => FromHue(v[0], v[2] / 100.0 * v[1] / 100.0, v[2] / 100.0 - v[2] / 100.0 * v[1] / 100.0),
				CIMHSLColor => FromHue(v[0], (1 - Math.Abs(2 * v[2] / 100.0 - 1)) * v[1] / 100.0, v[2] / 100.0 - (1 - Math.Abs(2 * v[2] / 100.0 - 1)) * v[1] / 100.0 / 2),
				_ => throw new NotSupportedException($"Converting {color.GetType().Name} to RGB is not stood in.")
			};
			return new CIMRGBColor { R = (float)r, G = (float)g, B = (float)b, Alpha = color.Alpha };
		}

		// The RGB of a hue with the chroma and the lightness offset given (0-1), on a 0-255 scale.
		private static (double, double, double) FromHue(double hue, double chroma, double offset) {
			var h = (hue % 360 + 360) % 360 / 60;
			var x = chroma * (1 - Math.Abs(h % 2 - 1));
			(double r, double g, double b) = (int)h switch { 0 => (chroma, x, 0d), 1 => (x, chroma, 0d), 2 => (0d, chroma, x), 3 => (0d, x, chroma), 4 => (x, 0d, chroma), _ => (chroma, 0d, x) };
			return ((r + offset) * 255, (g + offset) * 255, (b + offset) * 255);
		}
	}
}
