/*
 * Streams polyline records with ids to a native engine and reads back geometry records with ids.
 * Callers set the options and an optional frame, queue items with SetItems, then call WriteOutput
 * to send a header. After that, ProvideExtraBytes encodes one queued item per call. GetResult
 * reads results through ReadResult and joins consecutive records that share an id into one
 * polyline. Negative engine codes are thrown as EngineException.
 */
using System.IO;
using System.Collections;
using ArcGIS.Desktop.Extensions;
using System.Collections.Generic;


namespace SoldeVik.TelroDor.Internal;

internal sealed class AlignmentJob : GeometryStreamReader
{
    const long _objVersion = 1;

    IEnumerator<GeometryRecord<Polyline2>> _enumerator;

    AlignmentOptions2 _intersectionOptions;

    Envelope3 _rectangle;

    bool _disposed = false;

    public AlignmentJob(ProgressCallbackOptional baseObj) : base((ValueKindCode)1, (FieldTypeCode)4, baseObj)
    {
    }

    public void SetOptions(AlignmentOptions2 options)
    {
        _intersectionOptions = options;
    }

    public void SetFrame(Envelope3 rectangle)
    {
        _rectangle = rectangle;
    }

    public void SetBounds(double xmin, double ymax, double xmax, double ymin)
    {
        _rectangle = new Envelope3(xmin, ymax, xmax, ymin);
    }

    public void SetItems(IEnumerable<GeometryRecord<Polyline2>> value)
    {
        // Disposes any enumerator left from an earlier call before replacing it.
        _enumerator?.Dispose();
        _enumerator = value.GetEnumerator();
    }

    public void WriteOutput()
    {
        // Flag bit 8 means a frame follows the header and bit 1 means the alignment option is on,
        // so both together give 9.
        long FunctionOptions = 0;

        if (_rectangle != null)
        {
            FunctionOptions |= 8;
        }

        if (_intersectionOptions.Enabled)
        {
            FunctionOptions |= 1;
        }

        using var mstrAttributeValue = new MemoryStream();
        using var binWriter = new BinaryWriter(mstrAttributeValue);

        // The header is four Int64 values (version, flags, then two zeros), and the envelope is
        // appended only when bit 8 is set.
        binWriter.Write(_objVersion);
        binWriter.Write(FunctionOptions);
        binWriter.Write(0L);
        binWriter.Write(0L);
        if (_rectangle is not null)
        {
            binWriter.WriteShape(_rectangle);
        }

        var fromNativeCode = ReadGeometry(mstrAttributeValue.ToArray());

        // A negative result is an engine error code.
        if (fromNativeCode < 0)
        {
            throw new EngineException(fromNativeCode);
        }
    }

    protected override byte[] ProvideExtraBytes()
    {
        if (!_enumerator.MoveNext())
        {
            return null;
        }
        var feature = _enumerator.Current;

        using var bytesInMs = new MemoryStream();
        using var bw = new BinaryWriter(bytesInMs);
        // Each item is encoded as its Int64 id followed by its polyline.
        bw.Write(feature.Id);
        bw.WritePolyline(feature.Geometry);
        return bytesInMs.ToArray();
    }

    public IEnumerable<GeometryRecord<Polyline2>> GetResult()
    {
        Polyline2 mergedPolygon = null;
        long? mergedOID = null;
        GeometryRecord<Polyline2> feature;
        // Consecutive results with the same id are merged by appending their parts, so ids 5, 5, 7
        // yield two records while 5, 7, 5 yields three.
        while ((feature = ReadResult()) != null)
        {
            long oid = feature.Id;
            Polyline2 geometry = feature.Geometry;
            if (oid == mergedOID)
            {
                foreach (var part in geometry.Parts)
                {
                    mergedPolygon.AddPart(part);
                }
                continue;
            }

            // On the first result mergedOID is null, so CreateRecord returns null and nothing is
            // yielded.
            var record = CreateRecord(mergedPolygon, mergedOID);
            if (record != null)
            {
                yield return record;
            }

            mergedPolygon = new Polyline2(geometry.Parts);
            mergedOID = oid;
        }

        // Flushes the last merged run; if there were no results at all, nothing is yielded.
        var lastRecord = CreateRecord(mergedPolygon, mergedOID);
        if (lastRecord != null)
        {
            yield return lastRecord;
        }
    }

    private GeometryRecord<Polyline2> CreateRecord(Polyline2 polygon, long? inputOID)
    {
        if (inputOID is null || polygon is null)
        {
            return null;
        }

        return new GeometryRecord<Polyline2>(polygon, inputOID.Value);
    }

    public GeometryRecord<Polyline2> ReadResult()
    {
        byte[] bytesResult = ReadAllBytes();
        // A null from ReadAllBytes marks the end of the result stream.
        if (bytesResult is null)
        {
            return null;
        }

        using var msRead = new MemoryStream(bytesResult);
        using var brRead = new BinaryReader(msRead);
        long oid = brRead.ReadInt64();
        // A negative leading id carries an engine error code instead of a record.
        if (oid < 0)
        {
            throw new EngineException((int)oid);
        }
        return new GeometryRecord<Polyline2>(brRead.ReadMultiPolygon(), oid);
    }

    public override void Dispose()
    {
        // The flag makes repeated Dispose calls release the enumerator and base only once.
        if (_disposed) return;

        _enumerator?.Dispose();
        _disposed = true;

        base.Dispose();
    }
}
