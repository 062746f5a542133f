/*
 * Sends one polyline to the native engine and returns a sequence of points, each tagged with its
 * ring index and a scale value. Run encodes the input with BuildInput, passes it to ProcessBytes
 * and decodes the reply. Because Run is an iterator, none of this happens until the result is
 * enumerated.
 */
using System.IO;
using System.Linq;
using ArcGIS.Core.Geometry;
using System.Collections.Generic;


namespace SoldeVik.TelroDor.Internal;

internal sealed class PolygonAligner3 : GeometryStreamReader
{

    const long _objVersion = 1;

    public PolygonAligner3(ProgressCallbackOptional baseObj = null) : base((ValueKindCode)2, (FieldTypeCode)7, baseObj)
    {
    }

    public IEnumerable<ScaledGeometryRecord<MapPoint2>> Run(Polyline2 a)
    {
        byte[] bytesOfOutput = BuildInput(a);
        var readInputBytes = ProcessBytes(bytesOfOutput);

        // A null reply yields an empty sequence.
        if (readInputBytes != null)
        {
            using var msRead = new MemoryStream(readInputBytes);
            using var brRead = new BinaryReader(msRead);
            // The reply lists the point count of each ring, then a coordinate and a double for
            // each point, so counts [3, 2] give five records with ring indexes 0, 0, 0, 1, 1.
            var ringLengths = brRead.ReadIntArray();
            for (int ringCounter = 0; ringCounter < ringLengths.Length; ringCounter++)
            {
                for (int pointCounter = 0; pointCounter < ringLengths[ringCounter]; pointCounter++)
                {
                    var point = brRead.ReadCoordinate();
                    var scale = brRead.ReadDouble();
                    yield return new ScaledGeometryRecord<MapPoint2>(point, ringCounter, scale);
                }
            }
        }
    }

    private byte[] BuildInput(Polyline2 a)
    {
        using var bytesInMs = new MemoryStream();
        using var binWriter = new BinaryWriter(bytesInMs);
        var versions = GetVersionHeader();
        binWriter.WriteInt64Array(versions);
        binWriter.WritePolyline(a);
        byte[] bytesToReturn = bytesInMs.ToArray();
        return bytesToReturn;
    }

    long[] GetVersionHeader()
    {
        // The header is the version followed by two zero Int64 values.
        return [_objVersion, 0, 0];
    }
}
