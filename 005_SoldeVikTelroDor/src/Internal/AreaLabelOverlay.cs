/*
 * Draws area labels for a polygon on a map view as text graphics, with one label per single-part
 * polygon when the tool's per-part option is on. AttachLayer copies the ShowAreaTool colour, size
 * and per-part setting into instance fields that every later label uses, so it has to run before
 * any overlay is built. CreateOverlayAsync collects the first overlays into one
 * DisposableCollection, and Update clears and refills that same collection. GetLabel projects each
 * part, measures it and picks the unit, and the two dynamic modes scale the number to a larger
 * metric or imperial unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

using SoldeVik.TelroDor.Tools.MapOverlay;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class AreaLabelOverlay : IMapOverlay
    {
        public string Key { get; } = "A3ADD81F-72A0-4C8D-A09D-398F03473EC5";

        /// <summary>
        /// Stays null until AttachLayer runs, and ConstructGraphic puts this symbol on every
        /// graphic.
        /// </summary>
        private CIMSymbolReference _symbol = null;
        private bool _showHoles = false;

        private static readonly string[] _metricUnits = new[] { "m²", "km²" };
        /// <summary>
        /// These are powers of ten, 10^0 for m² and 10^6 for km², and they line up by index with
        /// _metricUnits.
        /// </summary>
        private static readonly List<int> _sizeDenominators = new()
        {
            0,
            6
        };
        /// <summary>
        /// These are step divisors in ft², then yd² (9 ft²), then mi² (3,097,600 yd²), and they
        /// line up by index with _units.
        /// </summary>
        private static readonly List<int> _thresholds = new()
        {
            1,
            9,
            3097600
        };
        private static readonly string[] _units = new[] {
            "ft²",
            "yd²",
            "mi²"
        };
        private static readonly Dictionary<DisplayAreaUnits, string> _unitDisplay = new()
        {
            { DisplayAreaUnits.SquareInches, "in²" },
            { DisplayAreaUnits.SquareFeet, "ft²" },
            { DisplayAreaUnits.SquareYards, "yd²" },
            { DisplayAreaUnits.Acres, "ac" },
            { DisplayAreaUnits.SquareMiles, "mi²" },
            { DisplayAreaUnits.SquareCentimeters, "cm²" },
            { DisplayAreaUnits.SquareMeters, "m²" },
            { DisplayAreaUnits.Ares, "a" },
            { DisplayAreaUnits.Hectares, "ha" },
            { DisplayAreaUnits.SquareKilometers, "km²" }
        };

        public void AttachLayer(FeatureLayer layer)
        {
            var tool = XtSingleton<ShowAreaTool>.Instance;

            CIMColor color = ColorFactory.Instance.CreateColor(tool.View.Color);
            CIMTextSymbol sym = ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructTextSymbol(color, tool.View.Size);
            sym.HorizontalAlignment = HorizontalAlignment.Center;
            sym.VerticalAlignment = VerticalAlignment.Bottom;
            _symbol = sym.MakeSymbolReference();
            _showHoles = tool.ShowForParts;
        }

        /// <summary>
        /// Returns null for a non-polygon or empty geometry, and Update then does nothing. A part
        /// whose label fails is logged and skipped, so the collection can hold fewer overlays than
        /// there are parts.
        /// </summary>
        public async Task<IDisposable> CreateOverlayAsync(MapView mapView, Geometry geometry)
        {
            if (geometry is not Polygon polygon || polygon.IsEmpty)
                return null;

            var tool = XtSingleton<ShowAreaTool>.Instance;
            var sr = tool.GetSpatialReference(mapView);
            var units = tool.Units.DisplayUnits;
            var decimals = tool.View.DecimalPlaces;
            var disposables = new DisposableCollection();
            foreach (var subPolygon in GetPolygons(polygon))
            {
                try
                {
                    var graphic = ConstructGraphic(mapView, subPolygon, sr, units, decimals);
                    // An index of -1 is passed to every AddOverlayAsync call.
                    IDisposable overlay = await mapView.AddOverlayAsync(graphic, -1);
                    disposables.Add(overlay);
                }
                catch (Exception ex)
                {
                    SingletonHolder0275.LogException(ex);
                }
            }
            return disposables;
        }

        public void Update(MapView mapView, IDisposable disposable, Geometry geometry)
        {
            if (disposable == null)
                return;
            if (geometry is not Polygon polygon || polygon.IsEmpty)
                return;

            var tool = XtSingleton<ShowAreaTool>.Instance;
            var sr = tool.GetSpatialReference(mapView);
            var units = tool.Units.DisplayUnits;
            var decimals = tool.View.DecimalPlaces;
            // The cast needs the DisposableCollection that CreateOverlayAsync returned. Clearing
            // it first stops old labels from staying next to the new ones.
            var disposables = (DisposableCollection)disposable;
            disposables.Clear();
            foreach (var subPolygon in GetPolygons(polygon))
            {
                try
                {
                    var graphic = ConstructGraphic(mapView, subPolygon, sr, units, decimals);
                    IDisposable overlay = mapView.AddOverlay(graphic, -1);
                    disposables.Add(overlay);
                }
                catch (Exception ex)
                {
                    SingletonHolder0275.LogException(ex);
                }
            }
        }

        private IEnumerable<Polygon> GetPolygons(Polygon polygon)
        {
            if (!_showHoles)
                return ObjectExtensions.ToSingleSequence(polygon);
            // With the option on, a multipart polygon is split into single-part polygons, and each
            // one gets its own label.
            return GeometryEngine.Instance.MultipartToSinglePart(polygon).Cast<Polygon>();
        }

        private CIMTextGraphic ConstructGraphic(MapView mapView, Polygon polygon, SpatialReference sr,
            DisplayAreaUnits units, int decimals)
        {
            var graphic = new CIMTextGraphic();
            graphic.Shape = GetLocation(polygon, mapView);
            graphic.Text = GetLabel(polygon, sr, units, decimals);
            graphic.Symbol = _symbol;
            graphic.Placement = Anchor.RightMidPoint;
            return graphic;
        }

        private static Geometry GetLocation(Polygon polygon, MapView mapView)
        {
            // The label sits at the centroid in the map's spatial reference. An empty projected
            // polygon is returned as it is and is not passed to Centroid.
            polygon = (Polygon)mapView.ToMapSpatialReference(polygon);
            if (polygon.IsEmpty)
                return polygon;
            return GeometryEngine.Instance.Centroid(polygon);
        }

        private static string GetLabel(Polygon polygon, SpatialReference sr, DisplayAreaUnits units, int decimals)
        {
            if (sr is not null)
                polygon = polygon.ProjectTo(sr);

            // This builds "0." followed by one '#' per decimal, so 2 decimals give "0.##" and
            // 12.345 shows as "12.35".
            string format = new StringBuilder().Append('0').Append('.').Append('#', decimals).ToString();

            sr = polygon.SpatialReference;
            double area = polygon.Area;
            // Geographic and unknown references get no conversion. The raw Area value is printed,
            // with a suffix only when the chosen unit has an entry in _unitDisplay.
            if (sr.IsGeographic)
                return DisplayText(area, format, units);
            if (sr.IsUnknown)
                return area.ToString(format);

            DisplayAreaUnits mapUnits = sr.Unit.ToDisplayAreaUnits();
            if (units == DisplayAreaUnits.Source)
                return DisplayText(area, format, mapUnits);
            // Dynamic: decided on best fit unit
            if (units == DisplayAreaUnits.DynamicMetric)
            {
                // Dynamic modes first convert to the smallest unit of the system, and the
                // formatter then scales it up.
                area = area.ConvertArea(sr, XtAreaUnits.SquareMeters);
                return FormatMetricArea(area, decimals);
            }
            if (units == DisplayAreaUnits.DynamicImperial)
            {
                area = area.ConvertArea(sr, XtAreaUnits.SquareFeet);
                return FormatImperialArea(area, format);
            }
            // Any unit that reaches this point must be a key of _unitDisplay, because the indexer
            // throws for any other value.
            area = area.ConvertArea(sr, units.ToXtAreaUnits());
            return string.Concat(area.ToString(format), " ", _unitDisplay[units]);
        }

        private static string DisplayText(double area, string format, DisplayAreaUnits units)
        {
            string unit;
            string result = area.ToString(format);
            if (_unitDisplay.TryGetValue(units, out unit))
                result += $" {unit}";
            return result;
        }

        /// <summary>
        /// Picks the largest power in _sizeDenominators that is not above floor(log10|area|). For
        /// 2,500,000 that is exponent 6, which gives "2.5 km²", and 950 gives exponent 2, which
        /// gives "950 m²". The value is rounded to decimals places and not formatted with a
        /// pattern, and the sign is put back after scaling.
        /// </summary>
        public static string FormatMetricArea(double area, int decimals = 0)
        {
            if (area == 0)
                return "0";

            double absArea = Math.Abs(area);
            int exponent = Convert.ToInt32(Math.Floor(Math.Log(absArea, 10)));
            // When the area is below 1 the exponent is negative, no entry matches, and the default
            // 0 selects m².
            int size = _sizeDenominators.LastOrDefault(m => m <= exponent);
            int index = _sizeDenominators.IndexOf(size);
            double value = Math.Round(absArea / Math.Pow(10, size), decimals);
            return $"{Math.Sign(area) * value} {_metricUnits[index]}";
        }

        public static string FormatImperialArea(double area, string format)
        {
            if (area == 0)
                return "0";

            double value = Math.Abs(area);
            int index = 0;
            int count = _thresholds.Count;
            // Each step divides by the next divisor and moves up a unit only while the result
            // stays above 1. 100 ft² becomes 11.11 yd² with "0.##", 5 ft² stays ft², and exactly 9
            // ft² also stays ft².
            for (int size = 1; size < count; size++)
            {
                double convert = value / _thresholds[size];
                if (!(convert > 1))
                    break;
                value = convert;
                index = size;
            }
            area = Math.Sign(area) * value;
            return string.Concat(area.ToString(format), " ", _units[index]);
        }
    }
}
