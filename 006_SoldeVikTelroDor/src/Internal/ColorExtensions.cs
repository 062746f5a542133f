/*
 * Converts ArcGIS colours from any colour model to RGB. It also converts between ArcGIS colours,
 * whose alpha is a 0–100 percentage, and export colours, whose alpha is a 0–255 byte, applying
 * layer transparency on the way out.
 */
using ArcGIS.Core.CIM;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Geoprocessing.Data;

namespace SoldeVik.TelroDor.Internal;

using System;

internal static class ColorExtensions
{
	/// <summary>
	/// RGB input is returned as the same instance. The result is null for null, HSL or unrecognised
	/// models, so callers must handle null. Converted colours keep the source alpha.
	/// </summary>
	public static CIMRGBColor ToRgbColor(this CIMColor color)
	{
		if (color == null)
		{
			return null;
		}
		if (color is CIMCMYKColor cmyk)
		{
			(double red, double green, double blue) = ColorConversion.CmykToRgb(cmyk.C, cmyk.M, cmyk.Y, cmyk.K);
			return CIMColor.CreateRGBColor(red, green, blue, color.Alpha) as CIMRGBColor;
		}
		if (color is CIMGrayColor gray)
		{
			float level = gray.Level;
			// The gray level is copied into all three channels.
			return CIMColor.CreateRGBColor(level, level, level, color.Alpha) as CIMRGBColor;
		}
		if (color is CIMHSLColor)
		{
			return null;
		}
		if (color is CIMHSVColor hsv)
		{
			(double red, double green, double blue) = ColorConversion.HsvToRgb(hsv.H, hsv.S, hsv.V);
			return CIMColor.CreateRGBColor(red, green, blue, color.Alpha) as CIMRGBColor;
		}
		if (color is CIMLABColor lab)
		{
			(double red, double green, double blue) = ColorConversion.LabToRgb(lab.L, lab.A, lab.B);
			return CIMColor.CreateRGBColor(red, green, blue, color.Alpha) as CIMRGBColor;
		}
		if (color is CIMRGBColor rgb)
		{
			return rgb;
		}
		if (color is CIMXYZColor xyz)
		{
			(double red, double green, double blue) = ColorConversion.XyzToRgb(xyz.X, xyz.Y, xyz.Z);
			return CIMColor.CreateRGBColor(red, green, blue, color.Alpha) as CIMRGBColor;
		}
		return null;
	}

	internal static CIMColor ToCimColor(ColorStyle.Color color, bool grayOutWhite = false, bool whiteForBlack = false)
	{
		CIMRGBColor result = new CIMRGBColor();
		// Pure white is checked first, so with both flags set, white still turns gray 178 and
		// black still turns white.
		if (grayOutWhite && color.Red == 255 && color.Green == 255 && color.Blue == 255)
		{
			result.B = 178f;
			result.G = 178f;
			result.R = 178f;
		}
		else if (whiteForBlack && color.Red == 0 && color.Green == 0 && color.Blue == 0)
		{
			result.B = 255f;
			result.G = 255f;
			result.R = 255f;
		}
		else
		{
			result.R = color.Red;
			result.G = color.Green;
			result.B = color.Blue;
		}
		// A byte alpha of 255 becomes 100, and 128 becomes about 50.2.
		result.Alpha = 100f * color.Alpha / 255f;
		return result;
	}

	internal static ColorStyle.Color ToColorValue(CIMColor color, byte transparency)
	{
		// With source alpha 100 and transparency 20, opacity is 80 and A = 100 × 2.55 × 80 / 100 =
		// 204. Convert.ToByte rounds and throws OverflowException for channel values outside
		// 0–255.
		byte opacity = (byte)(100 - transparency);
		CIMRGBColor rgb = color.ToRgbColor();
		if (rgb == null)
		{
			rgb = new CIMRGBColor();
		}
		return new ColorStyle.Color
		{
			Alpha = Convert.ToByte(rgb.Alpha * 2.55 * opacity / 100d),
			Blue = Convert.ToByte(rgb.B),
			Green = Convert.ToByte(rgb.G),
			Red = Convert.ToByte(rgb.R)
		};
	}
}
