/*
 * Draws length labels as text graphics on a map view for polyline and polygon geometries.
 * AttachLayer must run first: it builds the shared text symbol and decides, from the tool's split
 * settings and the layer's shape type, whether multipart shapes are labelled per part.
 * CreateOverlayAsync and Update then walk the parts, place each label via GetLocation, build its
 * text via GetLabel, and collect the overlays in one DisposableCollection. Update empties and
 * refills that collection. Settings are read from the ShowLengthTool singleton on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Common.Enums;
using SoldeVik.TelroDor.Tools.MapOverlay;
using SoldeVik.TelroDor.Utilities;
namespace SoldeVik.TelroDor.Internal;

internal sealed class LengthLabelOverlay : IMapOverlay
{
	private CIMSymbolReference symbol;

	private bool explodeMultipart;

	private static readonly string[] suffixes = new string[2] { "m", "km" };

	/// <summary>
	/// Paired by index with suffixes: exponent 0 uses "m" and exponent 3 uses "km".
	/// </summary>
	private static readonly List<int> rounders = new List<int> { 0, 3 };

	/// <summary>
	/// Successive divisors: feet divided by 3 gives yards, and yards divided by 1760 gives miles.
	/// Indexes match segmentLengthSuffixes, and the first entry is never used as a divisor.
	/// </summary>
	private static readonly List<int> segmentLengthDecimals = new List<int> { 1, 3, 1760 };

	private static readonly string[] segmentLengthSuffixes = new string[3] { "ft", "yd", "mi" };

	/// <summary>
	/// Source, DynamicMetric and DynamicImperial have no entry here, so ConvertDistance adds no
	/// suffix for them.
	/// </summary>
	private static readonly Dictionary<DisplayLengthUnits, string> displayLengthUnitsSuffixes = new Dictionary<DisplayLengthUnits, string>
	{
		{
			DisplayLengthUnits.Inches,
			"in"
		},
		{
			DisplayLengthUnits.Feet,
			"ft"
		},
		{
			DisplayLengthUnits.Yards,
			"yd"
		},
		{
			DisplayLengthUnits.Miles,
			"mi"
		},
		{
			DisplayLengthUnits.Centimeters,
			"cm"
		},
		{
			DisplayLengthUnits.Meters,
			"m"
		},
		{
			DisplayLengthUnits.Kilometers,
			"km"
		}
	};

	public string Key { get; } = "SoldeVik_ShowLength";

	public void AttachLayer(FeatureLayer layer)
	{
		ShowLengthTool showLengthTool = XtSingleton<ShowLengthTool>.Instance;
		CIMColor cimcolor = ColorFactory.Instance.CreateColor(showLengthTool.View.Color);
		CIMTextSymbol textSymbol = ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructTextSymbol(cimcolor, showLengthTool.View.Size);
		textSymbol.HorizontalAlignment = HorizontalAlignment.Center;
		// Polygon labels sit at the centroid with the text hanging below it, while line labels sit
		// above their anchor.
		textSymbol.VerticalAlignment = layer.ShapeType == esriGeometryType.esriGeometryPolygon ? VerticalAlignment.Top : VerticalAlignment.Bottom;
		symbol = textSymbol.MakeSymbolReference();
		explodeMultipart = layer.ShapeType == esriGeometryType.esriGeometryPolygon
			? showLengthTool.SplitPolygons == SplitGeometry.SPLIT_INTO_COMPONENTS
			: showLengthTool.SplitPolylines == SplitGeometry.SPLIT_INTO_PARTS;
	}

	public async Task<IDisposable> CreateOverlayAsync(MapView mapView, Geometry geometry)
	{
		// Points and empty shapes get no label, and the null result means there is no overlay for
		// Update to refresh.
		if (!(geometry is Multipart) || geometry.IsEmpty)
		{
			return null;
		}
		ShowLengthTool showLengthTool = XtSingleton<ShowLengthTool>.Instance;
		SpatialReference spatialReference = showLengthTool.GetSpatialReference(mapView);
		DisplayLengthUnits displayLengthUnits = showLengthTool.Units.DisplayUnits;
		int decimals = showLengthTool.View.DecimalPlaces;
		DisposableCollection disposables = new DisposableCollection();
		foreach (Geometry part in PartsOrSelf(geometry))
		{
			// A failing part is logged and skipped, so the remaining parts still get labels.
			try
			{
				CIMTextGraphic graphic = CreateTextGraphic(mapView, part, spatialReference, displayLengthUnits, decimals);
				IDisposable overlay = await mapView.AddOverlayAsync(graphic, -1.0);
				disposables.Add(overlay);
			}
			catch (Exception exception)
			{
				SingletonHolder0275.LogException(exception);
			}
		}
		return disposables;
	}

	public void Update(MapView mapView, IDisposable disposable, Geometry geometry)
	{
		if (disposable == null || !(geometry is Multipart) || geometry.IsEmpty)
		{
			return;
		}
		ShowLengthTool showLengthTool = XtSingleton<ShowLengthTool>.Instance;
		SpatialReference spatialReference = showLengthTool.GetSpatialReference(mapView);
		DisplayLengthUnits displayLengthUnits = showLengthTool.Units.DisplayUnits;
		int decimals = showLengthTool.View.DecimalPlaces;
		// The cast assumes the handle came from CreateOverlayAsync and fails otherwise. The
		// collection is cleared and then rebuilt synchronously with the current settings.
		DisposableCollection disposables = (DisposableCollection)disposable;
		disposables.Clear();
		foreach (Geometry geometry2 in PartsOrSelf(geometry))
		{
			try
			{
				CIMTextGraphic graphic = CreateTextGraphic(mapView, geometry2, spatialReference, displayLengthUnits, decimals);
				IDisposable overlay = mapView.AddOverlay(graphic, -1.0);
				disposables.Add(overlay);
			}
			catch (Exception exception)
			{
				SingletonHolder0275.LogException(exception);
			}
		}
	}

	private IEnumerable<Geometry> PartsOrSelf(Geometry geometryToOverlay)
	{
		if (!explodeMultipart)
		{
			return geometryToOverlay.ToSingleSequence();
		}
		// When exploding is on, each part or component becomes its own labelled geometry.
		return GeometryEngine.Instance.MultipartToSinglePart(geometryToOverlay);
	}

	private CIMTextGraphic CreateTextGraphic(MapView mapView, Geometry geometryToOverlay, SpatialReference displaySr, DisplayLengthUnits displayLengthUnits, int decimals)
	{
		CIMTextGraphic cIMTextGraphic = new CIMTextGraphic();
		cIMTextGraphic.Shape = GetLocation(geometryToOverlay, mapView);
		cIMTextGraphic.Text = GetLabel(geometryToOverlay, displaySr, displayLengthUnits, decimals);
		cIMTextGraphic.Symbol = symbol;
		cIMTextGraphic.Placement = Anchor.RightMidPoint;
		return cIMTextGraphic;
	}

	private static Geometry GetLocation(Geometry geometry, MapView mapView)
	{
		Geometry geometry2 = mapView.ToMapSpatialReference(geometry);
		geometry = geometry2;
		// Polygon labels go at the centroid. A polyline keeps its own shape, and the RightMidPoint
		// anchor positions the text against it.
		if (!geometry.IsEmpty && geometry is Polygon polygon)
		{
			return GeometryEngine.Instance.Centroid(polygon);
		}
		return geometry;
	}

	private static string GetLabel(Geometry geometry, SpatialReference sr, DisplayLengthUnits displayLengthUnits, int decimals)
	{
		if (sr != null)
		{
			geometry = geometry.ProjectTo(sr);
		}
		// With decimals set to 2 the format is "0.##", so 12.345 shows as 12.35 and 12.5 shows as
		// 12.5.
		string numFormat = "0." + new string('#', decimals);
		sr = geometry.SpatialReference;
		double num = ((Multipart)geometry).Length;
		// For an unknown reference, the raw length gets the requested unit's suffix, or no suffix
		// for Source and the dynamic units.
		if (sr.IsUnknown)
		{
			return ConvertDistance(num, numFormat, displayLengthUnits);
		}
		// Geographic lengths are shown as they are, with no conversion and no suffix.
		if (sr.IsGeographic)
		{
			return num.ToString(numFormat);
		}
		DisplayLengthUnits displayLengthUnits2 = sr.Unit.ToDisplayLengthUnits();
		if (displayLengthUnits == DisplayLengthUnits.Source)
		{
			return ConvertDistance(num, numFormat, displayLengthUnits2);
		}
		if (displayLengthUnits == DisplayLengthUnits.DynamicMetric)
		{
			// FormatLength takes the decimal count rather than the format string.
			num = num.FromSpatialReferenceUnit(sr, DisplayLengthUnits.Meters.ToUnits());
			return FormatLength(num, decimals);
		}
		if (displayLengthUnits == DisplayLengthUnits.DynamicImperial)
		{
			num = num.FromSpatialReferenceUnit(sr, DisplayLengthUnits.Feet.ToUnits());
			return FormatImperialLength(num, numFormat);
		}
		// The dictionary indexer on the next line needs one of its seven fixed units.
		num = num.FromSpatialReferenceUnit(sr, displayLengthUnits.ToUnits());
		return num.ToString(numFormat) + StringResourceDecoder.Decrypt("", 58939) + displayLengthUnitsSuffixes[displayLengthUnits];
	}

	private static string ConvertDistance(double value, string numFormat, DisplayLengthUnits displayLengthUnits)
	{
		string result = value.ToString(numFormat);
		if (displayLengthUnitsSuffixes.TryGetValue(displayLengthUnits, out var value2))
		{
			result = result + StringResourceDecoder.Decrypt("", 57542) + value2;
		}
		return result;
	}

	public static string FormatLength(double value, int decimals = 0)
	{
		if (value == 0.0)
		{
			return StringResourceDecoder.Decrypt("", 61805);
		}
		double num = Math.Abs(value);
		int threshold = Convert.ToInt32(Math.Floor(Math.Log(num, 10.0)));
		// For 2500 m, log10 is 3.4, so the threshold is 3, the exponent is 3 and the label is 2.5
		// km. For 999 m the threshold is 2 and the exponent is 0. Below 1 m the threshold is
		// negative, no entry matches, and LastOrDefault's default of 0 keeps metres.
		int exponent = rounders.LastOrDefault(n => n <= threshold);
		int index = rounders.IndexOf(exponent);
		double rounded = Math.Round(num / Math.Pow(10.0, exponent), decimals);
		return $"{Math.Sign(value) * rounded}{StringResourceDecoder.Decrypt("", 57730)}{suffixes[index]}";
	}

	public static string FormatImperialLength(double length, string numFormat)
	{
		if (length == 0.0)
		{
			return StringResourceDecoder.Decrypt("", 60940);
		}
		double num = Math.Abs(length);
		int index = 0;
		int i = 1;
		int count = segmentLengthDecimals.Count;
		// The value moves up a unit only while the converted value exceeds 1. For example, 6000 ft
		// becomes 2000 yd and then 1.14 mi, while exactly 3 ft stays 3 ft.
		while (i < count)
		{
			double converted = num / segmentLengthDecimals[i];
			if (!(converted > 1.0))
			{
				break;
			}
			num = converted;
			index = i;
			i++;
		}
		// The sign is restored here, because the loop works on the absolute value.
		length = Math.Sign(length) * num;
		return length.ToString(numFormat) + StringResourceDecoder.Decrypt("", 57643) + segmentLengthSuffixes[index];
	}
}
