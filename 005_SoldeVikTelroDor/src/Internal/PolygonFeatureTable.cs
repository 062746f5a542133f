/*
 * Rebuilds polygon shapes ring by ring. Each shape is split into single-ring polygons, projected
 * to the output spatial reference when that differs, and checked against nesting rules. Hole rings
 * are then dropped according to the tolerance, and the remaining rings are joined into one
 * polygon. The nested processor writes that result through SetShape and FillAttributes and raises
 * the owning table's null or invalid flags, which callers read after execution.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolygonFeatureTable : FeatureQueryBase
    {
        public SpatialReference OutputSpatialReference { get; set; }

        public double? Tolerance { get; set; }

        public bool MetNullGeometry { get; private set; }

        public bool MetInvalidGeometry { get; private set; }

        /// <summary>
        /// Aligns polygon features
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="selectedOnly"></param>
        /// <param name="qryFilter"></param>
        public PolygonFeatureTable(DataSource dataSource, bool selectedOnly, QueryFilter qryFilter = null) : base(dataSource, selectedOnly, qryFilter)
        {
        }

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor)
        {
            return new PolygonAlignmentProcessor(this);
        }

        private sealed class PolygonAlignmentProcessor : FeatureQueryBase.RowProcessor
        {
            /// <summary>
            /// DE-9IM pattern: the interiors share area, and no part of the second geometry's
            /// interior lies outside the first, so the first contains the second.
            /// </summary>
            private const string ContainsRelation = "2*****F**";

            private readonly PolygonFeatureTable owner;
            /// <summary>
            /// Set on success, so later calls skip rows until PreProcessRow clears it. At most one
            /// shape is written per reset.
            /// </summary>
            private bool processed;

            public PolygonAlignmentProcessor(PolygonFeatureTable owner) : base(owner)
            {
                this.owner = owner;
            }

            protected override void PreProcessRow(Row eoTableRow, ICancelTracker cancelTracker)
            {
                processed = false;
            }

            protected override bool ShouldProcessRow(Row cacheRow, ICancelTracker cancelTracker)
            {
                if (processed)
                {
                    return false;
                }

                var geom = ((Feature)cacheRow).GetShape();
                var result = CreateGeometry(geom);

                if (result == null)
                {
                    return false;
                }

                this.SetShape(result);
                this.FillAttributes(owner.ObjectIds, cacheRow);
                processed = true;
                return true;
            }

            private Geometry CreateGeometry(Geometry geom)
            {
                // A null or empty shape is skipped and counted as a null geometry.
                if (geom == null || geom.IsEmpty)
                {
                    owner.MetNullGeometry = true;
                    return null;
                }

                // Non-polygon shapes are copied unchanged without any ring checks.
                if (!(geom is Polygon polygon))
                {
                    return geom.Clone();
                }

                if (polygon.Area < 0)
                {
                    owner.MetInvalidGeometry = true;
                    return null;
                }

                var spatialReference = geom.SpatialReference;
                // Z and M are kept only when both the shape and the target feature class carry
                // them.
                bool hasZ = geom.HasZ && owner.FeatureClass.GetDefinition().HasZ();
                bool hasM = geom.HasM && owner.FeatureClass.GetDefinition().HasM();

                SpatialReference srRef = owner.OutputSpatialReference;
                double? tolerance = owner.Tolerance;
                // A null tolerance becomes 0, which takes the branch that removes every hole.
                double mergeTo = tolerance.GetValueOrDefault();
                // When the references differ, areas and containment are measured in the output
                // reference, and the result is projected back afterwards.
                bool wkidEqual = SpatialReference.AreEqual(srRef, spatialReference, true);

                List<Polygon> cacheGeometries = new List<Polygon>();
                foreach (ReadOnlySegmentCollection ringGroup in polygon.Parts)
                {
                    Polygon cachePolygon = PolygonBuilderEx.CreatePolygon(ringGroup, spatialReference, hasZ, hasM);
                    if (!wkidEqual)
                        cachePolygon = (Polygon)GeometryEngine.Instance.Project(cachePolygon, srRef);

                    var segments = ringGroup.ToList();
                    // An unclosed ring or a zero-area ring rejects the whole shape, not just that
                    // ring.
                    if (!segments.First().StartPoint.IsEqual(segments.Last().EndPoint) || cachePolygon.Area == 0)
                    {
                        owner.MetInvalidGeometry = true;
                        return null;
                    }

                    cacheGeometries.Add(cachePolygon);
                }

                // Removals go to a copy so that the loop over cacheGeometries stays intact.
                List<Polygon> result = cacheGeometries.ToList();

                foreach (Polygon ring in cacheGeometries)
                {
                    // A ring with negative area is treated as a hole.
                    bool negativeArea = ring.Area < 0;
                    List<Polygon> contained = cacheGeometries
                        .Where(p => GeometryEngine.Instance.Relate(ring, p, ContainsRelation) && !p.IsEqual(ring))
                        .ToList();
                    // This keeps only the contained rings that are not inside another contained
                    // ring, i.e. the next nesting level.
                    List<Polygon> directlyContained = contained
                        .Where(p => !contained.Any(o => GeometryEngine.Instance.Relate(o, p, ContainsRelation) && !p.IsEqual(o)))
                        .ToList();
                    bool enclosesAll = contained.Count == cacheGeometries.Count - 1;

                    // A hole may not be outermost or directly hold another hole, and an outer ring
                    // may not directly hold another outer ring. Any such case rejects the shape.
                    if (negativeArea ? (enclosesAll || directlyContained.Any(p => p.Area < 0)) : directlyContained.Any(p => p.Area > 0))
                    {
                        owner.MetInvalidGeometry = true;
                        return null;
                    }

                    if (!negativeArea)
                        continue;

                    // With no positive tolerance, the hole is removed together with every ring
                    // nested anywhere inside it.
                    if (mergeTo <= 0)
                    {
                        result.Remove(ring);
                        foreach (var polygonNeg in contained)
                        {
                            result.Remove(polygonNeg);
                        }
                        continue;
                    }

                    // This is the net gap: the hole's size minus its directly contained islands.
                    // For a hole of area -10 holding one island of area 4, the gap is 6. A
                    // tolerance of 8 removes both rings, while a tolerance of 5 keeps them. Deeper
                    // rings are untouched in either case.
                    double totalArea = -ring.Area;

                    foreach (var polygonNeg in directlyContained)
                        totalArea -= polygonNeg.Area;

                    if (totalArea <= mergeTo)
                    {
                        result.Remove(ring);
                        foreach (var polygonNeg in directlyContained)
                        {
                            result.Remove(polygonNeg);
                        }
                    }
                }

                if (!wkidEqual)
                {
                    result = result.Select(p => (Polygon)GeometryEngine.Instance.Project(p, spatialReference)).ToList();
                }

                // The surviving rings are joined into one polygon. If every ring was removed, the
                // spatial reference passed is null.
                return PolygonBuilderEx.CreatePolygon(result.SelectMany(p => p.Parts), result.FirstOrDefault()?.SpatialReference);
            }
        }
    }
}
