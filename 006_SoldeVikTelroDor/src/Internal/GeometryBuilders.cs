using SoldeVik.Algorithms.Core.Objects;
/*
 * Wraps engine handles in disposable builders that take ArcGIS points or polygons and return
 * polylines, polygons or measured points. Each builder creates its handle from a progress notifier
 * in the constructor. Configuring it copies option values into a settings object that is pushed to
 * the handle. Loading feeds converted input and returns the handle's own flag, and building reads
 * the result and converts it in the spatial reference saved at configuration. A null result from
 * the handle comes back as null, the option classes are plain property bags read during
 * configuration, and each builder releases its handle at most once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Carries a single tolerance value alongside the inherited spatial reference settings.
    /// </summary>
    internal sealed class ToleranceOptions : SpatialReferenceBase
    {
        private double tolerance;

        public double Tolerance
        {
            get { return tolerance; }
            set { tolerance = value; }
        }

        public ToleranceOptions()
        {
        }
    }

    /// <summary>
    /// Call order matters: Configure sets spatialReference and pushes flags, ValidatePoints loads
    /// the input, then BuildPolyline reads the result; building before Configure passes a null
    /// spatial reference to the normalizer.
    /// </summary>
    internal sealed class PolylineBuilder2 : IDisposable
    {
        private readonly FeatureCodec codec;
        private SpatialReference spatialReference;
        /// <summary>
        /// Guards Dispose so the codec is released only once.
        /// </summary>
        private bool disposed;

        public PolylineBuilder2(ProgressNotifier notifier)
        {
            codec = SingletonHolder3814.xmg(notifier);
        }

        /// <summary>
        /// Derives the output spatial reference from the options, then copies two option values
        /// into a fresh flags object and hands it to the codec; later edits to the options object
        /// have no effect until Configure runs again.
        /// </summary>
        public void Configure(PolylineOptions options)
        {
            spatialReference = SingletonHolder2904.xfg(options);
            RenderFlags flags = SingletonHolder3824.xmi();
            SingletonHolder3844.xmm(flags, SingletonHolder3834.xmk(options));
            SingletonHolder3864.xmq(flags, SingletonHolder3854.xmo(options));
            SingletonHolder3874.xms(codec, flags);
        }

        public bool ValidatePoints(IEnumerable<MapPoint> points)
        {
            // Select is deferred, so each MapPoint is converted to point data only as the codec
            // enumerates the sequence; the returned flag comes from the codec after loading.
            SingletonHolder3884.xmu(codec, points.Select(GeometryExtensions2.ToPointData));
            return SingletonHolder3894.xmw(codec);
        }

        public Polyline BuildPolyline()
        {
            PolygonShape shape = SingletonHolder3904.xmy(codec);
            // A null shape from the codec is returned as null instead of being normalized.
            return (shape == null) ? null : PolylineNormalizer.nvi(SingletonHolder3904.xna(shape), spatialReference);
        }

        /// <summary>
        /// Repeat calls do nothing, and with no finalizer the codec is released only through this
        /// call.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                SingletonHolder2994.xfy(codec);
                disposed = true;
            }
        }
    }

    internal sealed class PolylineOptions : SpatialReferenceBase
    {
        private bool closeRings;
        private bool removeDuplicates;

        public bool CloseRings
        {
            get { return closeRings; }
            set { closeRings = value; }
        }

        public bool RemoveDuplicates
        {
            get { return removeDuplicates; }
            set { removeDuplicates = value; }
        }

        public PolylineOptions()
        {
        }
    }

    /// <summary>
    /// Splits a polygon into polylines, using the spatial reference set by SetOptions; calling
    /// ToPolylines first uses a null spatial reference.
    /// </summary>
    internal sealed class PolygonToPolylineConverter : IDisposable
    {
        private readonly GeometryEncoder encoder;
        private SpatialReference spatialReference;
        private bool disposed;

        public PolygonToPolylineConverter(ProgressNotifier notifier)
        {
            encoder = SingletonHolder3924.xnc(notifier);
        }

        public void SetOptions(PolygonOptions options)
        {
            spatialReference = SingletonHolder2904.xfg(options);
        }

        public IEnumerable<Polyline> ToPolylines(Geometry geometry)
        {
            // The cast throws InvalidCastException for any non-null geometry that is not a
            // Polygon. Select is deferred, so each part is encoded only while the caller
            // enumerates, and the encoder must not yet be disposed at that point.
            return SingletonHolder3214.xhq((Polygon)geometry, spatialReference).Select(ToPolyline);
        }

        private Polyline ToPolyline(Polygon polygon)
        {
            // A null part, or one for which cju.roq holds, yields a null entry instead of being
            // encoded, so callers must expect nulls in the sequence.
            if (polygon == null || cju.roq(polygon))
            {
                return null;
            }
            PolylineGeometry source = SingletonHolder1994.wyg(polygon);
            PolygonShape shape = SingletonHolder3934.xne(encoder, source);
            return (shape == null) ? null : PolylineNormalizer.nvi(SingletonHolder3904.xna(shape), spatialReference);
        }

        /// <summary>
        /// Releases the encoder only when disposing is true; the flag makes any second call return
        /// at once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                SingletonHolder2994.xfy(encoder);
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }

    /// <summary>
    /// Carries only the inherited spatial reference settings.
    /// </summary>
    internal sealed class PolygonOptions : SpatialReferenceBase
    {
        public PolygonOptions()
        {
        }
    }

    /// <summary>
    /// Follows the same configure, load, build order as PolylineBuilder2 but produces a Polygon
    /// through PolygonWriter; building before Configure uses a null spatial reference.
    /// </summary>
    internal sealed class PolygonBuilder : IDisposable
    {
        private readonly GeometryCodec4 codec;
        private SpatialReference spatialReference;
        private bool disposed;

        public PolygonBuilder(ProgressNotifier notifier)
        {
            codec = SingletonHolder3954.xni(notifier);
        }

        public void Configure(FillOptions2 options)
        {
            spatialReference = SingletonHolder2904.xfg(options);
            // Only one option value is copied into the tool options before they are handed to the
            // codec.
            ToolOptions toolOptions = SingletonHolder3964.xnk();
            SingletonHolder3984.xno(toolOptions, SingletonHolder3974.xnm(options));
            SingletonHolder3994.xnq(codec, toolOptions);
        }

        public bool ValidatePoints(IEnumerable<MapPoint> points)
        {
            SingletonHolder4004.xns(codec, points.Select(GeometryExtensions2.ToPointData));
            return SingletonHolder4014.xnu(codec);
        }

        public Polygon BuildPolygon()
        {
            PolylineGeometry geometry = SingletonHolder4024.xnw(codec);
            // A null result from the codec is returned as null; otherwise it is converted and
            // written in the stored spatial reference.
            return (geometry == null) ? null : PolygonWriter.Create(SingletonHolder2984.xfw(geometry), spatialReference);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                SingletonHolder2994.xfy(codec);
                disposed = true;
            }
        }
    }

    internal sealed class FillOptions2 : SpatialReferenceBase
    {
        private bool isClosed;

        public bool IsClosed
        {
            get { return isClosed; }
            set { isClosed = value; }
        }

        public FillOptions2()
        {
        }
    }

    /// <summary>
    /// Takes whole polygons instead of points and returns a single polyline built from the whole
    /// set.
    /// </summary>
    internal sealed class PolygonCollectionBuilder : IDisposable
    {
        private readonly GeometryConverter converter;
        private SpatialReference spatialReference;
        private bool disposed;

        public PolygonCollectionBuilder(ProgressNotifier notifier)
        {
            converter = SingletonHolder4034.xny(notifier);
        }

        public void Configure(EnvelopeOptions options)
        {
            spatialReference = SingletonHolder2904.xfg(options);
            Transform transform = SingletonHolder4044.xoa();
            // One option value passes through SingletonHolder2004.wyi before it is stored, the
            // same step MeasuredPointBuilder applies to one of its values.
            SingletonHolder4064.xoe(transform, SingletonHolder2004.wyi(SingletonHolder4054.xoc(options)));
            SingletonHolder4084.xoi(transform, SingletonHolder4074.xog(options));
            SingletonHolder4104.xom(transform, SingletonHolder4094.xok(options));
            SingletonHolder4114.xoo(converter, transform);
        }

        public bool SetPolygons(IEnumerable<Polygon> polygons)
        {
            // Polygons are converted one by one as the converter reads the sequence, and the
            // lambda passes a null element on unchecked.
            SingletonHolder4124.xoq(converter, polygons.Select((Polygon v) => SingletonHolder1994.wyg(v)));
            return SingletonHolder4134.xos(converter);
        }

        public Polyline BuildPolyline()
        {
            PolygonShape shape = SingletonHolder4144.xou(converter);
            // A null shape is returned as null; otherwise it is normalized in the spatial
            // reference saved by Configure.
            return (shape == null) ? null : PolylineNormalizer.nvi(SingletonHolder3904.xna(shape), spatialReference);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                SingletonHolder2994.xfy(converter);
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }

    /// <summary>
    /// Envelope, Minimum and Maximum are independent settable values; nothing here keeps Minimum at
    /// or below Maximum.
    /// </summary>
    internal sealed class EnvelopeOptions : SpatialReferenceBase
    {
        private Envelope envelope;
        private double minimum;
        private double maximum;

        public Envelope Envelope
        {
            get { return envelope; }
            set { envelope = value; }
        }

        public double Minimum
        {
            get { return minimum; }
            set { minimum = value; }
        }

        public double Maximum
        {
            get { return maximum; }
            set { maximum = value; }
        }

        public EnvelopeOptions()
        {
        }
    }

    /// <summary>
    /// Unlike the other builders it keeps no spatial reference and returns the serializer's result
    /// unconverted.
    /// </summary>
    internal sealed class MeasuredPointBuilder : IDisposable
    {
        private readonly ItemSerializer serializer;
        private bool disposed;

        public MeasuredPointBuilder(ProgressNotifier notifier)
        {
            serializer = SingletonHolder4174.xpa(notifier);
        }

        public void Configure(BuildOptions options)
        {
            // Seven option values are copied one by one into this fresh settings object before it
            // is handed to the serializer; k refers to the same object as p.
            SerializerOptions p = SingletonHolder4184.xpc();
            SingletonHolder4204.xpg(p, SingletonHolder4194.xpe(options));
            SingletonHolder4224.xpk(p, SingletonHolder4214.xpi(options));
            SingletonHolder4244.xpo(p, SingletonHolder4234.xpm(options));
            SingletonHolder4264.xps(p, SingletonHolder2004.wyi(SingletonHolder4254.xpq(options)));
            SingletonHolder4284.xpw(p, SingletonHolder4274.xpu(options));
            SingletonHolder4304.xqa(p, SingletonHolder4294.xpy(options));
            SingletonHolder4324.xqe(p, SingletonHolder4314.xqc(options));
            SerializerOptions k = p;
            SingletonHolder4334.xqg(serializer, k);
        }

        public bool SetMeasuredPoints(IEnumerable<(MapPoint, double)> points)
        {
            SingletonHolder4344.xqi(serializer, points.Select<(MapPoint, double), TaggedItem<Point>>(delegate((MapPoint, double) v)
            {
                MapPoint item = v.Item1;
                double item2 = v.Item2;
                // Each pair becomes one element built from the converted point, a fixed zero and
                // the pair's measure, so the same point given twice with different measures yields
                // two elements.
                return SingletonHolder3064.xgm(SingletonHolder1964.wya(item), 0L, item2);
            }));
            return SingletonHolder4354.xqk(serializer);
        }

        public RasterTile BuildPoints()
        {
            // Returns whatever the serializer produced, with no null check or conversion.
            return SingletonHolder4364.xqm(serializer);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                SingletonHolder2994.xfy(serializer);
                disposed = true;
            }
        }
    }

    /// <summary>
    /// Unlike the other option classes it does not derive from SpatialReferenceBase, so it carries
    /// no spatial reference of its own.
    /// </summary>
    internal sealed class BuildOptions
    {
        private long id;
        private bool flagOne;
        private bool flagTwo;
        private Envelope extent;
        private int countOne;
        private int countTwo;
        private int countThree;

        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        public bool FlagOne
        {
            get { return flagOne; }
            set { flagOne = value; }
        }

        public bool FlagTwo
        {
            get { return flagTwo; }
            set { flagTwo = value; }
        }

        public Envelope Extent
        {
            get { return extent; }
            set { extent = value; }
        }

        public int CountOne
        {
            get { return countOne; }
            set { countOne = value; }
        }

        public int CountTwo
        {
            get { return countTwo; }
            set { countTwo = value; }
        }

        public int CountThree
        {
            get { return countThree; }
            set { countThree = value; }
        }

        public BuildOptions()
        {
        }
    }
}
