/*
 * Converts colors between ArcGIS CIM color objects and ColorStyle.KmlColor byte components.
 * ToRgbColor turns a CIM color into RGB, using ColorSpaceConverter for CMYK, HSV, LAB and XYZ.
 * ToTintedComponents builds on it to emit byte components with transparency folded into alpha, and
 * FromComponents goes the other way. CIM alpha is a 0–100 percentage, while component alpha spans
 * 0–255.
 */
using System;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class ColorConversion
{
	/// <summary>
	/// RGB input is returned as is, and converted colors keep the source Alpha. Null input or any
	/// type without a branch below gives null.
	/// </summary>
	internal static CIMRGBColor ToRgbColor(this CIMColor c)
	{
		CIMColor cIMColor = c;
		if (cIMColor == null)
		{
			return null;
		}
		if (cIMColor is CIMCMYKColor cIMCMYKColor)
		{
			(double red, double green, double blue) = ColorSpaceConverter.CmykToRgb(cIMCMYKColor.C, cIMCMYKColor.M, cIMCMYKColor.Y, cIMCMYKColor.K);
			return ColorFactory.Instance.CreateRGBColor(red, green, blue, cIMColor.Alpha) as CIMRGBColor;
		}
		if (cIMColor is CIMGrayColor cIMGrayColor)
		{
			float num = cIMGrayColor.Level;
			// The gray Level is used as-is for all three channels.
			return ColorFactory.Instance.CreateRGBColor(num, num, num, cIMColor.Alpha) as CIMRGBColor;
		}
		if (cIMColor is CIMHSLColor)
		{
			return null;
		}
		if (cIMColor is CIMHSVColor cIMHSVColor)
		{
			(double red, double green, double blue) = ColorSpaceConverter.HsvToRgb(cIMHSVColor.H, cIMHSVColor.S, cIMHSVColor.V);
			return ColorFactory.Instance.CreateRGBColor(red, green, blue, cIMColor.Alpha) as CIMRGBColor;
		}
		if (cIMColor is CIMLABColor cIMLABColor)
		{
			(double red, double green, double blue) = ColorSpaceConverter.LabToRgb(cIMLABColor.L, cIMLABColor.A, cIMLABColor.B);
			return ColorFactory.Instance.CreateRGBColor(red, green, blue, cIMColor.Alpha) as CIMRGBColor;
		}
		if (cIMColor is CIMRGBColor cIMRGBColor)
		{
			return cIMRGBColor;
		}
		if (cIMColor is CIMXYZColor cIMXYZColor)
		{
			(double red, double green, double blue) = ColorSpaceConverter.XyzToRgb(cIMXYZColor.X, cIMXYZColor.Y, cIMXYZColor.Z);
			return ColorFactory.Instance.CreateRGBColor(red, green, blue, cIMColor.Alpha) as CIMRGBColor;
		}
		return null;
	}

	internal static CIMColor FromComponents(ColorStyle.KmlColor s, bool whiteToGray = false, bool blackToWhite = false)
	{
		CIMRGBColor cIMRGBColor = new CIMRGBColor();
		// Only exact white (255,255,255) or exact black is remapped, and only when its flag is
		// set; every other color is copied straight through.
		if (whiteToGray && s.Red == 255 && s.Green == 255 && s.Blue == 255)
		{
			cIMRGBColor.R = (cIMRGBColor.G = (cIMRGBColor.B = 178f));
		}
		else if (blackToWhite && s.Red == 0 && s.Green == 0 && s.Blue == 0)
		{
			cIMRGBColor.R = (cIMRGBColor.G = (cIMRGBColor.B = 255f));
		}
		else
		{
			cIMRGBColor.R = s.Red;
			cIMRGBColor.G = s.Green;
			cIMRGBColor.B = s.Blue;
		}
		// Scales 0–255 alpha to CIM's 0–100 percentage, so 128 gives about 50.2.
		cIMRGBColor.Alpha = 100f * s.Alpha / 255f;
		return cIMRGBColor;
	}

	internal static ColorStyle.KmlColor ToTintedComponents(CIMColor color, byte transparency)
	{
		// Turns a 0–100 transparency into opacity, so 30 leaves 70.
		byte b = (byte)(100 - transparency);
		CIMRGBColor cIMRGBColor = color.ToRgbColor();
		if (cIMRGBColor == null)
		{
			cIMRGBColor = new CIMRGBColor();
		}
		CIMRGBColor cIMRGBColor2 = cIMRGBColor;
		ColorStyle.KmlColor result = new ColorStyle.KmlColor();
		// Scales 0–100 alpha to 0–255 and then by opacity. Alpha 100 with transparency 30 gives
		// 100*2.55*70/100 = 178.5, which Convert.ToByte rounds to even, giving 178. Any value
		// outside 0–255 makes Convert.ToByte throw OverflowException.
		result.Alpha = Convert.ToByte(cIMRGBColor2.Alpha * 2.55 * b / 100.0);
		result.Red = Convert.ToByte(cIMRGBColor2.R);
		result.Green = Convert.ToByte(cIMRGBColor2.G);
		result.Blue = Convert.ToByte(cIMRGBColor2.B);
		return result;
	}
}
