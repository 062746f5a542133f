using System.IO;
using System.Linq;
using ArcGIS.Core.Geometry;
using System.Collections.Generic;

using static SoldeVik.TelroDor.Tools.AlignPolygons.AlignPolygonsTool;

namespace SoldeVik.TelroDor.Internal;

internal sealed class PolygonAligner3 : GeometryStreamReader
{

    const long _objVersion = 1;

    public PolygonAligner3(ProgressCallbackOptional baseObj = null) : base(ValueKindCode.Points, FieldTypeCode.PointAlignment, baseObj)
    {
    }

    public IEnumerable<ScaledGeometryRecord<MapPoint2>> Run(Polyline2 a)
    {
        byte[] bytesOfOutput = BuildInput(a);
        var readInputBytes = Transform(bytesOfOutput);

        if (readInputBytes != null)
        {
            using var msRead = new MemoryStream(readInputBytes);
            using var brRead = new BinaryReader(msRead);
            var ringLengths = brRead.ReadInt32Array();
            for (int ringCounter = 0; ringCounter < ringLengths.Length; ringCounter++)
            {
                for (int pointCounter = 0; pointCounter < ringLengths[ringCounter]; pointCounter++)
                {
                    var point = brRead.ReadMapPoint();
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
        binWriter.Write(versions);
        binWriter.WriteGeometry(a);
        byte[] bytesToReturn = bytesInMs.ToArray();
        return bytesToReturn;
    }

    long[] GetVersionHeader()
    {
        return [_objVersion, 0, 0];
    }
}
