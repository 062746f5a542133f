/*
 * Splits a polygon into its separate outer parts, cuts the source's holes back out of them, then
 * judges each part by an optional area limit and a shape score from Metric. Passing parts are
 * returned by their position in the split list; the rest are merged into one outline polygon.
 * Metric must be set before FilterParts, since every non-empty part is scored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>Фильтр частей полигона по метрике формы и площади</summary>
    internal sealed class ShapeFilter
    {
        private IGeometryMeasurer m_metric;
        private double m_minScore;
        private double m_maxScore;
        private SpatialReference m_referenceSystem;
        /// <summary>
        /// Null or non-positive turns off the area check.
        /// </summary>
        private double? m_minimumArea;

        public IGeometryMeasurer Metric { get { return m_metric; } set { m_metric = value; } }

        public double MinScore { get { return m_minScore; } set { m_minScore = value; } }

        public double MaxScore { get { return m_maxScore; } set { m_maxScore = value; } }

        public SpatialReference ReferenceSystem { get { return m_referenceSystem; } set { m_referenceSystem = value; } }

        public double? MinimumArea { get { return m_minimumArea; } set { m_minimumArea = value; } }

        /// <summary>Разбивает полигон на части и отделяет части, прошедшие фильтр</summary>
        /// <param name="a_polygon">Полигон разбиваемый на части</param>
        /// <returns>Отделённые части и полигон из остальных частей</returns>
        public SplitResult FilterParts(Polygon a_polygon, bool a_check = true)
        {
            PolygonContext l_context = new PolygonContext();
            l_context.Source = a_polygon;
            if (l_context.Source.IsEmpty)
            {
                // Empty input returns null rather than an empty result.
                return null;
            }
            SplitResult l_result = new SplitResult();
            // Gathers rejected parts with the source's spatial reference and Z setting.
            PolygonBuilderEx l_builder = new PolygonBuilderEx(l_context.Source.SpatialReference);
            l_builder.HasZ = l_context.Source.HasZ;
            IList<Polygon> l_polygons = l_context.Source.SplitPolygon().ToList(); // Получить отдельные объекты
            l_context.Parts = l_context.Source.Parts;
            // Holes are the rings the source does not mark as exterior.
            IEnumerable<ReadOnlySegmentCollection> l_holes = Enumerable.Range(0, l_context.Parts.Count)
                .Where(l_context.IsRingIncluded)
                .Select(l_context.GetSegments);
            foreach (ReadOnlySegmentCollection l_hole in l_holes)
            {
                PolygonBuilderEx l_holeBuilder = new PolygonBuilderEx((SpatialReference)null);
                l_holeBuilder.HasZ = l_context.Source.HasZ;
                l_holeBuilder.AddPart(l_hole);
                // Reversed orientation lets the hole ring stand as its own polygon for area
                // comparison and subtraction.
                Polygon l_holePolygon = (Polygon)GeometryEngine.Instance.ReverseOrientation(l_holeBuilder.ToGeometry());
                for (int l_counter = 0; l_counter < l_polygons.Count; l_counter++)
                {
                    Polygon l_outer = l_polygons[l_counter];
                    // A hole is cut only from parts it touches and is not larger than; a null or
                    // zero-area difference leaves the part unchanged.
                    if (!GeometryEngine.Instance.Disjoint(l_outer, l_holePolygon) && !(l_holePolygon.Area > l_outer.Area))
                    {
                        Polygon l_difference = GeometryEngine.Instance.Difference(l_outer, l_holePolygon) as Polygon;
                        if (l_difference != null && !(l_difference.Area <= 0))
                        {
                            l_polygons[l_counter] = l_difference;
                        }
                    }
                }
            }
            for (int l_counter = 0; l_counter < l_polygons.Count; l_counter++)
            {
                Polygon l_outer = l_polygons[l_counter];
                if (IsAccepted(l_outer))
                {
                    // Keys are split-list indexes and may skip numbers, e.g. parts 0 and 2
                    // accepted give keys 0 and 2.
                    l_result.PartsByIndex[l_counter] = l_outer; // Добавить в результат
                }
                else
                {
                    l_builder.AddParts(l_outer.Parts);
                }
            }
            l_result.Outline = l_builder.ToGeometry();
            return l_result;
        }

        private bool IsAccepted(Polygon a_polygon)
        {
            if (a_polygon.IsEmpty)
            {
                return true;
            }
            // A null limit compares false, skipping the check; otherwise area is measured in
            // ReferenceSystem when set, and parts larger than the limit are rejected.
            if (MinimumArea > 0)
            {
                Polygon l_measured = ReferenceSystem == null
                    ? a_polygon
                    : (Polygon)GeometryEngine.Instance.Project(a_polygon, ReferenceSystem);
                if (l_measured.Area > MinimumArea)
                {
                    return false;
                }
            }
            // Scored on the unprojected part; MinScore and MaxScore are both inclusive, so 0.78
            // passes for a 0.5–0.9 range.
            double l_score = Metric.CalculateSinuosity(a_polygon);
            if (l_score >= MinScore)
            {
                return l_score <= MaxScore;
            }
            return false;
        }

        /// <summary>
        /// Lets the index-based query above filter and fetch rings through method groups.
        /// </summary>
        internal sealed class PolygonContext
        {
            public Polygon Source;
            public ReadOnlyPartCollection Parts;

            internal bool IsRingIncluded(int a_index)
            {
                return !Source.IsExteriorRing(a_index);
            }

            internal ReadOnlySegmentCollection GetSegments(int a_index)
            {
                return Parts[a_index];
            }
        }
    }
}
