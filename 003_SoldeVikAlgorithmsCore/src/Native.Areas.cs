/*
 * Divide overlapping areas (solver 1): every part of the plane covered by more than one polygon
 * (and, with FillHoles, every hole of their union) is shared out among the polygons by nearness:
 * each point of it goes to the polygon whose own, unshared area is closest. A polygon with no own
 * area (wholly covered by others) keeps what it covers less what was taken before it, the smallest
 * first (of two equal in area, the one read first), so that nothing is taken twice; the rest is
 * shared out.
 */
using System;
using System.IO;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Union;
using Geom = NetTopologySuite.Geometries.Geometry;

namespace SoldeVik.Algorithms.Core
{
    public sealed partial class Native
    {
        /// <summary>
        /// Header: flags (1 FillHoles, 8 the extent follows), 0, 0, extent. Input: Int64 oid and a
        /// polygon (parts). Result: Int64 oid and its polygon once the overlaps are divided.
        /// </summary>
        private void DivideOverlappingAreas(BinaryReader h)
        {
            var fillHoles = (h.ReadInt64() & 1) != 0;
            var items = Records().Select(r => (oid: r.ReadInt64(), area: ToArea(ReadParts(r)))).ToList();
            if (items.Count == 0)
                return;
            var own = items.Select((t, i) =>
            {
                var others = items.Where((o, j) => j != i && o.area.EnvelopeInternal.Intersects(t.area.EnvelopeInternal)).Select(o => o.area).ToList();
                return others.Count == 0 ? t.area : t.area.Difference(UnaryUnionOp.Union(others));
            }).ToList();
            Geom taken = F.CreatePolygon();
            var kept = own.ToList();
            foreach (var i in Enumerable.Range(0, own.Count).Where(i => own[i].IsEmpty).OrderBy(i => items[i].area.Area))
                taken = taken.Union(kept[i] = items[i].area.Difference(taken));
            var union = UnaryUnionOp.Union(items.Select(t => t.area).ToList());
            var shared = union.Difference(UnaryUnionOp.Union(kept));
            Geom holes = F.BuildGeometry(fillHoles ? PolygonsOf(union).SelectMany(p => p.Holes).Select(ring => (Geom)F.CreatePolygon(ring)).ToList() : new Geom[0]);
            var contested = shared.Union(holes);
            Progress(50);
            var zones = new Geom[items.Count];
            if (!contested.IsEmpty)
            {
                var near = new Envelope(contested.EnvelopeInternal);
                near.ExpandBy(Math.Max(near.Width, near.Height));
                var spacing = near.Diameter / 300;
                var clip = F.ToGeometry(near);
                var tags = Tags(own.SelectMany((area, i) => PartsOf(area.Boundary.Intersection(clip))
                    .SelectMany(line => RingSamples(line, spacing).Append(line[line.Length - 1])).Select(c => (c, i))));
                foreach (var zone in VoronoiCells(tags.Keys.ToList(), near).GroupBy(cell => tags[cell.Key]))
                    zones[zone.Key] = UnaryUnionOp.Union(zone.Select(cell => cell.Value).ToList());
            }

            for (var i = 0; i < items.Count; i++)
            {
                var result = zones[i] == null ? kept[i] : UnaryUnionOp.Union(new[] { kept[i], zones[i].Intersection(shared.Intersection(items[i].area)), zones[i].Intersection(holes) });
                if (result.IsEmpty)
                    continue;
                var oid = items[i].oid;
                Emit(w =>
                {
                    w.Write(oid);
                    WriteArea(w, result);
                });
            }
        }
    }
}
