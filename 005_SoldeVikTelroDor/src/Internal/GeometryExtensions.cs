/*
 * Static helpers over the ArcGIS Pro geometry and data APIs: union the shapes of queried features,
 * build empty geometries and spatial references with changed resolution or tolerance, split and
 * close polygon rings, and compute extents, envelope overlaps and intersection points.
 * QueryGeometry picks a layer path or a feature-class path, and both stream features from a
 * RowCursor, clone each shape and pass the sequence to UnionGeometries. UnionGeometries drops null
 * and empty shapes, simplifies non-simple ones and unions the rest in one engine call.
 * GetExtentAsync runs GetExtent on a QueuedTask, while the other methods do their work on the
 * calling thread.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static partial class GeometryExtensions {
    #region Shape

    /// <summary>
    /// Not an extension method. The cast throws InvalidCastException when the feature's shape is
    /// not a T.
    /// </summary>
    public static T GetShape<T>(Feature feature) where T : Geometry => (T)feature.GetShape();

    /// <summary>
    /// With no FeatureLayer the clip flag is ignored and the feature class is searched directly
    /// with the filter.
    /// </summary>
    public static Geometry QueryGeometry(FeatureSource source, bool clip, QueryFilter filter) {
        if (source.FeatureLayer is null) {
            return UnionFeatureClassGeometry(source.GetFeatureClass(), filter);
        }
        return UnionLayerGeometry(source.FeatureLayer, clip, filter);
    }

    /// <summary>
    /// Unions the shapes of the features a layer search returns. With clip set, the underlying
    /// table is searched with a recycling cursor; otherwise the layer's display table is searched.
    /// </summary>
    public static Geometry UnionLayerGeometry(FeatureLayer layer, bool clip, QueryFilter filter) {
        if (layer is null) {
            throw new ArgumentNullException(nameof(layer));
        }

        if (!layer.HasShape()) {
            throw new ArgumentException(@"Layer does not have a shape.", nameof(layer));
        }

        IDisplayTable displayTable = layer;
        using RowCursor cursor = clip ? displayTable.GetTable().Search(filter, true) : displayTable.Search(filter, null, null, null);
        // Each shape is cloned inside the feature's using block, so the copy stays usable after
        // the row is disposed. The sequence is lazy, and the cursor is disposed when this method
        // returns, so UnionGeometries must read it to the end before returning. Its ToList does
        // that.
        IEnumerable<Geometry> shapes = cursor?
            .AsFeatures()
            .Select(f => { using (f) { return f.GetShape()?.Clone(); } })
            ?? Enumerable.Empty<Geometry>();
        return shapes.UnionGeometries();
    }

    /// <summary>
    /// Same pipeline as UnionLayerGeometry without the layer, so no clip choice is made.
    /// </summary>
    public static Geometry UnionFeatureClassGeometry(FeatureClass featureClass, QueryFilter filter) {
        if (featureClass is null) {
            throw new ArgumentNullException(nameof(featureClass));
        }

        using RowCursor c = featureClass.Search(filter, true);
        IEnumerable<Geometry> shapes = c?
            .AsFeatures()
            .Select(f => { using (f) { return f.GetShape()?.Clone(); } })
            ?? Enumerable.Empty<Geometry>();
        return shapes.UnionGeometries();
    }

    /// <summary>
    /// Null and empty shapes are removed, and shapes that are not simple as features go through
    /// GeometryExtensions5.SimplifyAsFeature before the union. ToList materialises the sequence
    /// here, and both union attempts reuse it.
    /// </summary>
    public static Geometry UnionGeometries(this IEnumerable<Geometry> a) {
        if (a is null) { throw new ArgumentNullException(nameof(a)); }

        List<Geometry> b = a
            .Where(h => h is not null && !h.IsEmpty)
            .Select(j => GeometryEngine.Instance.IsSimpleAsFeature(j, true) ? j : GeometryExtensions5.SimplifyAsFeature(j, true))
            .ToList();
        // When the engine raises a COMException on the first union, every shape in the list is
        // simplified again and the union is retried once. A second failure propagates.
        try {
            return GeometryEngine.Instance.Union(b);
        } catch (System.Runtime.InteropServices.COMException) {
            return GeometryEngine.Instance.Union(b.Select(i => GeometryExtensions5.SimplifyAsFeature(i, true)));
        }
    }
    #endregion

    #region Coordinate system

    /// <summary>
    /// Throws for values outside GeometryType. Defined values other than the five handled here,
    /// such as Multipatch or Unknown, return null rather than throwing.
    /// </summary>
    public static Geometry CreateEmptyGeometry(GeometryType type, SpatialReference spatialReference = null, bool hasZ = false, bool hasM = false) {
        if (!Enum.IsDefined(typeof(GeometryType), type)) {
            throw new InvalidEnumArgumentException(nameof(type), (int) type, typeof(GeometryType));
        }

        return
            type is GeometryType.Point ? (Geometry) new MapPointBuilderEx(spatialReference) { HasZ = hasZ, HasM = hasM }.ToGeometry() :
            type is GeometryType.Envelope ? new EnvelopeBuilderEx(spatialReference) { HasZ = hasZ, HasM = hasM }.ToGeometry() :
            type is GeometryType.Multipoint ? new MultipointBuilderEx(spatialReference) { HasZ = hasZ, HasM = hasM }.ToGeometry() :
            type is GeometryType.Polyline ? new PolylineBuilderEx(spatialReference) { HasZ = hasZ, HasM = hasM }.ToGeometry() :
            type is GeometryType.Polygon ? new PolygonBuilderEx(spatialReference) { HasZ = hasZ, HasM = hasM }.ToGeometry() : null;
    }

    /// <summary>
    /// This and the next three getters throw on a null dataset and return null when the definition
    /// comes back null.
    /// </summary>
    public static SpatialReference GetFeatureClassSpatialReference(this FeatureClass a) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        FeatureClassDefinition d = a.GetDefinition();
        return d?.GetSpatialReference();
    }

    public static SpatialReference GetFeatureDatasetSpatialReference(this FeatureDataset a) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        FeatureDatasetDefinition d = a.GetDefinition();
        return d?.GetSpatialReference();
    }

    public static SpatialReference GetRasterDatasetSpatialReference(this RasterDataset a) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        RasterDatasetDefinition d = a.GetDefinition();
        return d?.GetSpatialReference();
    }

    public static SpatialReference GetRasterBandSpatialReference(this RasterBand a) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        RasterBandDefinition d = a.GetDefinition();
        return d?.GetSpatialReference();
    }

    /// <summary>
    /// A null dataset or a type other than the four checked falls through to null. FeatureClass is
    /// tested first, so a feature class never reaches the later branches.
    /// </summary>
    public static SpatialReference GetDatasetSpatialReference(this Dataset a) =>
        a is FeatureClass f ? f.GetFeatureClassSpatialReference() :
        a is FeatureDataset f2 ? f2.GetFeatureDatasetSpatialReference() :
        a is RasterDataset r ? r.GetRasterDatasetSpatialReference() :
        a is RasterBand r2 ? r2.GetRasterBandSpatialReference() : null;

    /// <summary>
    /// Copies the spatial reference into a builder and sets only its MResolution to the given
    /// value. The original reference is left unchanged.
    /// </summary>
    public static SpatialReference WithFalseEasting(this SpatialReference a, double value) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        SpatialReferenceBuilder b = new SpatialReferenceBuilder(a);
        b.MResolution = value;
        return b.ToSpatialReference();
    }

    /// <summary>
    /// Returns the reference unchanged when it is null, when the distance has no value, or when its
    /// units are null. Otherwise the distance becomes the XY resolution through WithFalseNorthing.
    /// </summary>
    public static SpatialReference WithUnit(this SpatialReference a, Distance r) {
        if (a is null) { return a; }

        if (!r.HasValue) {
            return a;
        }

        double s = r.Value;
        // An unknown spatial reference has no unit to convert into, so the raw number is used. For
        // example, a value of 0.5 gives an XY resolution of 0.5.
        if (a.IsUnknown) {
            return a.WithFalseNorthing(s);
        }

        Unit u0 = r.Units;
        if (u0 is null) {
            return a;
        }

        double linearUnits = ConvertToSpatialReferenceUnits(s, u0, a);
        return a.WithFalseNorthing(linearUnits);
    }

    /// <summary>
    /// Converts through GeometryHelpers.ConvertDistance only when the reference is non-null, known
    /// and has a Unit. In every other case the value is returned as it came.
    /// </summary>
    public static double ConvertToSpatialReferenceUnits(this double value, Unit unit, SpatialReference spatialReference) =>
        spatialReference is { IsUnknown: false, Unit: Unit target } ? GeometryHelpers.ConvertDistance(value, unit, target) : value;

    /// <summary>
    /// Despite the method's name, the builder change is to XYResolution alone. WithUnit relies on
    /// this to apply its converted distance.
    /// </summary>
    public static SpatialReference WithFalseNorthing(this SpatialReference a, double resolution) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }
        SpatialReferenceBuilder b = new SpatialReferenceBuilder(a);
        b.XYResolution = resolution;
        return b.ToSpatialReference();
    }

    /// <summary>
    /// Sets both XY resolution and XY tolerance on a copy of the reference, leaving the original
    /// untouched.
    /// </summary>
    public static SpatialReference WithFalseOrigin(this SpatialReference a, double resolution, double tolerance) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        SpatialReferenceBuilder b = new SpatialReferenceBuilder(a);
        b.XYResolution = resolution;
        b.XYTolerance = tolerance;
        return b.ToSpatialReference();
    }

    /// <summary>
    /// The polyline takes the segment's spatial reference. The Z and M flags come from the
    /// arguments, not from the segment.
    /// </summary>
    public static Polyline ToPolyline(this Segment a, bool hasZ = false, bool hasM = false) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        PolylineBuilderEx b = new PolylineBuilderEx(a.SpatialReference) { HasZ = hasZ, HasM = hasM };
        b.AddSegment(a, false);
        return b.ToGeometry();
    }

    /// <summary>
    /// Any esri geometry type not listed, for example a geometry bag, maps to GeometryType.Unknown.
    /// </summary>
    public static GeometryType ToGeometryType(esriGeometryType a) =>
        a switch {
            esriGeometryType.esriGeometryPoint => GeometryType.Point,
            esriGeometryType.esriGeometryEnvelope => GeometryType.Envelope,
            esriGeometryType.esriGeometryMultipoint => GeometryType.Multipoint,
            esriGeometryType.esriGeometryPolyline => GeometryType.Polyline,
            esriGeometryType.esriGeometryPolygon => GeometryType.Polygon,
            esriGeometryType.esriGeometryMultiPatch => GeometryType.Multipatch,
            _ => GeometryType.Unknown,
        };

    /// <summary>
    /// Null counts as unknown, so callers can test a possibly missing reference without a separate
    /// null check.
    /// </summary>
    public static bool IsUnknown(this SpatialReference a) => (a is null) || a.IsUnknown;

    #endregion

    #region Geoprocessing

    public static Geometry Simplify(this Geometry a) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        return GeometryEngine.Instance.SimplifyAsFeature(a);
    }

    /// <summary>
    /// Because this is an iterator, the null check and all work run only when enumeration starts,
    /// not when the method is called. Each part becomes its own one-part polygon. Those with
    /// positive area are treated as exteriors and those with negative area as interiors. Parts with
    /// zero area land in neither list and are dropped.
    /// </summary>
    public static IEnumerable<Polygon> SplitPolygon(this Polygon a) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        PolygonBuilderEx b = new PolygonBuilderEx((SpatialReference) null) {
            SpatialReference = a.SpatialReference,
            HasZ = a.HasZ,
            HasM = a.HasM
        };

        // One builder is reused for every part. SetEmpty clears it before each part, and
        // ToGeometry takes a separate polygon each time.
        List<Polygon> parts = a.Parts.Select(h => {
            b.SetEmpty();
            b.AddPart(h);
            return b.ToGeometry();
        }).ToList();
        List<Polygon> exteriors = parts.Where(j => j.Area > 0d).ToList();
        List<Polygon> interiors = parts.Where(j => j.Area < 0d).ToList();

        foreach (Polygon max in exteriors) {
            b.SetEmpty();
            b.AddParts(max.Parts);
            // An interior ring's one-part polygon has negative area, so its orientation is
            // reversed before the containment test. An interior contained by two exteriors is
            // added to both. One contained by none is not output.
            foreach (Polygon n in interiors.Where(i => GeometryEngine.Instance.Contains(max, GeometryEngine.Instance.ReverseOrientation(i)))) {
                b.AddParts(n.Parts);
            }
            yield return b.ToGeometry();
        }
    }

    /// <summary>
    /// Thin wrapper that validates both arguments before calling the engine's Difference.
    /// </summary>
    public static Geometry Difference(this Geometry a, Geometry b) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }
        if (b is null) {
            throw new ArgumentNullException(nameof(b));
        }

        return GeometryEngine.Instance.Difference(a, b);
    }

    /// <summary>
    /// The enum check rejects the -1 value GetDimension returns for unsupported types, so passing
    /// that result here throws InvalidEnumArgumentException.
    /// </summary>
    public static Geometry Intersect(this Geometry a, Geometry b, GeometryDimensionType dimension) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }
        if (b is null) {
            throw new ArgumentNullException(nameof(b));
        }
        if (!Enum.IsDefined(typeof(GeometryDimensionType), dimension)) {
            throw new InvalidEnumArgumentException(nameof(dimension), (int) dimension, typeof(GeometryDimensionType));
        }

        return GeometryEngine.Instance.Intersection(a, b, dimension);
    }

    /// <summary>
    /// Envelope, geometry bag and other unlisted types get (GeometryDimensionType)(-1), which is
    /// not a defined member.
    /// </summary>
    public static GeometryDimensionType GetDimension(this Geometry a) =>
        a.GeometryType switch {
            GeometryType.Point or GeometryType.Multipoint => GeometryDimensionType.EsriGeometry0Dimension,
            GeometryType.Polyline => GeometryDimensionType.EsriGeometry1Dimension,
            GeometryType.Polygon => GeometryDimensionType.EsriGeometry2Dimension,
            GeometryType.Multipatch => GeometryDimensionType.EsriGeometry3Dimension,
            _ => (GeometryDimensionType) (-1),
        };

    /// <summary>
    /// Counts the segments of every part. For example, parts of 3 and 2 segments give 5.
    /// </summary>
    public static int GetSegmentCount(this Polyline a) =>
        a.Parts.Sum(p => p.Count);

    /// <summary>
    /// A single-part polygon returns 1 without any area test. Otherwise each part is built as a
    /// polygon and counted when its area is positive. A polygon with no parts returns 0.
    /// </summary>
    public static int CountExteriorRings(this Polygon a) {
        if (a.Parts.Count == 1) {
            return 1;
        }

        int count = 0;
        foreach (ReadOnlySegmentCollection part in a.Parts) {
            if (PolygonBuilderEx.CreatePolygon(part, a.SpatialReference).Area > 0d) {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// When the flags already match, the same instance is returned. Envelopes, multipatches and
    /// other types not listed are returned unchanged even when their flags differ.
    /// </summary>
    public static Geometry ApplyZM(this Geometry a, bool hasZ, bool hasM) {
        if (a.HasZ == hasZ && a.HasM == hasM) {
            return a;
        }

        if (a is MapPoint point) {
            a = new MapPointBuilderEx(point) { HasZ = hasZ, HasM = hasM }.ToGeometry();
        } else if (a is Multipoint multipoint) {
            a = new MultipointBuilderEx(multipoint) { HasZ = hasZ, HasM = hasM }.ToGeometry();
        } else if (a is Polyline polyline) {
            a = new PolylineBuilderEx(polyline) { HasZ = hasZ, HasM = hasM }.ToGeometry();
        } else if (a is Polygon polygon) {
            a = new PolygonBuilderEx(polygon) { HasZ = hasZ, HasM = hasM }.ToGeometry();
        }
        return a;
    }

    /// <summary>
    /// Yields each segment's start point and then the last segment's end point, so n segments give
    /// n + 1 points. For segments A-B, B-C and C-A the output is A, B, C, A. An empty collection
    /// yields nothing.
    /// </summary>
    public static IEnumerable<MapPoint> GetSegmentPoints(this ReadOnlySegmentCollection a) {
        Segment last = null;
        foreach (Segment segment in a) {
            last = segment;
            yield return segment.StartPoint;
        }
        if (last is not null) {
            yield return last.EndPoint;
        }
    }

    public static string DescribeGeometry(this Geometry a) {
        GeometryType type = a.GeometryType;
        string z = a.HasZ ? "" : "";
        string m = a.HasM ? "" : "";
        return $"{type}{z}{m}".Trim();
    }

    public static bool IsEqualTo(this Coordinate2D a, Coordinate2D b) =>
        a.X == b.X && a.Y == b.Y;

    /// <summary>
    /// Returns true only for a zero-area polygon or a zero-length polyline. Every other geometry
    /// type gives false.
    /// </summary>
    internal static bool IsClosed(this Geometry a) {
        ArgumentNullException.ThrowIfNull(a);

        return
            a is Polygon polygon ? polygon.IsZeroArea() :
            a is Polyline polyline ? polyline.IsZeroLength() : false;
    }

    internal static bool IsZeroArea(this Polygon a) =>
        a.Area == 0d;

    internal static bool IsZeroLength(this Polyline a) =>
        a.Length == 0d;

    /// <summary>
    /// The second geometry is passed through ProjectTo with the first's spatial reference before
    /// any test. When the geometries are not related, the result is null rather than an empty
    /// sequence, so callers must check for null.
    /// </summary>
    public static IEnumerable<MapPoint> GetIntersectionPoints(this Geometry a, Geometry b, bool crossesOnly) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }
        if (b is null) {
            throw new ArgumentNullException(nameof(b));
        }

        Geometry projected = ProjectTo(b, a.SpatialReference);
        if (!a.IsRelated(projected, crossesOnly)) {
            return null;
        }
        // The cast assumes a zero-dimension intersection comes back as a Multipoint.
        return ((Multipoint) GeometryEngine.Instance.Intersection(a, projected, GeometryDimensionType.EsriGeometry0Dimension)).Points;
    }

    /// <summary>
    /// True when GetRingIndices reports at least one part, which stops at the first one found.
    /// </summary>
    public static bool HasInteriorRings(this Polygon a) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        return a.GetRingIndices().Any();
    }

    /// <summary>
    /// Lazy iterator: yields the index of each part whose first and last points differ according to
    /// IsOpen.
    /// </summary>
    public static IEnumerable<int> GetRingIndices(this Polygon a) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        for (int index = 0; index < a.PartCount; index++) {
            if (a.Parts[index].IsOpen()) {
                yield return index;
            }
        }
    }

    /// <summary>
    /// The point sequence is walked twice, once for First and once for Last. First throws
    /// InvalidOperationException on a collection with no segments.
    /// </summary>
    public static bool IsOpen(this ReadOnlySegmentCollection a) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        IEnumerable<MapPoint> points = a.GetSegmentPoints();
        return !points.First().IsEqual(points.Last());
    }

    /// <summary>
    /// openRings is lazy, so Any and every Contains call below rescan the parts. When no part is
    /// open, a clone is returned and the input is not shared.
    /// </summary>
    public static Polygon RemoveRingsByIndex(this Polygon a, bool simplify = false) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        IEnumerable<int> openRings = a.GetRingIndices();
        if (!openRings.Any()) {
            return (Polygon) a.Clone();
        }

        PolygonBuilderEx b = new PolygonBuilderEx(a.SpatialReference) { HasZ = a.HasZ, HasM = a.HasM };
        for (int index = 0; index < a.PartCount; index++) {
            if (openRings.Contains(index)) {
                // Open parts are closed with an added line segment, and closed parts are copied as
                // they are. Part order is kept.
                b.AddPart(a.Parts[index].GetSegmentsWithClosing());
            } else {
                b.AddPart(a.Parts[index]);
            }
        }

        Polygon result = b.ToGeometry();
        // Optional simplification goes through GeometryExtensions5.SimplifyAsFeature after all
        // parts are added.
        if (simplify) {
            result = GeometryExtensions5.SimplifyAsFeature(result, true);
        }
        return result;
    }

    /// <summary>
    /// A closed collection is returned as a plain list of its segments. An open one gets a line
    /// from its last point back to its first. For segments A-B and B-C the points are A, B, C, so
    /// C-A is appended.
    /// </summary>
    public static IEnumerable<Segment> GetSegmentsWithClosing(this ReadOnlySegmentCollection a) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        if (!a.IsOpen()) {
            return a.ToList();
        }

        List<Segment> segments = a.ToList();
        IEnumerable<MapPoint> points = a.GetSegmentPoints();
        LineSegment closing = LineBuilderEx.CreateLineSegment(points.Last(), points.First(), a.SpatialReference);
        segments.Add(closing);
        return segments;
    }

    /// <summary>
    /// crossesOnly switches the test from the engine's Intersects to its stricter Crosses.
    /// </summary>
    public static bool IsRelated(this Geometry a, Geometry b, bool crossesOnly) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }
        if (b is null) {
            throw new ArgumentNullException(nameof(b));
        }

        if (!crossesOnly) {
            return GeometryEngine.Instance.Intersects(a, b);
        }
        return GeometryEngine.Instance.Crosses(a, b);
    }
    #endregion

    #region Table

    /// <summary>
    /// This getter and the next two read the feature class definition each time they are called.
    /// </summary>
    public static bool GetHasZ(this FeatureClass a) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        return a.GetDefinition().HasZ();
    }

    public static bool HasM(this FeatureClass a) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        return a.GetDefinition().HasM();
    }

    public static GeometryType GetGeometryType(this FeatureClass a) {
        if (a is null) {
            throw new ArgumentNullException(nameof(a));
        }

        return a.GetDefinition().GetShapeType();
    }
    #endregion

    #region View

    /// <summary>
    /// GetExtent runs inside QueuedTask.Run with simplify always false.
    /// </summary>
    public static Task<Envelope> GetExtentAsync(this FeatureSource a, bool clip = true, QueryFilter filter = null) =>
        QueuedTask.Run(() => a.GetExtent(clip, filter, false));

    /// <summary>
    /// Gets the extent of the features of a <see cref="FeatureSource"/>.
    /// </summary>
    /// <param name="a">The source.</param>
    /// <param name="clip">Passed on to the feature query.</param>
    /// <param name="filter">The filter to select the features with.</param>
    /// <param name="simplify"><see langword="true"/> to simplify each shape before its extent is taken.</param>
    /// <returns>The <see cref="Envelope"/> of the features, or an empty envelope when there are none.</returns>
    public static Envelope GetExtent(this FeatureSource a, bool clip, QueryFilter filter = null, bool simplify = false) {
        // Fast path only for a FeatureClassSource with no filter. A Database datastore has the
        // stored extent refreshed first, then the class extent is returned and clip is ignored.
        if (a is FeatureClassSource source && filter is null) {
            FeatureClass featureClass = source.GetFeatureClass();
            if (featureClass.GetDatastore() is Database database) {
                database.RefreshExtent(featureClass);
            }
            return featureClass.GetExtent();
        }

        // clip becomes UseSelection on the query, so the cursor path honours it while the fast
        // path does not.
        FeatureQuery query = new FeatureQuery { Source = a, Filter = filter, UseSelection = clip };
        // Sentinels that the first non-empty shape extent replaces. For example, extents (0,0,2,1)
        // and (1,-1,3,0.5) end as xMin 0, yMin -1, xMax 3, yMax 1.
        double xMin = double.MaxValue;
        double yMin = double.MaxValue;
        double xMax = double.MinValue;
        double yMax = double.MinValue;
        long count = 0;
        using (RowCursor cursor = query.OpenCursor(null, out count)) {
            while (cursor.MoveNext()) {
                Geometry shape = ((Feature) cursor.Current).GetShape();
                // Non-simple shapes are simplified only when requested, and before their extent is
                // read.
                if (simplify && shape is not null && !GeometryEngine.Instance.IsSimpleAsFeature(shape, true)) {
                    shape = GeometryExtensions5.SimplifyAsFeature(shape, true);
                }
                if (shape is not null && !shape.IsEmpty) {
                    Envelope extent = shape.Extent;
                    if (!extent.IsEmpty) {
                        if (extent.XMax > xMax) {
                            xMax = extent.XMax;
                        }
                        if (extent.YMax > yMax) {
                            yMax = extent.YMax;
                        }
                        if (extent.XMin < xMin) {
                            xMin = extent.XMin;
                        }
                        if (extent.YMin < yMin) {
                            yMin = extent.YMin;
                        }
                    }
                }
            }
        }

        // Any sentinel still in place means no non-empty extent was seen, so an empty envelope in
        // the source's spatial reference is returned.
        if (xMin == double.MaxValue || yMin == double.MaxValue || xMax == double.MinValue || yMax == double.MinValue) {
            return new EnvelopeBuilderEx(a.SpatialReference).ToGeometry();
        }
        return EnvelopeBuilderEx.CreateEnvelope(xMin, yMin, xMax, yMax, a.SpatialReference);
    }

    /// <summary>
    /// Determines if two <see cref="Envelope"/> objects don't overlap.
    /// </summary>
    /// <param name="a">An envelope.</param>
    /// <param name="b">Another envelope.</param>
    /// <returns><see langword="true"/> if <paramref name="a"/> lies completely outside <paramref name="b"/>.</returns>
    public static bool IsDisjoint(Envelope a, Envelope b) =>
        a.XMin > b.XMax || a.YMin > b.YMax || a.XMax < b.XMin || a.YMax < b.YMin;

    /// <summary>
    /// Determines if an edge of one <see cref="Envelope"/> lies on the opposite edge of another <see cref="Envelope"/>.
    /// </summary>
    /// <param name="a">An envelope.</param>
    /// <param name="b">Another envelope.</param>
    /// <returns><see langword="true"/> if the envelopes share an edge coordinate.</returns>
    public static bool IsCoincident(Envelope a, Envelope b) =>
        a.XMin == b.XMax || a.YMin == b.YMax || a.XMax == b.XMin || a.YMax == b.YMin;

    /// <summary>
    /// Combines the current <see cref="Envelope"/> with <paramref name="b"/> to their common area.
    /// </summary>
    /// <param name="a">An envelope.</param>
    /// <param name="b">Another envelope.</param>
    /// <returns>An envelope.</returns>
    public static Envelope ExpandToInclude(this Envelope a, Envelope b) {
        if (a is null) { throw new ArgumentNullException(nameof(a)); }
        if (b is null) { throw new ArgumentNullException(nameof(b)); }

        // b is projected into a's spatial reference when they differ, so the comparisons below use
        // the same coordinates.
        bool range = SpatialReference.AreEqual(b.SpatialReference, a.SpatialReference, false);
        if (range is false) {
            b = (Envelope) GeometryEngine.Instance.Project(b, a.SpatialReference);
        }
        // IsDisjoint uses strict comparisons, so envelopes that only touch pass through. Edges
        // shared at x = 10 give XMin = XMax = 10, a zero-width envelope.
        if (IsDisjoint(a, b)) {
            return new EnvelopeBuilderEx(a.SpatialReference).ToGeometry();
        }
        // The result takes the larger minimum and smaller maximum on each axis. For a (0,0,10,10)
        // and b (5,5,20,20) it is (5,5,10,10).
        EnvelopeBuilderEx e = new EnvelopeBuilderEx(a) {
            XMin = Math.Max(a.XMin, b.XMin),
            XMax = Math.Min(a.XMax, b.XMax),
            YMin = Math.Max(a.YMin, b.YMin),
            YMax = Math.Min(a.YMax, b.YMax)
        };
        // Z is narrowed only when both envelopes have Z and their ranges overlap. Otherwise the
        // builder keeps a's Z range. M below follows the same rule.
        if (a.HasZ && b.HasZ && !(a.ZMin > b.ZMax) && !(a.ZMax < b.ZMin)) {
            e.ZMin = Math.Max(a.ZMin, b.ZMin);
            e.ZMax = Math.Min(a.ZMax, b.ZMax);
        }

        if (a.HasM && b.HasM && !(a.MMin > b.MMax) && !(a.MMax < b.MMin)) {
            e.MMin = Math.Max(a.MMin, b.MMin);
            e.MMax = Math.Min(a.MMax, b.MMax);
        }

        return e.ToGeometry();
    }

    /// <summary>
    /// Gets the points where two polylines cross, leaving out the point where one ends and the other starts.
    /// </summary>
    /// <param name="polyline1">The first polyline.</param>
    /// <param name="polyline2">The second polyline.</param>
    /// <returns>The intersection points, or <see langword="null"/> when there are none.</returns>
    public static IEnumerable<MapPoint> IntersectPolylinePoints(Polyline polyline1, Polyline polyline2) {
        // Empty input, an exception from the engine or an empty intersection all return null
        // rather than an empty list.
        if (polyline1.IsEmpty || polyline2.IsEmpty) {
            return null;
        }

        Geometry polyline4 = null;
        try {
            polyline4 = GeometryEngine.Instance.Intersection(polyline1, polyline2, GeometryDimensionType.EsriGeometry0Dimension);
        } catch {
        }
        if (polyline4 is null || polyline4.IsEmpty) {
            return null;
        }

        // By position, refStart is the last point of polyline1, refEnd the first of polyline2,
        // otherStart the last of polyline2 and otherEnd the first of polyline1.
        MapPoint refStart = polyline1.Points.Last();
        MapPoint otherStart = polyline2.Points.Last();
        MapPoint otherEnd = polyline1.Points.First();
        IGeometryEngine engine = GeometryEngine.Instance;
        MapPoint refEnd = polyline2.Points.First();

        // A point is removed when polyline1's end equals polyline2's start and the point is that
        // vertex. It is also removed when polyline2's end equals polyline1's start and the point
        // is that vertex. ToList evaluates the filter once.
        return ((Multipoint) polyline4).Points.Where(p => {
            if (p.IsEmpty) {
                return false;
            }
            if (engine.Equals(refStart, refEnd) && engine.Equals(refStart, p)) {
                return false;
            }
            return !engine.Equals(otherStart, otherEnd) || !engine.Equals(otherStart, p);
        }).ToList();
    }

    /// <summary>
    /// Line segments get an XY envelope with no spatial reference and no Z. For start (5,2) and end
    /// (1,7), the swaps give xMin 1, yMin 2, xMax 5, yMax 7.
    /// </summary>
    public static Envelope GetSegmentEnvelope(this Segment a) {
        SegmentType type = a.SegmentType;
        if (type == SegmentType.Line) {
            double xMin = a.StartPoint.X;
            double yMin = a.StartPoint.Y;
            double yMax = a.EndPoint.Y;
            double xMax = a.EndPoint.X;
            if (xMin > xMax) {
                Swap(ref xMin, ref xMax);
            }
            if (yMin > yMax) {
                Swap(ref yMin, ref yMax);
            }
            return EnvelopeBuilderEx.CreateEnvelope(xMin, yMin, xMax, yMax, null);
        }
        // Curved segments use the extent of a one-segment polyline built from them. Any other
        // segment type returns null.
        if (type is SegmentType.Bezier or SegmentType.EllipticArc) {
            return a.ToPolyline(false, false).Extent;
        }
        return null;
    }

    /// <summary>
    /// num is the distance from the polyline to the point. The nearest point is returned only when
    /// that distance is below a tenth of width, so a width of 10 needs a distance under 1.
    /// Otherwise the result is null.
    /// </summary>
    public static MapPoint FindNearestPoint(Polyline polyline1, MapPoint mapPoint, double width) {
        MapPoint mapPoint2 = GeometryEngine.Instance.QueryPointAndDistance(polyline1, SegmentExtensionType.NoExtension, mapPoint, AsRatioOrLength.AsLength, out _, out double num, out _);

        if (!(num < 0.1 * width)) {
            return null;
        }
        return mapPoint2;
    }

    /// <summary>
    /// Swaps two values in place. GetSegmentEnvelope uses it to order its minimum and maximum
    /// coordinates.
    /// </summary>
    public static void Swap<T>(ref T upper, ref T lower) {
        T temporarySwapVariable = upper;
        upper = lower;
        lower = temporarySwapVariable;
    }

    #endregion
}
