/*
 * Clips a set of polylines by handing them to a ViewStateCodec and turns the codec's output
 * outlines back into polygons. Configure must run first, because ProcessPolylines reads
 * spatialReference.IsGeographic and uses the tolerance set there. ProcessPolylines copies the
 * input and splits multi-part lines into single parts. It then gathers the overall extent and
 * point count, stores these with tolerance, resolution and a search distance in a ViewState, and
 * feeds that state and the converted lines to the codec. BuildPolygon and EnumeratePolygons then
 * read results from the same codec, which Dispose releases.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal sealed class PolylineClipper : System.IDisposable
{
    /// <summary>
    /// Created once per clipper and shared by every processing and reading call. Dispose is the
    /// only place that releases it.
    /// </summary>
    private readonly ViewStateCodec codec;
    private ArcGIS.Core.Geometry.SpatialReference spatialReference;
    private System.Double tolerance;
    private System.Boolean disposed;
    /// <summary>
    /// Working copy of the current input, cleared on each ProcessPolylines call so earlier batches
    /// never leak into a later one.
    /// </summary>
    private readonly System.Collections.Generic.List<ArcGIS.Core.Geometry.Polyline> lines = new System.Collections.Generic.List<ArcGIS.Core.Geometry.Polyline>();
    public PolylineClipper(ProgressCallbackOptional progress)
    {
        codec = new ViewStateCodec(progress);
    }
    public void Configure(ToleranceSettings settings)
    {
        spatialReference = SingletonHolder1724.fexy(settings);
        tolerance = SingletonHolder2314.ffcm(settings);
    }
    public bool ProcessPolylines(System.Collections.Generic.IEnumerable<ArcGIS.Core.Geometry.Polyline> polylines)
    {
        // Copying into the list lets the input be any lazy sequence while splitting and per-index
        // replacement work on a mutable copy.
        lines.Clear();
        lines.AddRange(polylines);
        if (lines.Count == 0)
        {
            return false;
        }
        double resolution = InstanceHolder39111.duai(spatialReference);
        // Lines shorter than tolerance are dropped only when tolerance is not greater than
        // resolution, and a NaN tolerance also takes this branch.
        if (!(tolerance > resolution))
        {
            lines.RemoveAll(IsShorterThanTolerance);
        }
        SplitMultipartPolylines();
        // Outside geographic references this is 100 m in map units. For a projected reference in
        // feet it is 100 / 0.3048 ≈ 328.08.
        double distance = spatialReference.IsGeographic ? 0.0008993220460755659 : ToMapDistance(100d, LinearUnit.Meters, spatialReference);
        double xMin = double.MaxValue;
        double yMin = double.MaxValue;
        double xMax = double.MinValue;
        double yMax = double.MinValue;
        int pointCount = 0;
        // Empty polylines are skipped, so they add nothing to the bounds or the point count. If
        // every line is empty, the bounds stay at their MaxValue/MinValue starting values.
        for (int index = 0; index < lines.Count; index++)
        {
            var polyline = lines[index];
            if (polyline.PointCount == 0)
            {
                continue;
            }
            var extent = lines[index].Extent;
            if (extent.XMin < xMin)
            {
                xMin = extent.XMin;
            }
            if (extent.YMin < yMin)
            {
                yMin = extent.YMin;
            }
            if (extent.XMax > xMax)
            {
                xMax = extent.XMax;
            }
            if (extent.YMax > yMax)
            {
                yMax = extent.YMax;
            }
            if (SingletonHolder1674.fexo(polyline))
            {
                // A line that passes the check is rebuilt with the resolution and then
                // force-simplified. Its point count is taken after this replacement.
                polyline = (Polyline)SingletonHolder28512.dyee(GeometryEngine.Instance, polyline, resolution);
                polyline = (Polyline)GeometryEngine.Instance.SimplifyAsFeature(polyline, true);
            }
            lines[index] = polyline;
            pointCount += polyline.PointCount;
        }
        var viewState = new ViewState();
        SingletonHolder2394.ffdc(viewState, tolerance);
        SingletonHolder2404.ffde(viewState, resolution);
        SingletonHolder2414.ffdg(viewState, distance);
        SingletonHolder2424.ffdi(viewState, SingletonHolder1104.fete(xMin, xMax, yMin, yMax));
        SingletonHolder2434.ffdk(viewState, pointCount);
        // The view state goes to the codec before the line data, and the codec's result is read
        // only after both have been passed in.
        SingletonHolder2444.ffdm(codec, viewState);
        SingletonHolder2454.ffdo(codec, System.Linq.Enumerable.Select(lines, GeometryConversions.ToPolylineData2D));
        return SingletonHolder2464.ffdq(codec);
    }
    public ArcGIS.Core.Geometry.Polygon BuildPolygon()
    {
        // A null result from the codec is passed on to the caller as null, not as an empty
        // polygon.
        var outline = SingletonHolder2474.ffds(codec);
        if (outline == null)
        {
            return null;
        }
        return SingletonHolder1814.feyq(SingletonHolder1804.feyo(outline), spatialReference);
    }
    public System.Collections.Generic.IEnumerable<ArcGIS.Core.Geometry.Polygon> EnumeratePolygons()
    {
        // The iterator is lazy, so the codec is read only during enumeration. Enumeration must
        // finish before Dispose.
        foreach (var outline in SingletonHolder2544.ffeg(codec))
        {
            yield return SingletonHolder1814.feyq(SingletonHolder1804.feyo(outline), spatialReference);
        }
    }
    private void SplitMultipartPolylines()
    {
        System.Collections.Generic.List<ArcGIS.Core.Geometry.Polyline> parts = null;
        var extraParts = new System.Collections.Generic.List<ArcGIS.Core.Geometry.Polyline>();
        for (int index = 0; (index < lines.Count); index++)
        {
            // Single-part results are skipped and keep the original, unsimplified line. Multi-part
            // lines are broken into their parts.
            var simplified = GeometryEngine.Instance.SimplifyPolyline(lines[index], ArcGIS.Core.Geometry.SimplifyType.Planar, true);
            if ((simplified.PartCount == 1))
            {
                continue;
            }
            parts = System.Linq.Enumerable.ToList(SplitGeometry(simplified));
            // An empty simplification yields no parts, so the original line is kept.
            if ((System.Linq.Enumerable.Any(parts) == true))
            {
                // The first part replaces the line in place. The rest are collected and appended
                // after the loop, so indices stay valid and the new parts are not processed again.
                // For example, a 3-part line at index 0 of 2 lines puts its first part at 0 and
                // the others at 2 and 3.
                lines[index] = System.Linq.Enumerable.First(parts);
                extraParts.AddRange(System.Linq.Enumerable.Skip(parts, 1));
            }
        }
        lines.AddRange(extraParts);
    }
    /// <summary>
    /// Converts the passed distance in the given unit to a distance
    /// in the units of the spatial reference.
    /// </summary>
    /// <param name="distance">Distance to convert</param>
    /// <param name="inputUnits">Unit of distance</param>
    /// <param name="mapSr">SpatialReference whose units are targeted</param>
    /// <returns>Map distance.</returns>
    private static double ToMapDistance(double distance, ArcGIS.Core.Geometry.Unit inputUnits, ArcGIS.Core.Geometry.SpatialReference mapSr)
    {
        if (inputUnits is null)
        {
            throw new System.ArgumentNullException("inputUnits");
        }
        if (mapSr is null)
        {
            throw new System.ArgumentNullException("mapSr");
        }

        if (mapSr.IsProjected == true)
        {
            // A projected reference is assumed to carry a LinearUnit. The distance goes to meters
            // and is then divided by the unit's size, e.g. 1000 m in a kilometre unit gives 1.
            var linearUnit = (LinearUnit)mapSr.Unit;
            return ConvertDistance(distance, inputUnits, LinearUnit.Meters) / linearUnit.MetersPerUnit;
        }
        if (mapSr.IsGeographic == true)
        {
            var angularUnit = (AngularUnit)mapSr.Unit;
            // For a reference in degrees, RadiansPerUnit equals the multiplier, so the ratio is 1
            // and the value stays in degrees.
            return ConvertDistance(distance, inputUnits, AngularUnit.Degrees) * (0.017453292519943295 / angularUnit.RadiansPerUnit);
        }
        // A reference that is neither projected nor geographic returns the distance unconverted.
        return distance;
    }

    /// <summary>
    /// Breaks a multi-part polyline apart into single-part polylines
    /// </summary>
    private static IEnumerable<Polyline> SplitGeometry(Polyline polyline)
    {
        var partSpatialReference = polyline.SpatialReference;
        foreach (var part in polyline.Parts)
        {
            // Each part keeps the source line's spatial reference, so the pieces line up with the
            // unsplit lines.
            yield return PolylineBuilderEx.CreatePolyline(part, partSpatialReference);
        }
    }

    /// <summary>
    /// Converts distance from one unit to another.
    /// </summary>
    /// <param name="distance">Distance to convert</param>
    /// <param name="inputUnits">Unit of distance</param>
    /// <param name="targetUnits">Target unit</param>
    /// <returns>Converted distance.</returns>
    /// <exception cref="System.ArgumentException">
    /// Throws if target or source unit not recognized
    /// </exception>
    internal static double ConvertDistance(double distance, ArcGIS.Core.Geometry.Unit inputUnits, ArcGIS.Core.Geometry.Unit targetUnits)
    {
        if (inputUnits is null)
        {
            throw new System.ArgumentNullException("inputUnits");
        }
        if (targetUnits is null)
        {
            throw new System.ArgumentNullException("targetUnits");
        }
        var inputType = inputUnits.UnitType;
        var targetType = targetUnits.UnitType;
        // Mixed kinds, such as linear to angular, are rejected before any cast, so the casts below
        // are guarded by the matching UnitType.
        if ((inputType != targetType))
        {
            throw new System.ArgumentException($"Cannot combine unit types {inputUnits.Name} and {targetUnits.Name}.");
        }
        switch (inputType)
        {
            case ArcGIS.Core.Geometry.UnitType.Angular:
                return ((AngularUnit)inputUnits).ConvertTo(distance, (AngularUnit)targetUnits);
            case ArcGIS.Core.Geometry.UnitType.Area:
                return ((AreaUnit)inputUnits).ConvertTo(distance, (AreaUnit)targetUnits);
            case ArcGIS.Core.Geometry.UnitType.Linear:
                return ((LinearUnit)inputUnits).ConvertTo(distance, (LinearUnit)targetUnits);
            default:
                throw new System.ArgumentException($"Unknown unit type: {inputUnits.UnitType}.", "from");
        }
    }
    private void Dispose(System.Boolean disposing)
    {
        // Repeated Dispose calls are no-ops, so the codec is released at most once.
        if (disposed == true)
        {
            return;
        }
        if (disposing == true)
        {
            SingletonHolder1824.feys(codec);
        }
        disposed = true;
    }

    /// <summary>
    /// Disposes of object
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
    }

    /// <summary>
    /// Returns true if polyline length is &lt; tolerance
    /// </summary>
    /// <param name="polyline">Polyline to measure</param>
    private bool IsShorterThanTolerance(ArcGIS.Core.Geometry.Polyline polyline)
    {
        // Length is in the reference's units, so tolerance must be given in those same units.
        return (polyline.Length < tolerance);
    }
}
