/*
 * Wraps five handles (a serializer, two codecs, a job and a session), each created from a progress
 * callback in its builder's constructor and released at most once through
 * SingletonHolder1824.Release in Dispose. Most builders follow one order: a settings call stores
 * the spatial reference from a SpatialReferenceBase-derived options object and adds a configured
 * flag or record object to the handle. Add methods then convert ArcGIS MapPoints or Polygons to
 * internal types and feed them in. A getter finally turns the handle's output into a Polyline,
 * Polygon or RasterInfo. PolygonToPolylineConverter skips the flag step and converts polygon parts
 * one by one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Base spatial-reference settings plus a Tolerance value.
/// </summary>
internal sealed class ToleranceSettings : SpatialReferenceBase
{
    public double Tolerance { get; set; }
}

internal sealed class PolylineBuilder : IDisposable
{
    private readonly AlignmentSerializer serializer;
    /// <summary>
    /// Stays null until BuildPath runs, and ToPolyline passes whatever it holds to CreatePolyline,
    /// so BuildPath must come first.
    /// </summary>
    private SpatialReference spatialReference;
    private bool disposed;

    public PolylineBuilder(ProgressCallbackOptional callback)
    {
        this.serializer = SingletonHolder2624.Create(callback);
    }

    /// <summary>
    /// Sets the spatial reference and adds one flags object carrying IsClosed and IsPlanar to the
    /// serializer; call it before adding points.
    /// </summary>
    public void BuildPath(PolylineOptions options)
    {
        this.spatialReference = SingletonHolder1724.GetSpatialReference(options);
        AlignmentFlags flags = SingletonHolder2634.Create();
        SingletonHolder2654.SetIsClosed(flags, options.IsClosed);
        SingletonHolder2674.SetIsPlanar(flags, options.IsPlanar);
        SingletonHolder2684.Add(this.serializer, flags);
    }

    /// <summary>
    /// Converts each MapPoint with GeometryConversions.ToPoint2D and hands the lazy sequence to the
    /// serializer, which does the enumeration. The returned bool is the serializer's IsEmpty check
    /// made after the add.
    /// </summary>
    public bool AddPoints(IEnumerable<MapPoint> points)
    {
        IEnumerable<MapPoint2> value = points.Select<MapPoint, MapPoint2>(GeometryConversions.ToPoint2D);
        SingletonHolder2694.AddPoints(this.serializer, value);
        return SingletonHolder2704.IsEmpty(this.serializer);
    }

    /// <summary>
    /// Returns null when the serializer yields no result; otherwise the result's parts become a
    /// Polyline in the reference stored by BuildPath.
    /// </summary>
    public Polyline ToPolyline()
    {
        Polygon2 result = SingletonHolder2714.GetResult(this.serializer);
        if (result == null)
        {
            return null;
        }
        return SingletonHolder2734.CreatePolyline(SingletonHolder2724.GetParts(result), this.spatialReference);
    }

    public void Dispose()
    {
        // The flag makes repeated Dispose calls no-ops, so the serializer is released only once.
        if (!this.disposed)
        {
            SingletonHolder1824.Release(this.serializer);
            this.disposed = true;
        }
    }
}

internal sealed class PolylineOptions : SpatialReferenceBase
{
    public bool IsClosed { get; set; }

    public bool IsPlanar { get; set; }
}

internal sealed class PolygonToPolylineConverter : IDisposable
{
    private readonly SingleItemCodec codec;
    private SpatialReference spatialReference;
    private bool disposed;

    public PolygonToPolylineConverter(ProgressCallbackOptional callback)
    {
        this.codec = SingletonHolder2744.Create(callback);
    }

    /// <summary>
    /// Only stores the spatial reference; no object is added to the codec.
    /// </summary>
    public void SetOptions(SpatialOptions options)
    {
        this.spatialReference = SingletonHolder1724.GetSpatialReference(options);
    }

    /// <summary>
    /// The cast throws InvalidCastException if input is not a Polygon. Select is deferred, so
    /// ToOutline runs only as the caller enumerates, using the codec and spatial reference as they
    /// are at that moment.
    /// </summary>
    public IEnumerable<Polyline> ProjectPolygons(Geometry input)
    {
        return SingletonHolder2044.SplitParts((Polygon)input, this.spatialReference).Select(this.ToOutline);
    }

    /// <summary>
    /// A null or empty part, or a null conversion result, yields a null element, so callers of
    /// ProjectPolygons must expect nulls in the sequence.
    /// </summary>
    private Polyline ToOutline(Polygon polygon)
    {
        if (polygon == null || SingletonHolder12212.IsEmptyGeometry(polygon))
        {
            return null;
        }
        Polyline2 source = SingletonHolder90.FromPolygon(polygon);
        Polygon2 converted = SingletonHolder2754.Convert(this.codec, source);
        if (converted == null)
        {
            return null;
        }
        return SingletonHolder2734.CreatePolyline(SingletonHolder2724.GetParts(converted), this.spatialReference);
    }

    /// <summary>
    /// Only the disposing path releases the codec; the flag is set either way, so a second call
    /// returns at once.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (this.disposed)
        {
            return;
        }
        if (disposing)
        {
            SingletonHolder1824.Release(this.codec);
        }
        this.disposed = true;
    }

    public void Dispose()
    {
        this.Dispose(true);
    }
}

internal sealed class SpatialOptions : SpatialReferenceBase
{
    public SpatialOptions()
    {
    }
}

internal sealed class PolygonBuilder : IDisposable
{
    private readonly MaskCodec codec;
    private SpatialReference spatialReference;
    private bool disposed;

    public PolygonBuilder(ProgressCallbackOptional callback)
    {
        this.codec = SingletonHolder2774.Create(callback);
    }

    /// <summary>
    /// Stores the spatial reference and adds one flag state holding IsRing to the codec; it must
    /// run before ToPolygon for the reference to be set.
    /// </summary>
    public void BuildRing(RingOptions options)
    {
        this.spatialReference = SingletonHolder1724.GetSpatialReference(options);
        FlagState state = SingletonHolder2784.Create();
        SingletonHolder2804.SetIsRing(state, options.IsRing);
        SingletonHolder2814.Add(this.codec, state);
    }

    /// <summary>
    /// Same flow as PolylineBuilder.AddPoints: points become MapPoint2 values and the result is the
    /// codec's IsEmpty check after the add.
    /// </summary>
    public bool AddPoints(IEnumerable<MapPoint> points)
    {
        IEnumerable<MapPoint2> value = points.Select<MapPoint, MapPoint2>(GeometryConversions.ToPoint2D);
        SingletonHolder2824.AddPoints(this.codec, value);
        return SingletonHolder2834.IsEmpty(this.codec);
    }

    /// <summary>
    /// Unlike the other builders, the codec's result is a Polyline2 and is rebuilt as a Polygon; a
    /// null result gives null.
    /// </summary>
    public Polygon ToPolygon()
    {
        Polyline2 result = SingletonHolder2844.GetResult(this.codec);
        if (result == null)
        {
            return null;
        }
        return SingletonHolder1814.CreatePolygon(SingletonHolder1804.GetParts(result), this.spatialReference);
    }

    public void Dispose()
    {
        if (!this.disposed)
        {
            SingletonHolder1824.Release(this.codec);
            this.disposed = true;
        }
    }
}

internal sealed class RingOptions : SpatialReferenceBase
{
    public bool IsRing { get; set; }
}

internal sealed class PolygonSetBuilder : IDisposable
{
    private readonly GeometryJob job;
    private SpatialReference spatialReference;
    private bool disposed;

    public PolygonSetBuilder(ProgressCallbackOptional callback)
    {
        this.job = SingletonHolder2854.Create(callback);
    }

    /// <summary>
    /// Adds one location object holding the envelope converted by SingletonHolder91.FromEnvelope
    /// plus the min and max values, and stores the spatial reference used later by ToPolyline.
    /// </summary>
    public void SetExtent(ExtentSettings2 settings)
    {
        this.spatialReference = SingletonHolder1724.GetSpatialReference(settings);
        GeometryLocation location = SingletonHolder2864.Create();
        SingletonHolder2884.SetExtent(location, SingletonHolder91.FromEnvelope(settings.Extent));
        SingletonHolder2904.SetMinValue(location, settings.MinValue);
        SingletonHolder2924.SetMaxValue(location, settings.MaxValue);
        SingletonHolder2934.Add(this.job, location);
    }

    /// <summary>
    /// Each polygon is converted with SingletonHolder90.FromPolygon lazily, as the job enumerates
    /// the sequence.
    /// </summary>
    public bool AddPolygons(IEnumerable<Polygon> polygons)
    {
        IEnumerable<Polyline2> value = polygons.Select(polygon => SingletonHolder90.FromPolygon(polygon));
        SingletonHolder2944.AddPolygons(this.job, value);
        return SingletonHolder2954.IsEmpty(this.job);
    }

    public Polyline ToPolyline()
    {
        Polygon2 result = SingletonHolder2964.GetResult(this.job);
        if (result == null)
        {
            return null;
        }
        return SingletonHolder2734.CreatePolyline(SingletonHolder2724.GetParts(result), this.spatialReference);
    }

    /// <summary>
    /// Same guarded pattern as the converter: the job is released once, and only when disposing is
    /// true.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (this.disposed)
        {
            return;
        }
        if (disposing)
        {
            SingletonHolder1824.Release(this.job);
        }
        this.disposed = true;
    }

    public void Dispose()
    {
        this.Dispose(true);
    }
}

internal sealed class ExtentSettings2 : SpatialReferenceBase
{
    public Envelope Extent { get; set; }
    public double MinValue { get; set; }
    public double MaxValue { get; set; }
}

internal sealed class PointMeasureBuilder : IDisposable
{
    /// <summary>
    /// This builder keeps no spatial reference; its result is returned as the session's RasterInfo
    /// unchanged.
    /// </summary>
    private readonly GeometryStreamSession session;
    private bool disposed;

    public PointMeasureBuilder(ProgressCallbackOptional callback)
    {
        this.session = SingletonHolder2994.Create(callback);
    }

    /// <summary>
    /// Copies the options into one record: PointCount goes to SetObjectId, AllowLinearInterpolation
    /// to SetHasZ, AllowLinearApproximation to SetHasM, Power to SetIndex, Width to SetCount and
    /// Height to SetLevel. A null Extent is passed to FromEnvelope as is.
    /// </summary>
    public void AddRecord(QueryOptions options)
    {
        GeometryOptions record = SingletonHolder3004.Create();
        SingletonHolder3024.SetObjectId(record, options.PointCount);
        SingletonHolder3044.SetHasZ(record, options.AllowLinearInterpolation);
        SingletonHolder3064.SetHasM(record, options.AllowLinearApproximation);
        SingletonHolder3084.SetBounds(record, SingletonHolder91.FromEnvelope(options.Extent));
        SingletonHolder3104.SetIndex(record, options.Power);
        SingletonHolder3124.SetCount(record, options.Width);
        SingletonHolder3144.SetLevel(record, options.Height);
        SingletonHolder3154.Add(this.session, record);
    }

    /// <summary>
    /// Every tuple becomes one scaled record built from the converted point, a fixed 0 as the
    /// middle argument, and the tuple's double as the last; for (p, 2.5) that is Create(point of p,
    /// 0, 2.5).
    /// </summary>
    public bool AddMeasuredPoints(IEnumerable<(MapPoint, double)> points)
    {
        IEnumerable<ScaledGeometryRecord<MapPoint2>> value = points.Select(
            item => SingletonHolder1894.Create(SingletonHolder87.FromMapPoint(item.Item1), 0L, item.Item2));
        SingletonHolder3164.AddPoints(this.session, value);
        return SingletonHolder3174.IsEmpty(this.session);
    }

    public RasterInfo GetResult()
    {
        return SingletonHolder3184.GetResult(this.session);
    }

    public void Dispose()
    {
        if (!this.disposed)
        {
            SingletonHolder1824.Release(this.session);
            this.disposed = true;
        }
    }
}

/// <summary>
/// Plain holder whose values default to 0, false and null until set; AddRecord reads all seven.
/// </summary>
internal sealed class QueryOptions
{
    private long pointCount;
    private bool allowLinearApproximation;
    private bool allowLinearInterpolation;
    private Envelope extent;
    private int power;
    private int width;
    private int height;

    public long PointCount { get { return pointCount; } set { pointCount = value; } }
    public bool AllowLinearApproximation { get { return allowLinearApproximation; } set { allowLinearApproximation = value; } }
    public bool AllowLinearInterpolation { get { return allowLinearInterpolation; } set { allowLinearInterpolation = value; } }
    public Envelope Extent { get { return extent; } set { extent = value; } }
    public int Power { get { return power; } set { power = value; } }
    public int Width { get { return width; } set { width = value; } }
    public int Height { get { return height; } set { height = value; } }
}
