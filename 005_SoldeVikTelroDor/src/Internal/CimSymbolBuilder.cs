/*
 * Converts between KML style objects and ArcGIS CIM symbols in both directions. The KML-to-CIM
 * methods wrap their result in SymbolResult, and the CIM-to-KML methods build KML styles whose
 * colors are tinted with the given alpha. Marker and text construction run inside QueuedTask.Run.
 * Both polygon conversions share GetStroke, so the outline flag and the outline style are taken
 * from the same stroke layer.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal sealed class CimSymbolBuilder
{
  internal static SymbolResult CreateSolidStroke(KmlLineStyle lineStyle)
  {
    ArgumentGuard.NotNull(lineStyle, StringResourceDecoder.Decrypt("", 60580));
    // A missing color falls back to a default KmlColor, so the conversion is never handed null.
    ColorStyle.KmlColor kmlColor = lineStyle.Color ?? new ColorStyle.KmlColor();
    CIMColor color = ColorConversion.FromComponents(kmlColor, true, false);
    float? width = lineStyle.Width;
    float strokeWidth = width.GetValueOrDefault(1f);
    return new SymbolResult(SymbolFactory.Instance.ConstructStroke(color, Convert.ToDouble(strokeWidth)) as CIMSolidStroke);
  }

  internal static KmlLineStyle CreateLineSymbol(CIMLineSymbol lineSymbol, byte alpha)
  {
    // Takes the last CIMStroke layer. With none, the width stays null and falls back to 1.
    CIMStroke stroke = lineSymbol.SymbolLayers.OfType<CIMStroke>().LastOrDefault();
    double? strokeWidth = stroke != null ? stroke.Width : (double?)null;
    float? width = strokeWidth.HasValue ? (float)strokeWidth.GetValueOrDefault() : (float?)null;
    float lineWidth = width.GetValueOrDefault(1f);
    CIMColor color = lineSymbol.GetColor();
    KmlLineStyle lineStyle = new KmlLineStyle();
    lineStyle.Color = ColorConversion.ToTintedComponents(color, alpha);
    lineStyle.Width = (float)Convert.ToDouble(lineWidth);
    return lineStyle;
  }

  internal static SymbolResult CreateFillLayer(PolyStyle polyStyle, KmlLineStyle lineStyle)
  {
    // A null polyStyle still yields a SymbolResult, one whose Symbol is null.
    CIMFill fill = null;
    if (polyStyle != null)
    {
      ColorStyle.KmlColor kmlColor = polyStyle.Color ?? new ColorStyle.KmlColor();
      CIMColor color = ColorConversion.FromComponents(kmlColor, true, false);
      fill = SymbolFactory.Instance.ConstructSolidFill(color);
    }
    return new SymbolResult(fill);
  }

  internal static PolyStyle CreatePolygonSymbol(CIMPolygonSymbol polygonSymbol, byte alpha)
  {
    CIMColor color = polygonSymbol.GetColor();
    PolyStyle polyStyle = new PolyStyle();
    polyStyle.Color = ColorConversion.ToTintedComponents(color, alpha);
    CIMSolidStroke stroke = GetStroke(polygonSymbol);
    // GetStroke may return an invisible stroke as a fallback, so visibility is checked again here.
    bool hasOutline = stroke != null && IsVisibleStroke(stroke);
    polyStyle.Outline = hasOutline;
    // Fill is true if any fill layer exists, whether or not it is visible.
    polyStyle.Fill = polygonSymbol.SymbolLayers.Any(layer => layer is CIMFill);
    return polyStyle;
  }

  internal static KmlLineStyle CreateOutlineSymbol(CIMPolygonSymbol polygonSymbol, byte alpha)
  {
    CIMSolidStroke stroke = GetStroke(polygonSymbol);
    // Callers must handle null when the polygon has no solid stroke at all.
    if (stroke == null)
      return null;
    // Falls back from the stroke color to the polygon's outline color, then to its main color.
    CIMColor color = stroke.Color ?? polygonSymbol.GetOutlineColor() ?? polygonSymbol.GetColor();
    KmlLineStyle lineStyle = new KmlLineStyle();
    lineStyle.Color = ColorConversion.ToTintedComponents(color, alpha);
    lineStyle.Width = (float)stroke.Width;
    return lineStyle;
  }

  private static CIMSolidStroke GetStroke(CIMMultiLayerSymbol symbol)
  {
    // After reversing, the last visible solid stroke wins, then the last one of any kind. An empty
    // list gives null.
    var strokes = symbol.SymbolLayers.OfType<CIMSolidStroke>().Reverse().ToList();
    return strokes.FirstOrDefault(IsVisibleStroke) ?? strokes.FirstOrDefault();
  }

  private static bool IsVisibleStroke(CIMSolidStroke stroke)
  {
    // The negated comparison also rejects a NaN width, so only enabled strokes with a positive
    // width and non-zero alpha count.
    if (!stroke.Enable || !(stroke.Width > 0d))
      return false;
    CIMColor color = stroke.Color;
    if (color == null)
      return false;
    return color.Alpha > 0f;
  }

  internal static async Task<SymbolResult> CreatePictureMarkerAsync(KmlIconStyle iconStyle, PushpinMarkerFactory markerFactory)
  {
    ArgumentGuard.NotNull(iconStyle, StringResourceDecoder.Decrypt("", 61267));
    float size = iconStyle.Scale.GetValueOrDefault(1f);
    // A missing heading gives a rotation of 0.
    float rotation = iconStyle.Heading.GetValueOrDefault();
    ColorStyle.KmlColor kmlColor = iconStyle.Color ?? new ColorStyle.KmlColor();
    CIMColor color = ColorConversion.FromComponents(kmlColor, false, false);
    Icon icon = iconStyle.Icon;
    CIMPictureMarker marker = await QueuedTask.Run(() =>
    {
      // Without an icon, the default marker uses only the scale, and rotation and color are
      // ignored.
      if (icon == null)
        return markerFactory.CreateDefaultMarker(size);
      return markerFactory.CreateMarker(icon.Href, size, rotation, color);
    });
    return new SymbolResult(marker);
  }

  internal static async Task<SymbolResult> CreateTextSymbolAsync(KmlLabelStyle labelStyle)
  {
    ArgumentGuard.NotNull(labelStyle, StringResourceDecoder.Decrypt("", 60507));
    ColorStyle.KmlColor kmlColor = labelStyle.Color ?? new ColorStyle.KmlColor();
    CIMColor color = ColorConversion.FromComponents(kmlColor, false, true);
    float scale = labelStyle.Scale.GetValueOrDefault(1f);
    // A zero scale returns a null task result rather than a SymbolResult. This mirrors
    // CreateTextSymbolReference, which writes Scale 0 for a null text symbol.
    if (Math.Abs(scale) < float.Epsilon)
      return null;
    CIMTextSymbol textSymbol = await QueuedTask.Run(() =>
    {
      CIMTextSymbol defaultSymbol = SymbolFactory.Instance.ConstructTextSymbol();
      // The height is the factory default scaled, so a scale of 2 doubles it.
      return SymbolFactory.Instance.ConstructTextSymbol(color, defaultSymbol.Height * scale);
    });
    return new SymbolResult(textSymbol);
  }

  internal static KmlLabelStyle CreateTextSymbolReference(CIMTextSymbol textSymbol, byte alpha)
  {
    if (textSymbol == null)
    {
      KmlLabelStyle emptyStyle = new KmlLabelStyle();
      emptyStyle.Scale = 0f;
      return emptyStyle;
    }
    CIMColor color = textSymbol.GetColor();
    KmlLabelStyle labelStyle = new KmlLabelStyle();
    labelStyle.Color = ColorConversion.ToTintedComponents(color, alpha);
    // For example, a height of 18 gives a scale of 1.5.
    labelStyle.Scale = (float)(textSymbol.Height / 12d);
    return labelStyle;
  }

  /// <summary>
  /// An immutable holder whose wrapped CIMObject may be null, as when CreateFillLayer is given no
  /// PolyStyle.
  /// </summary>
  internal class SymbolResult
  {
    private readonly CIMObject _symbol;

    internal SymbolResult(CIMObject symbol)
    {
      _symbol = symbol;
    }

    internal CIMObject Symbol => _symbol;
  }
}
