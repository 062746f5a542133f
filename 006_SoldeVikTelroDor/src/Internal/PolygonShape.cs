using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolygonShape : GeometryBase
    {
        private System.Collections.Generic.List<Part[]> _parts = new System.Collections.Generic.List<Part[]>();
        private Point[] _points;

        public PolygonShape()
        {
        }

        public PolygonShape(Point[] points)
        {
            gek.zea(this, points);
        }

        public PolygonShape(Point[][] rings)
        {
            for (int index = 0; index < rings.Length; index++)
            {
                Point[] ring = rings[index];
                gek.zea(this, ring);
            }
        }

        public void AddPart(Part[] part)
        {
            if (_parts == null)
            {
                _parts = geb.zdi();
            }

            gec.zdk(_parts, part);
        }

        public void AddPoints(Point[] points)
        {
            System.Collections.Generic.List<Part> segments = ged.zdm();
            for (int index = 0; index < points.Length - 1; index++)
            {
                Point start = points[index];
                Point end = points[index + 1];
                LineSegmentData segment = SingletonHolder2114.wze();
                SingletonHolder2124.wzg(segment, start);
                SingletonHolder2134.wzi(segment, end);
                gee.zdo(segments, segment);
            }

            gel.zec(this, geg.zds(segments));
        }

        public override Stage ShapeType => Stage.Polygon;
        public override int PointCount => _parts.Sum(part => part.Length + 1);
        public override Point[] Points => _points ?? (_points = _parts.SelectMany(EnumeratePartPoints).ToArray());
        public override int PartCount => geh.zdu(_parts);
        public override System.Collections.Generic.IReadOnlyList<Part[]> Parts => _parts;
        public override string ToString()
        {
            System.Text.StringBuilder builder = StringBuilderFactory2.nml();
            Point[] points = EntryItemsReader.GetPoints(this);
            for (int index = 0; index < points.Length; index++)
            {
                Point point = points[index];
                StringBuilderAppender2.nhf(builder, SingletonHolder4222.svw(StringDecoder.Decode("", 63519), SingletonHolder2204.wzw(point), SingletonHolder2214.wzy(point)));
            }

            return StringBuilderToString.nhj(builder);
        }

        internal static PolygonShape FromBytes(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            using (MemoryStream stream = ByteUtil.ToStream(data))
            {
                using (BinaryReader reader = SingletonHolder4082.suu(stream))
                {
                    return gem.zee(reader);
                }
            }
        }
    }
}
