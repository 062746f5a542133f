/*
 * Keeps the fishnet tool's parameters consistent as the user edits them. One routine limits the
 * output geometry types a cell shape allows. Another shows only the hexagon size field that
 * matches the chosen sizing method and derives the other two sizes from it. A third enables a
 * dependent index setting. Each routine first awaits Slot047.Invoke(), then reads parameters by
 * name from the shared Parameters collection. Hexagon sizes move between the template extent's
 * spatial reference, each field's selected linear units and area units, going through meters for
 * geographic references.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.CreateFishnet
{
    public sealed partial class CreateFishnetTool : ToolBase
    {
        /// <summary>
        /// Hexagonal cells can only be output as polygons, so the list is cut to POLYGON and that
        /// value is forced. Rectangular cells offer both types and keep the current selection, and
        /// any other shape leaves the list unchanged.
        /// </summary>
        async Task UpdateSensitivity()
        {
            await Slot047.Invoke();
            var cellShape = (EnumValueParameter<FishnetCellShape>)Parameters["CellShape"];
            var geometryType = (EnumValueParameter<FishnetGeometryType>)Parameters["GeometryType"];
            var polygonTypes = new[] { FishnetGeometryType.POLYGON };
            var polylineTypes = new[] { FishnetGeometryType.POLYLINE };
            var shape = cellShape.Value;
            if (shape == FishnetCellShape.HEXAGONAL)
                geometryType.SetValues(polygonTypes, FishnetGeometryType.POLYGON);
            else if (shape == FishnetCellShape.RECTANGULAR)
                geometryType.SetValues(polygonTypes.Concat(polylineTypes).ToArray(), geometryType.Value);
        }

        async Task UpdateParameters()
        {
            await Slot047.Invoke();
            var cellShape = (EnumValueParameter<FishnetCellShape>)Parameters["CellShape"];
            var hexagonParameter = (EnumValueParameter<HexagonParameter>)Parameters["HexagonParameter"];
            // The template extent is read inside QueuedTask.Run, ArcGIS Pro's worker thread for
            // map access. A null extent gives a null spatial reference, and the method then stops
            // after setting visibility.
            var envelope = await QueuedTask.Run(() => GetTemplateExtent());
            var spatialReference = envelope != null ? envelope.SpatialReference : null;
            var width = (LinearUnitParameter)Parameters["WidthInDefaultUnits"];
            var height = (LinearUnitParameter)Parameters["HeightInDefaultUnits"];
            var area = (NumericParameter)Parameters["AreaInDefaultUnits"];
            width.ApplySpatialReference(spatialReference);
            height.ApplySpatialReference(spatialReference);
            if (hexagonParameter.Value != HexagonParameter.AREA) area.AreaUnits = XtAreaUnits.UnknownAreaUnits;
            // At most one of the three size fields is shown: the one named by the sizing method,
            // and only for hexagonal cells. Hidden fields still receive the derived values below.
            width.IsVisible = cellShape.Value == FishnetCellShape.HEXAGONAL && hexagonParameter.Value == HexagonParameter.EDGE_LENGTH;
            height.IsVisible = cellShape.Value == FishnetCellShape.HEXAGONAL && hexagonParameter.Value == HexagonParameter.INSCRIBED_CIRCLE_RADIUS;
            area.IsVisible = cellShape.Value == FishnetCellShape.HEXAGONAL && hexagonParameter.Value == HexagonParameter.AREA;
            hexagonParameter.IsVisible = cellShape.Value == FishnetCellShape.HEXAGONAL;
            // Sizes can only be derived for a hexagonal shape with a non-empty extent to size
            // from.
            if (!hexagonParameter.IsVisible || envelope == null || envelope.IsEmpty)
                return;

            // Defaults are filled in only when no field holds a usable size. Otherwise the visible
            // field drives the other two.
            bool noSize = width.Value.GetValueOrDefault() == 0 && height.Value.GetValueOrDefault() == 0 && (area.IsEmpty2 || area.Value <= 0);

            // Default size
            if (hexagonParameter.Value == HexagonParameter.EDGE_LENGTH)
            {
                if (noSize)
                {
                    // The default edge is one fifteenth of the longer extent side in map units.
                    // For example, a 3000 by 1500 extent gives an edge of 200, which is then
                    // converted into the width field's units.
                    double cellSize = Math.Max(envelope.Width, envelope.Height) / 15;
                    width.Value = cellSize.ValueFromTo(spatialReference, width.SelectedUnits);
                }
                else
                {
                    double edge = width.Value.GetValueOrDefault();
                    if (edge > 0)
                    {
                        double edgeInHeightUnits = edge.ValueFromTo(width.SelectedUnits, height.SelectedUnits);
                        // A regular hexagon's inscribed radius is edge × √3/2 and its area is
                        // 1.5√3 × edge². An edge of 2 gives a radius of about 1.732 and an area of
                        // about 10.392.
                        height.Value = edgeInHeightUnits * Math.Sqrt(3) / 2;
                        // For geographic references the area comes from the edge in meters and is
                        // then converted to the area field's units.
                        if (spatialReference.IsGeographic)
                        {
                            double radius = edge.ValueFromTo(width.SelectedUnits, Units.Meters);
                            double cellArea = 1.5 * Math.Sqrt(3) * (radius * radius);
                            area.Value = cellArea.AreaFromTo(XtAreaUnits.SquareMeters, area.AreaUnits);
                        }
                        else
                            area.Value = 1.5 * Math.Sqrt(3) * (edge * edge);
                    }
                }
            }
            else
            if (hexagonParameter.Value == HexagonParameter.INSCRIBED_CIRCLE_RADIUS)
            {
                if (noSize)
                {
                    // Since √3/30 is half of √3/15, this is the inscribed radius of the default
                    // edge-mode hexagon. A 3000-wide extent gives 200 × √3/2 ≈ 173.2.
                    double cellSize = Math.Max(envelope.Width, envelope.Height) * Math.Sqrt(3) / 30;
                    height.Value = cellSize.ValueFromTo(spatialReference, height.SelectedUnits);
                }
                else
                {
                    double radius = height.Value.GetValueOrDefault();
                    if (radius > 0)
                    {
                        double radiusInWidthUnits = radius.ValueFromTo(height.SelectedUnits, width.SelectedUnits);
                        // The edge is 2r/√3 and the area is 2√3 × r². A radius of √3 gives an edge
                        // of 2 and an area of about 10.392, matching the edge-mode example.
                        width.Value = 2 * radiusInWidthUnits / Math.Sqrt(3);
                        if (spatialReference.IsGeographic)
                        {
                            double radiusInMeters = radius.ValueFromTo(height.SelectedUnits, Units.Meters);
                            double cellArea = 2 * Math.Sqrt(3) * (radiusInMeters * radiusInMeters);
                            area.Value = cellArea.AreaFromTo(XtAreaUnits.SquareMeters, area.AreaUnits);
                        }
                        else
                            area.Value = 2 * Math.Sqrt(3) * (radiusInWidthUnits * radiusInWidthUnits);
                    }
                }
            }
            else
            if (hexagonParameter.Value == HexagonParameter.AREA)
            {
                if (noSize)
                {
                    // The default area is that of the default edge-mode hexagon, with the edge
                    // taken into meters first so it can be converted to the area field's units.
                    double cellSize = (Math.Max(envelope.Width, envelope.Height) / 15).ValueFromTo(spatialReference, Units.Meters);
                    double cellArea = 1.5 * Math.Sqrt(3) * (cellSize * cellSize);
                    area.Value = cellArea.AreaFromTo(XtAreaUnits.SquareMeters, area.AreaUnits);
                }
                else
                {
                    double cellArea = area.Value.GetValueOrDefault();
                    if (cellArea > 0)
                    {
                        if (spatialReference.IsGeographic)
                        {
                            double areaInMeters = cellArea.AreaFromTo(area.AreaUnits, XtAreaUnits.SquareMeters);
                            // These invert the edge formulas: edge = √(2A/(3√3)) and radius =
                            // √(A/(2√3)). An area of about 10.392 gives an edge of 2 and a radius
                            // of about 1.732.
                            double edge = Math.Sqrt(2 * areaInMeters / (3 * Math.Sqrt(3)));
                            width.Value = edge.ValueFromTo(Units.Meters, width.SelectedUnits);
                            double radius = Math.Sqrt(areaInMeters / (2 * Math.Sqrt(3)));
                            height.Value = radius.ValueFromTo(Units.Meters, height.SelectedUnits);
                        }
                        else
                        {
                            // Projected references apply the same inverse formulas directly to the
                            // area value, with no unit conversion.
                            width.Value = Math.Sqrt(2 * cellArea / (3 * Math.Sqrt(3)));
                            height.Value = Math.Sqrt(cellArea / (2 * Math.Sqrt(3)));
                        }
                    }
                }
            }
        }

        async Task UpdateIndex()
        {
            await Slot047.Invoke();
            var index = (Parameters["Index"] as EnumValueParameter<IndexType>).Value;
            // IndexCLK is editable only while an index type other than NO_INDEX is selected.
            Parameters["IndexCLK"].Enabled = index != IndexType.NO_INDEX;
        }
    }
}
