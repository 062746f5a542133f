/*
 * Converts ArcGIS line, polygon and text symbols into export styles, folding a transparency
 * percentage into each colour through ColorExtensions.ToColorValue. Line widths are scaled for DPI
 * through ToPoints, and both polygon methods share one search for the stroke layer to use.
 */
using ArcGIS.Core.CIM;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Geoprocessing.Data;

namespace SoldeVik.TelroDor.Internal;

using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class SymbolConverter
{
	private const float PointsPerInch = 72f;

	internal static LineStyle ToLineStrokeSymbol(CIMLineSymbol symbol, byte transparency)
	{
		// The last CIMStroke layer is used; if there is none, the width defaults to 1 before
		// scaling.
		CIMStroke stroke = symbol.SymbolLayers.OfType<CIMStroke>().LastOrDefault();
		double? strokeWidth = stroke?.Width;
		float? width = strokeWidth.HasValue ? (float)strokeWidth.Value : (float?)null;
		float size = width.GetValueOrDefault(1f);
		CIMColor color = symbol.GetColor();
		return new LineStyle
		{
			ColorValue = ColorExtensions.ToColorValue(color, transparency),
			Width = (float)SymbolConverter.ToPoints(size)
		};
	}

	internal static double ToPoints(double value)
	{
		// At 96 DPI the scale is 96/72 = 1.333, so a width of 1 becomes 1.33.
		float scale = DisplayHelper.GetDpi() / PointsPerInch;
		return Math.Round(value * scale, 2);
	}

	internal static PolyStyle ToPolygonSymbol(CIMPolygonSymbol symbol, byte transparency)
	{
		CIMColor color = symbol.GetColor();
		PolyStyle style = new PolyStyle
		{
			ColorValue = ColorExtensions.ToColorValue(color, transparency)
		};
		CIMSolidStroke stroke = SymbolConverter.FindVisibleStroke(symbol);
		// This is false when the stroke found is a disabled fallback, even though a stroke exists.
		style.Outline = (stroke != null && stroke.Enable);
		style.Fill = symbol.SymbolLayers.Any<CIMSymbolLayer>((CIMSymbolLayer layer) => layer is CIMFill);
		return style;
	}

	internal static LineStyle ToPolygonOutline(CIMPolygonSymbol symbol, byte transparency)
	{
		CIMSolidStroke stroke = SymbolConverter.FindVisibleStroke(symbol);
		if (stroke == null)
		{
			return null;
		}
		// The colour falls back to the outline colour, then to the symbol colour; the width is
		// used without DPI scaling.
		CIMColor color = stroke.Color;
		if (color == null)
		{
			color = symbol.GetPolygonColor();
			if (color == null)
			{
				color = symbol.GetColor();
			}
		}
		return new LineStyle
		{
			ColorValue = ColorExtensions.ToColorValue(color, transparency),
			Width = (float)stroke.Width
		};
	}

	private static CIMSolidStroke FindVisibleStroke(CIMMultiLayerSymbol symbol)
	{
		// The list is reversed so the last stroke is tried first. If none is visible, the last
		// stroke is returned anyway; the result is null only when there are no solid strokes.
		List<CIMSolidStroke> strokes = symbol.SymbolLayers.OfType<CIMSolidStroke>().Reverse().ToList();
		CIMSolidStroke stroke = strokes.FirstOrDefault(SymbolConverter.IsVisibleStroke);
		if (stroke == null)
		{
			stroke = strokes.FirstOrDefault();
		}
		return stroke;
	}

	private static bool IsVisibleStroke(CIMSolidStroke stroke)
	{
		if (!stroke.Enable || !(stroke.Width > 0.0))
		{
			return false;
		}
		CIMColor color = stroke.Color;
		if (color == null)
		{
			return false;
		}
		return color.Alpha > 0f;
	}

	internal static LabelStyle ToTextSymbol(CIMTextSymbol symbol, byte transparency)
	{
		// Size is the height divided by 12, so a height of 24 gives 2; a null symbol gives size 0
		// and leaves the colour unset.
		if (symbol == null)
		{
			return new LabelStyle
			{
				Scale = 0f
			};
		}
		CIMColor color = symbol.GetColor();
		return new LabelStyle
		{
			ColorValue = ColorExtensions.ToColorValue(color, transparency),
			Scale = (float)(symbol.Height / 12d)
		};
	}
}
