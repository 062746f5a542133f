/*
 * Burns line features that carry a numeric value field into a raster by interpolating each cell
 * centre from the vertices around it. SetRasterProperties must run first: it takes the input
 * features' extent, optionally narrows it to the fallback (clip) features, sizes the grid from the
 * cell size and leaves _targetExtent and _ignoreClipSource for the next step. ProcessRaster then
 * gathers the value lines, optionally clipped, and passes them to a GeometryBridge. While the
 * lines stream in, it records in _ranges which vertex indices each line covers. It then writes the
 * raster in row blocks, where FindValue locates the neighbouring vertices of each cell, ToPoint
 * maps them back to their line's value, and a triangle interpolation gives the cell value.
 */
using Res = global::SoldeVik.TelroDor.Properties.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal sealed class RasterSpanTool(FieldMappingSettings settings) : RasterToolBase<FieldMappingSettings>(settings)
{
    public const int STEP_SIZE = 100;
    /// <summary>
    /// Holds the input extent or its intersection with the clip extent, and is added to the bridge
    /// in ProcessRaster, so it must be set first.
    /// </summary>
    private Envelope? _targetExtent;
    private List<ValueRange>? _ranges;
    /// <summary>
    /// Set when the projected clip extent is empty; ProcessRaster then applies no clipping at all.
    /// </summary>
    private bool _ignoreClipSource;
    /// <summary>
    /// Starts at MinValue so the first RefreshProgressor call always passes the 100 ms throttle.
    /// </summary>
    private DateTime _lastRefresh = DateTime.MinValue;

    protected override void SetRasterProperties(Raster raster, ICancelTracker cancelTracker, IToolMessages messages)
    {
        cancelTracker.ThrowIfCancellationRequested();
        cancelTracker.SetMessage(Res.MsgCalculatingExtent);

        #region Validate input
        var source = Tool.Extent;
        var spatialReference = Tool.CoordinateSystem;

        var sourceExtent = source.GetExtent(Tool.IsExtentEnabled, null, false);
        // A missing or empty input extent stops the tool before any grid is sized.
        if (sourceExtent == null || sourceExtent.IsEmpty) throw new CoreException(Res.ErrNoTarget);
        _targetExtent = sourceExtent;
        #endregion Validate input

        // Defaults the origin to the input extent; it is replaced below when the extent is
        // clipped.
        var origin = _targetExtent.GetCoord2D();

        #region Clip the target envelope with the maximum extent
        var clipSource = Tool.FallbackExtent;
        if (clipSource != null)
        {
            var clipExtent = clipSource.GetExtent(Tool.IsFallbackEnabled, null, true);
            // Both envelopes must share the output coordinate system before they can be
            // intersected.
            if (!SpatialReference.AreEqual(clipExtent.SpatialReference, spatialReference, false))
                clipExtent = (Envelope)GeometryEngine.Instance.Project(clipExtent, spatialReference);
            if (clipExtent.IsEmpty)
                _ignoreClipSource = true;
            else
            {
                _targetExtent = clipExtent.IsNullOrEmpty() ? null : _targetExtent.Intersection(clipExtent);
                if (_targetExtent != null) origin = _targetExtent.GetCoord2D();
                // A clip extent that does not overlap the input leaves a null or empty
                // intersection and fails here.
                if (_targetExtent.IsNullOrEmpty()) throw new ArcInputException(Res.ErrEmptyExtent2Polygo);

                var query = new FeatureQuery { Source = clipSource, UseSelection = Tool.IsFallbackEnabled };
                query.Filter = new SpatialQueryFilter { FilterGeometry = _targetExtent, SpatialRelationship = SpatialRelationship.Intersects };
                // The cursor is opened only for its count and disposed at once; zero means no clip
                // feature touches the target.
                using (var cursor = query.OpenCursor(cancelTracker, out var count))
                {
                    if (count <= 0L) throw new ArcInputException(Res.ErrEmptyExtent2Polygo);
                }
            }
        }
        #endregion Clip the target envelope with the maximum extent

        #region Set Raster dimension
        var extent = _targetExtent is { IsEmpty: false } ? _targetExtent : sourceExtent;
        var (columns, rows) = StaticHolder2972.GetGridSize(extent.Width, extent.Height, Tool.CellSize, int.MaxValue);
        raster.SetDimensions(columns, rows);
        #endregion Set Raster dimension

        // The grid size already follows from the dimensions; this only shifts the extent so its
        // reference coordinate lands on the origin.
        raster.SetExtent(EnvelopeExtensions.MoveTo(raster.GetExtent(), origin.X, origin.Y));
    }

    protected override void ProcessRaster(Raster raster, ICancelTracker cancelTracker, IToolMessages messages)
    {
        var source = Tool.Extent;
        var spatialReference = source.SpatialReference;
        var valueField = Tool.ValueFieldName;
        FeatureClassResolver2.Resolve(source);
        var valueFieldIndex = source.FindField(valueField);
        // The value field must exist on the input features, otherwise nothing could be burned.
        if (valueFieldIndex < 0) throw new ArgumentException(Res.ErrValueFieldNotFound, "");

        var width = raster.GetWidth();
        var height = raster.GetHeight();
        var rasterExtent = raster.GetExtent();
        var (cellWidth, cellHeight) = raster.GetMeanCellSize();
        // Only the first band's NoData value is used; when there is none, a bit mask marks the
        // written cells instead.
        var noDataValues = raster.GetNoDataValue() as Array;
        var noData = noDataValues?.GetValue(0);

        cancelTracker.ThrowIfCancellationRequested();
        var query = new FeatureQuery { Source = source, UseSelection = Tool.IsExtentEnabled, Recycling = false };
        ArcGIS.Core.Geometry.Geometry? clipGeometry = null;
        RasterRowCoverage.RowSpans? rowSpans = null;
        var clipSource = Tool.FallbackExtent;
        if (clipSource != null && !_ignoreClipSource)
        {
            cancelTracker.SetMessage(Res.MsgSelectTargetFeatures2);
            var clipShape = GeometryExtensions5.Normalize<ArcGIS.Core.Geometry.Geometry>(
                GeometryExtensions.QueryGeometry(clipSource, Tool.IsFallbackEnabled, null));
            if (!SpatialReference.AreEqual(clipSource.SpatialReference, spatialReference, false))
                clipShape = GeometryEngine.Instance.Project(clipShape, spatialReference);

            // With a tolerance, each clip feature is buffered by that percentage of its extent
            // diagonal, e.g. a 300 by 400 extent has a diagonal of 500, so Tolerance 2 buffers by
            // 10 units. The lines are then kept slightly beyond the clip boundary, while the row
            // spans below still use the unbuffered shape to pick cells.
            if (Tool.Tolerance > 0d)
            {
                var bufferQuery = new FeatureQuery { Source = clipSource, UseSelection = Tool.IsFallbackEnabled };
                var buffered = bufferQuery.OpenCursor(cancelTracker, out _).AsFeatures().Select(feature =>
                {
                    using (feature)
                    {
                        var shape = feature.GetShape();
                        // Null or empty shapes go into the union unchanged rather than being
                        // buffered.
                        if (shape.IsNullOrEmpty()) return shape;

                        var shapeExtent = shape.Extent;
                        var diagonal = Math.Sqrt(shapeExtent.Width * shapeExtent.Width + shapeExtent.Height * shapeExtent.Height);
                        return GeometryEngine.Instance.Buffer(shape, diagonal * Tool.Tolerance / 100d);
                    }
                });
                clipGeometry = GeometryEngine.Instance.Union(buffered);
                if (!SpatialReference.AreEqual(clipSource.SpatialReference, spatialReference, false))
                    clipGeometry = GeometryEngine.Instance.Project(clipGeometry, spatialReference);
            }
            else
                clipGeometry = clipShape;

            // This spatial filter is reused by the value-line query below, so only lines meeting
            // the clip geometry are read.
            query.Filter = new SpatialQueryFilter { FilterGeometry = clipGeometry, SpatialRelationship = SpatialRelationship.Intersects };
            using (var cursor = query.OpenCursor(cancelTracker, out var count))
            {
                if (count <= 0L) throw new ArcInputException(Res.ErrEmptyExtent2Polygo);
            }

            // Gives, for each raster row, inclusive column ranges inside the clip polygon; the
            // cast requires polygon clip features.
            rowSpans = new RasterRowCoverage(raster).BuildRowSpans((Polygon)clipShape, cancelTracker);
        }

        cancelTracker.ThrowIfCancellationRequested();
        // The bridge calls back during its work; returning true lets it continue, and
        // RefreshProgressor may throw to cancel.
        using var bridge = new GeometryBridge(new ProgressCallbackOptional(_ =>
        {
            RefreshProgressor(cancelTracker);
            return true;
        }));

        cancelTracker.ThrowIfCancellationRequested();
        var valueFilter = query.Filter ?? new QueryFilter();
        valueFilter.WhereClause = valueField + "";
        query.Filter = valueFilter;
        using (var cursor = query.OpenCursor(cancelTracker, out var count))
        {
            if (count <= 0L) throw new ArcInputException(Res.ErrTargetMustNotBeEmpty);

            // Rebuilt on every run; ToPoint reads it after the bridge is built.
            _ranges = new List<ValueRange>();
            // The projection is lazy, so it runs while AddGeometries enumerates it and _ranges
            // grows in the same order the lines are handed over; lines without a value, with an
            // empty shape or with fewer than two points after clipping get no range.
            var lines = cursor.AsFeatures().Select(feature =>
            {
                using (feature)
                {
                    var value = feature[valueFieldIndex];
                    if (value is null or DBNull) return null;

                    var line = ((Polyline)feature.GetShape());
                    if (line.IsNullOrEmpty()) return null;

                    line = GeometryExtensions5.Normalize<Polyline>(line);
                    if (clipGeometry != null)
                        line = (Polyline)GeometryEngine.Instance.Intersection(GeometryEngine.Instance.SimplifyPolyline(line, SimplifyType.Planar, true), clipGeometry);
                    if (line.PointCount < 2) return null;

                    // Ranges are contiguous, e.g. a first line of 5 points gets 0..4 and a
                    // following 3-point line gets 5..7.
                    var begin = _ranges.Count > 0 ? _ranges[_ranges.Count - 1].End + 1 : 0;
                    _ranges.Add(new ValueRange
                    {
                        Begin = begin,
                        End = begin + line.PointCount - 1,
                        Value = value
                    });
                    return line;
                }
            }).Where(line => line != null);

            cancelTracker.SetMessage(Res.MsgSelectTargetFeatures);
            bridge.AddExtent(_targetExtent);
            try
            {
                bridge.AddGeometries(lines);
            }
            catch (EngineException)
            {
                // Engine failures while adding the lines are reported as input errors.
                throw new ArcInputException("");
            }
        }

        #region Build Raster
        var blockWidth = width;
        // Caps a block at about 12582912 cells, but never below 64 rows, e.g. width 4096 gives
        // 3072 rows and width 300000 gives 41, raised to 64.
        var maxBlockRows = Math.Max(64, 12582912 / blockWidth);
        var blockRows = 0;
        PixelBlock? pixelBlock = null;
        Array? pixels = null;
        BitArray? mask = null;
        // Cell centres sit half a cell in from the top-left corner, and y decreases as the row
        // index grows.
        var originX = rasterExtent.XMin + cellWidth / 2d;
        var originY = rasterExtent.YMax - cellHeight / 2d;
        var blockTop = 0;

        cancelTracker.ThrowIfCancellationRequested();
        cancelTracker.SetPosition(0L);
        cancelTracker.SetMessage(Res.MsgBuildingRaster);
        for (var row = 0; row < height; row++)
        {
            var blockRow = row - blockTop;
            // Once the current row passes the end of the block, the finished block is flushed and
            // a new one starts at this row.
            if (blockRow >= blockRows)
            {
                // Writes the finished block into the output raster
                if (pixelBlock != null)
                {
                    pixelBlock.SetPixelData(0, pixels);
                    if (mask != null) pixelBlock.SetNoDataMask(0, mask.Cast<bool>().ToArray());
                    raster.Write(0, blockTop, pixelBlock);
                }

                blockTop = row;
                blockRow = 0;
                // The last block takes only the rows left, so it can be shorter.
                blockRows = Math.Min(maxBlockRows, height - row);
                pixelBlock = raster.CreatePixelBlock(blockWidth, blockRows);
                pixels = pixelBlock.GetPixelData(0, true);
                // Cells are pre-filled with NoData so that cells without a value keep it; without
                // a NoData value, an all-false mask plays that role.
                if (noData != null)
                {
                    for (var y = 0; y < blockRows; y++)
                    {
                        for (var x = 0; x < blockWidth; x++)
                            pixels.SetValue(noData, x, y);
                    }
                }
                else
                    mask = new BitArray(blockWidth * blockRows, false);
            }

            if (rowSpans != null)
            {
                var spans = rowSpans.Spans[row];
                // Rows outside the clip polygon keep their NoData fill, and continue also skips
                // the cancellation check and progress update for that row.
                if (spans == null || spans.Count <= 0) continue;

                foreach (var (first, last) in spans)
                {
                    for (var column = first; column <= last; column++)
                    {
                        var value = FindValue(bridge, originX + column * cellWidth, originY - row * cellHeight);
                        if (value != null)
                        {
                            pixels!.SetValue(value, column, blockRow);
                            // The mask is laid out row-major within the block, so cell (column,
                            // blockRow) sits at blockRow * blockWidth + column.
                            if (mask != null) mask[blockRow * blockWidth + column] = true;
                        }
                    }
                }
            }
            else
            {
                for (var column = 0; column < width; column++)
                {
                    var value = FindValue(bridge, originX + column * cellWidth, originY - row * cellHeight);
                    if (value != null)
                    {
                        pixels!.SetValue(value, column, blockRow);
                        if (mask != null) mask[blockRow * blockWidth + column] = true;
                    }
                }
            }

            cancelTracker.ThrowIfCancellationRequested();
            // Reports a percentage, e.g. row 50 of 200 gives 25.
            cancelTracker.SetPosition(100 * row / height);
        }

        // The last block is never flushed inside the loop, so it is written here.
        pixelBlock!.SetPixelData(0, pixels);
        if (mask != null) pixelBlock.SetNoDataMask(0, mask.Cast<bool>().ToArray());
        raster.Write(0, blockTop, pixelBlock);
        cancelTracker.SetPosition(100L);
        #endregion Build Raster
    }

    /// <summary>
    /// Throttles cancellation checks from the bridge callback to at most one every 100 ms, measured
    /// from the previous check that passed.
    /// </summary>
    private void RefreshProgressor(
        ICancelTracker cancelTracker)
    {
        var elapsed = DateTime.Now.Subtract(_lastRefresh);
        if (elapsed.TotalMilliseconds < 100) return;

        _lastRefresh = DateTime.Now;

        cancelTracker.ThrowIfCancellationRequested();
    }

    /// <summary>
    /// Returns null, which leaves the cell unset, when Locate finds nothing or any neighbour has a
    /// negative Id; otherwise it gives each neighbour its line's value as Z and interpolates at (x,
    /// y), returning the result as a float.
    /// </summary>
    private object? FindValue(GeometryBridge bridge, double x, double y)
    {
        var neighbours = bridge.Locate(x, y);
        if (neighbours == null || neighbours.Any(neighbour => neighbour.Id < 0L)) return null;

        var points = neighbours.Select(ToPoint).ToList();
        var location = new Point2D { X = x, Y = y };
        return (float)SoldeVik.Algorithms.Core.InterpolationUtilities.InterpolateZByTriangle(
            points.Select(point => new SoldeVik.Algorithms.Core.Point3D { X = point.X, Y = point.Y, Z = point.Z }).ToList(),
            new SoldeVik.Algorithms.Core.Point2D { X = location.X, Y = location.Y });
    }

    /// <summary>
    /// Binary search over _ranges, which are sorted and contiguous, to find the line whose vertex
    /// range holds the record Id. With ranges 0..4 and 5..7, Id 6 first tests range 0, moves right
    /// and matches range 1. An Id in no range keeps Z at 0.
    /// </summary>
    private Point3D ToPoint(GeometryRecord<MapPoint2> record)
    {
        var id = record.Id;
        var value = 0d;
        var low = 0;
        var high = _ranges!.Count - 1;

        while (low <= high)
        {
            var middle = (low + high) / 2;
            var range = _ranges[middle];
            if (range.End < id)
                low = middle + 1;
            else if (range.Begin > id)
                high = middle - 1;
            else
            {
                value = Convert.ToDouble(range.Value);
                break;
            }
        }

        return new Point3D
        {
            X = record.Geometry.X,
            Y = record.Geometry.Y,
            Z = value
        };
    }

    /// <summary>
    /// Inclusive vertex index range of one line and the raw field value it carries.
    /// </summary>
    internal class ValueRange
    {
        public int Begin { get; set; }

        public int End { get; set; }

        public object? Value { get; set; }
    }
}
